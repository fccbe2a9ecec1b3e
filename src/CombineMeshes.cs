/*
 * On Awake, merges the meshes of the active child MeshFilters into one new mesh on this object and
 * deactivates those children. It adds a MeshFilter and a MeshRenderer first if they are missing.
 * The object's own filter is left out of the merge.
 */
using UnityEngine;

[AddComponentMenu("ELBERO/Rendering/CombineMeshes")]
public class CombineMeshes : CachedMonoBehaviour 
{
  protected override void Awake()
  {
    base.Awake();
    Combine();
  }

  private void Combine()
  {
    var childMeshFilters = GetComponentsInChildren<MeshFilter>();
    var meshRenderer     = gameObject.GetComponent<MeshRenderer>();
    if (!meshRenderer)
    {
      meshRenderer = gameObject.AddComponent<MeshRenderer>();
    }

    var meshFilter = gameObject.GetComponent<MeshFilter>();
    if (!meshFilter)
    {
      meshFilter = gameObject.AddComponent<MeshFilter>();
    }

    childMeshFilters = System.Array.FindAll(childMeshFilters, f => f != meshFilter);
    var combineInstances = new CombineInstance[childMeshFilters.Length];

    for (int i = childMeshFilters.Length, j = 0; j < i; j++)
    {
      Transform transformTemp = childMeshFilters[j].transform;

      // Builds the child's matrix relative to this object by multiplying local TRS matrices up the
      // parent chain, stopping at this object so its own placement is not applied.
      Matrix4x4 transform = Matrix4x4.TRS(transformTemp.localPosition, transformTemp.localRotation, transformTemp.localScale);

      transformTemp = transformTemp.parent;
      while (transformTemp != null && transformTemp != cachedTransform)
      {
        transform = Matrix4x4.TRS(transformTemp.localPosition, transformTemp.localRotation, transformTemp.localScale) * transform;
        transformTemp = transformTemp.parent;
      }

      combineInstances[j].transform = transform;
      combineInstances[j].mesh = childMeshFilters[j].sharedMesh;

      // Each child overwrites this material, so the combined mesh ends up with the last child's
      // material.
      meshRenderer.sharedMaterial = childMeshFilters[j].GetComponent<Renderer>().sharedMaterial;

      ELBEROTools.SetActive(childMeshFilters[j].gameObject, false);
    }

    meshFilter.mesh = new Mesh();
    // Passing true merges all instances into a single submesh.
    meshFilter.mesh.CombineMeshes(combineInstances, true);

    meshRenderer.enabled = true;
  }
}
