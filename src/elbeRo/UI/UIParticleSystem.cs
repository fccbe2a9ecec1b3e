/*
 * Makes renderers under a UI element draw in step with the nearest parent panel or canvas. It
 * copies that parent's sorting layer and sets the sorting order to the parent's order plus offset.
 * This runs on Awake, in the editor as well, and whenever the transform's parent changes;
 * UpdateSortingOrder is public for manual refreshes.
 */
using System.Collections.Generic;

using UnityEngine;

using elbeRo.Attributes;

namespace elbeRo.UI
{
	[AddComponentMenu("elbeRo/UI/UI: ParticleSystem")]
    [ExecuteInEditMode]
	public class UIParticleSystem : CachedMonoBehaviour
	{
        [SerializeField]
        [Spinner(1)]
        [HideInInspector]
        int depth = 0;
		
		[SerializeField]
        [HideInInspector]
		bool includeChildren = true;
		
        [SerializeField]
        [Spinner(1)]
        [HideInInspector]
		int offset = 1;
		
		/// <summary>
		/// One static buffer is shared by all instances and emptied at the end of every update.
		/// </summary>
		static List<Renderer> renderers = new List<Renderer>();
		
		protected override void Awake()
		{
			base.Awake();

            UpdateSortingOrder();
		}
		
		void OnTransformParentChanged()
		{
			UpdateSortingOrder();
		}
		
		public void UpdateSortingOrder()
		{
			var panel = GetComponentInParent<UIPanel>();
			
			if (panel)
			{
				if (includeChildren)
				{
					GetComponentsInChildren<Renderer>(true, renderers);
				}
				else
				{
					renderers.Clear();

					var renderer = GetComponent<Renderer>();
					if (renderer)
						renderers.Add(renderer);
				}

				for (int i = 0, imax = renderers.Count; i < imax; i++)
				{
					renderers[i].sortingLayerName = panel.sortingLayerName;
					// For example, a panel order of 5 with an offset of 1 gives an order of 6, so
					// these renderers are drawn after the panel.
					renderers[i].sortingOrder = panel.sortingOrder + offset;
				}
			}
			
			// The canvas is checked after the panel, so when both are parents, the canvas values
			// win.
			var canvas = GetComponentInParent<Canvas>();
			
			if (canvas)
			{
				if (includeChildren)
				{
					GetComponentsInChildren<Renderer>(true, renderers);
				}
				else
				{
					renderers.Clear();
					
					var renderer = GetComponent<Renderer>();
					if (renderer)
						renderers.Add(renderer);
				}
				
				for (int i = 0, imax = renderers.Count; i < imax; i++)
				{
					renderers[i].sortingLayerName = canvas.sortingLayerName;
					renderers[i].sortingOrder = canvas.sortingOrder + offset;
				}
			}
			
			renderers.Clear();
		}
	}
}
