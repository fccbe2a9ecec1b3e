/*
 * Each frame, edit mode included, moves this object's Projector to the centre of the target's
 * SkinnedMeshRenderer bounds, shifted sideways along lightDirection scaled by strength and then by
 * positionOffset in local space. Both components are looked up again each frame until found, and
 * nothing moves while either is missing. The target falls back to this transform in Awake.
 */
using elbeRo;
using UnityEngine;

namespace PetHotel.Camera
{
	[AddComponentMenu("PetHotel/Camera/Shadow Controller")]
	[ExecuteInEditMode]
	public class ShadowController : CachedMonoBehaviour
	{
		[SerializeField] Transform target ;
		SkinnedMeshRenderer skinnedMeshRenderer ;
		Projector projector ;

		[SerializeField] Vector3 lightDirection = new Vector3(1f, -1f, -1f) ;
		[SerializeField] Vector3 positionOffset = Vector3.zero ;
		[SerializeField] float strength = 1f ;

		protected override void Awake()
		{
			base.Awake() ;
			target = !target ? transform : target ;
		}

		protected override void OnEnable()
		{
			base.OnEnable() ;
		}

		void OnDisable()
		{
		}

		void Update()
		{
			if (!skinnedMeshRenderer)
			{
				skinnedMeshRenderer = target.GetComponent<SkinnedMeshRenderer>() ;
			}

			if (!projector)
			{
				projector = GetComponent<Projector>() ;
			}

			if (skinnedMeshRenderer && projector)
			{
				// y is zeroed so the shift is horizontal only; (1, -1, -1) normalizes to about
				// (0.577, -0.577, -0.577), giving a shift of (0.577, 0, -0.577) at strength 1.
				Vector3 newLightDirection = lightDirection.normalized ;
				newLightDirection.x = newLightDirection.x * strength ;
				newLightDirection.y = 0f ;
				newLightDirection.z = newLightDirection.z * strength ;

				Bounds bounds = skinnedMeshRenderer.bounds ;

				projector.transform.position = bounds.center ;
				projector.transform.position += newLightDirection ;

				// The position is set fresh above each frame, so this offset does not build up
				// over frames.
				projector.transform.localPosition += positionOffset ;
			}
		}
	}
}
