/*
 * Sets the render queue of the materials on this object and its children, either to a fixed value
 * or, when offset is set, to each material's recorded starting queue plus that value. Awake
 * gathers the materials once and records their queues. Enabling the component or setting
 * RenderQueue applies the value. Disabling it or returning it to the pool restores the recorded
 * queues, and disabling also puts back each renderer's recorded shared materials.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("ELBERO/Rendering/ChangeRenderQueue")]
[ExecuteInEditMode]
public class ChangeRenderQueue : CachedMonoBehaviour
{
  [SerializeField] 
  private bool offset = false;

  #region int RenderQueue
  [SerializeField]
  private int renderQueue = 3000;	

  public int RenderQueue
  {
    get { return renderQueue; }
    set {
      renderQueue = value;
      UpdateRenderQueue();
    }
  }
  #endregion

  [SerializeField] 
  private bool useSharedMaterial = true;

  private List<Material> materials = new List<Material>();
  private Dictionary<Material, int> initialRenderQueue = new Dictionary<Material, int>();
  private Dictionary<Renderer, Material[]> initialMaterials = new Dictionary<Renderer, Material[]>();

  protected override void Awake()
  {
	  base.Awake();

    var renderers = GetComponentsInChildren<Renderer>(true); 
    for (int i = 0, count = renderers.Length; i < count; ++i)
    {
      initialMaterials[renderers[i]] = renderers[i].sharedMaterials;
      // With useSharedMaterial false, renderer.materials returns per-renderer material instances,
      // so queue changes do not reach assets that other objects share.
      materials.AddRange(useSharedMaterial ? renderers[i].sharedMaterials : renderers[i].materials);
    }

    for (int i = 0, count = materials.Count; i < count; ++i)
    {
      Material material = materials[i];
      // A material used by several renderers appears more than once in the list; the indexer
      // overwrites the entry with the same value instead of throwing.
      initialRenderQueue[materials[i]] = material.renderQueue;
    }

    UpdateRenderQueue();
	}

	protected void OnDisable()
	{
    ResetRenderQueue();
    foreach (var item in initialMaterials)
    {
      item.Key.sharedMaterials = item.Value;
    }
	}

  protected override void OnEnable()
  {
	  base.OnEnable();
    UpdateRenderQueue();
  }

  private void OnReturnedToPool()
  {
    ResetRenderQueue();
  }

  private void ResetRenderQueue()
  {
    for (int i = 0, count = materials.Count; i < count; ++i)
    {
      Material t = materials[i];
      if (initialRenderQueue.ContainsKey(t))
      {
        t.renderQueue = initialRenderQueue[t];
      }
    }
  }

  private void UpdateRenderQueue()
  {
    for (int i = 0, count = materials.Count; i < count; ++i)
    {
      Material t = materials[i];
      if (initialRenderQueue.ContainsKey(t))
      {
        // Example: with a starting queue of 2000 and renderQueue 10, offset gives 2010, while no
        // offset gives 10.
        t.renderQueue = offset ? initialRenderQueue[t] + renderQueue : renderQueue;
      }
    }
  }
}
