using System;
using UnityEngine;

namespace elbeRo
{
	[AddComponentMenu("ELBERO/General/AnchorTransform")]
	[ExecuteInEditMode()]
	public class AnchorTransform : CachedMonoBehaviour
	{
		[Flags] 
		public enum AnchorType
		{
			Rotation = 1 << 0,
			Position = 1 << 1,
			Scale    = 1 << 2
		}
		
		public enum UpdateType
		{
			Update,
			FixedUpdate,
			LateUpdate
		}
		
		public Transform target;
		
		[EnumFlagMask]
		public AnchorType linkType;
		public UpdateType updateType;
		
		protected override void OnEnable()
		{
			base.OnEnable();
			
			#if UNITY_EDITOR
			UpdateAnchor();
			#endif
		}

		protected virtual void OnDisable()
		{
			
		}
		
		protected virtual void Update()
		{
			if(updateType == UpdateType.Update || !Application.isPlaying)
			{
				UpdateAnchor();
			}
		}
		
		protected virtual void FixedUpdate()
		{
			if(updateType == UpdateType.FixedUpdate && Application.isPlaying)
			{
				UpdateAnchor();
			}
		}
		
		protected virtual void LateUpdate()
		{
			if(updateType == UpdateType.LateUpdate && Application.isPlaying)
			{
				UpdateAnchor();
			}
		}
		
		protected virtual void UpdateAnchor()
		{
			if(target)
			{
				if((linkType & AnchorType.Position) == AnchorType.Position)
				{
					transform.position = target.position;
				}
				
				if((linkType & AnchorType.Rotation) == AnchorType.Rotation)
				{
					transform.rotation = target.rotation;
				}
				
				if((linkType & AnchorType.Scale) == AnchorType.Scale)
				{
					transform.localScale = target.localScale;
				}
			}
		}
	}
}
