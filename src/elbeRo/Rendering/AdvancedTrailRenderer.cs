/*
 * Builds a trail mesh from positions sampled along this object's path and shows it through the
 * object's MeshFilter and MeshRenderer. Each trail holds pooled sections. Only the active trail
 * gains new sections, while Reset starts a fresh active trail and leaves older ones to fade until
 * their sections expire. InternalUpdate, run from the callback that updateType selects, drops
 * expired sections and builds each trail's quads with width, gradient colour and UVs. It then
 * copies all trails into one of two alternating meshes. Texture-sheet settings step a tile
 * rectangle over time for animated UVs.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.Rendering;

namespace elbeRo.Rendering
{
  /// <summary>
  /// Trail renderer with animated UVs, complex width options and optimization for less garbage collection calls.
  /// </summary>
  [AddComponentMenu("ELBERO/Rendering/Advanced TrailRenderer")]
  public class AdvancedTrailRenderer : CachedMonoBehaviour
  {
    /// <summary>
    /// Selects which Unity callback drives InternalUpdate; the other two callbacks do nothing.
    /// </summary>
    private enum UpdateType
    {
      Update,
      FixedUpdate,
      LateUpdate,
    }

    // fields

    public bool  loop              = true;
    public float startWidth        = 1.0f;
    public float endWidth          = 1.0f;
    /// <summary>
    /// Lifetime in seconds of each section. It also divides section age to get the width, colour
    /// and animated-UV factor, and limits emission when loop is false.
    /// </summary>
    public float time              = 2.0f;
    /// <summary>
    /// A new section is added only after the object has moved farther than this from the newest
    /// section.
    /// </summary>
    public float minVertexDistance = 0.1f;
    public float uvLengthScale     = 1.0f;

    public Material material;

    public bool  useCurvedWidth = false;
    public AnimationCurve width = null;

    public bool castShadows    = false;
    public bool receivesShadows = false;
    public bool useLightProbes = false;

    public Transform lightProbeAnchor;

    public bool autoDestruct = false;

    [HideInInspector]
    public bool paused = false;

    /// <summary>
    /// When set, each section keeps the first width computed for it instead of following its age.
    /// </summary>
    public bool keepWidth = false;

    public AdvancedTrailRenderer.Trail activeTrail { get; private set; }

    /// <summary>
    /// Multiplies every half-width when vertices are built; Awake sets it to 1.
    /// </summary>
    public float widthScale { get; set; }

    [SerializeField]
    private Gradient gradient;

    [SerializeField]
    private UpdateType updateType;

    [SerializeField]
    private Transform target;

    #region TILED
    public bool animatedUVs    = false;
    public bool useTextureSheet = false;

    public int tileX = 1;
    public int tileY = 1;

    public float fps = 25;
    private float currentTime = 0;
    /// <summary>
    /// Fraction of the texture covered by one tile, for example (0.25, 0.5) for 4 by 2 tiles.
    /// </summary>
    private Vector2 frameSize = Vector3.one;
    /// <summary>
    /// Seconds per sheet frame, computed from fps.
    /// </summary>
    private float invertedFrameRate = 1;
    /// <summary>
    /// UV offset of the current tile, set by UpdateFrame.
    /// </summary>
    private Vector2 frame = Vector3.zero;

    private int currentFrame    = 0;
    private int numTotalFrames  = 0;
    #endregion

    public bool emit = true;

    #region BUFFERING
    /// <summary>
    /// Combined buffers that only grow. The whole arrays are assigned to the mesh, so entries past
    /// the current vertex count stay in it, unused by any triangle.
    /// </summary>
    Vector3[] vertices = new Vector3[128];
    Vector3[] normals  = new Vector3[128];
    Color[]   vertexColors = new Color[128];
    Vector2[] uv = new Vector2[128];

    private Mesh   bufferedMesh;
    /// <summary>
    /// Two meshes used in turn, one per update.
    /// </summary>
    private Mesh[] bufferedMeshes = new Mesh[2];
    private int    currentMeshIndex = 0;

    private MeshFilter currentMeshFilter;
    #endregion

    private List<AdvancedTrailRenderer.Trail> trails = new List<AdvancedTrailRenderer.Trail>();

    #region class TrailSection
    public class TrailSection : IPoolObject
    {
      public Vector3 point   = Vector3.zero;
      public Vector3 up      = Vector3.up;
      public Vector3 normal  = Vector3.right;
      public Vector3 forward = Vector3.forward;
      public float time     = 0;
      public float distance = 0;
      /// <summary>
      /// A negative value means no width has been stored yet; keepWidth relies on this.
      /// </summary>
      public float width    = -1;

      public bool update = true;
			
			public TrailSection()
			{
				update = true;
				up     = Vector3.zero;
				width  = -1;
			}

      public void OnReturnedToPool()
      {
        point    = Vector3.zero;
        time     = 0;
        up       = Vector3.zero;
        update   = true;
        width    = -1;
        distance = 0;
				forward = Vector3.right;
      }
    }
    #endregion

    #region class Trail
    public class Trail : IPoolObject
    {
      public List<AdvancedTrailRenderer.TrailSection> sections = new List<AdvancedTrailRenderer.TrailSection>();

      /// <summary>
      /// Rebuilt every update for this trail alone, then shifted by earlier trails' vertex counts
      /// when the trails are merged.
      /// </summary>
      public int[]   triangles;

      public bool active   = false;

      // Width options
      public float startWidth = 0;
      public float endWidth   = 0;

      public bool  useCurve = false;
      public AnimationCurve width = null;

      /// <summary>
      /// numTriangles actually holds the number of quads, one per adjacent pair of sections.
      /// </summary>
      public int   numVertices  = 0;
      public int   numTriangles = 0;

      public bool keepWidth = false;

      public float time   = 0;
      /// <summary>
      /// Sum of the section distances, reduced as sections expire; it is used to spread UVs along
      /// the trail.
      /// </summary>
      public float length = 0;

      /// <summary>
      /// Per-trail scratch arrays, reallocated to twice the section count whenever more room is
      /// needed.
      /// </summary>
      public Vector3[] vertices = new Vector3[32];
      public Vector3[] normals  = new Vector3[32];
      public Color[]   colors   = new Color[32];
      public Vector2[] uv       = new Vector2[32];

      public void OnReturnedToPool()
      {
        ClearSections();
        active = false;

        startWidth = 0;
        endWidth   = 0;

        useCurve = false;
        width    = null;

        numVertices  = 0;
        numTriangles = 0;

        keepWidth = false;

        time   = 0;
        length = 0;
      }

      public void ClearSections()
      {
        // return sections to pool
        for (int i = 0, count = sections.Count; i < count; ++i)
        {
          ObjectPoolManager.ReturnObject(sections[i]);
        }
        sections.Clear();
      }
    }
    #endregion

    // MonoBehaviour methods

    protected override void Awake()
    {
      base.Awake();

      // create default width
      widthScale = 1.0f;

      // Unity calls OnEnable right after Awake, so Reset immediately deactivates this empty trail,
      // and the next update removes it.
      AddTrail();
      currentMeshFilter = GetComponent<MeshFilter>();
      if (!currentMeshFilter)
      {
        currentMeshFilter = cachedGameObject.AddComponent<MeshFilter>();
      }

      bufferedMeshes[0] = new Mesh();
      bufferedMeshes[1] = new Mesh();

      var meshRenderer = GetComponent<MeshRenderer>();
      if (!meshRenderer)
      {
        meshRenderer = cachedGameObject.AddComponent<MeshRenderer>();
      }

      meshRenderer.sharedMaterial      = material;
      meshRenderer.receiveShadows      = receivesShadows;

      meshRenderer.lightProbeUsage     = LightProbeUsage.BlendProbes;
      meshRenderer.shadowCastingMode   = castShadows ? ShadowCastingMode.On : ShadowCastingMode.Off;
      meshRenderer.probeAnchor         = lightProbeAnchor;

      if (useTextureSheet)
      {
        // Example: tileX 4, tileY 2 and fps 25 give 8 frames, a frameSize of (0.25, 0.5) and 0.04
        // seconds per frame.
        numTotalFrames = tileX * tileY;
        frameSize = new Vector2(1.0f / tileX, 1.0f / tileY);
        invertedFrameRate = 1.0f / fps;

        UpdateFrame();
      }
    }

    protected override void OnEnable()
    {
      base.OnEnable();
      Reset();
    }

    private void OnDestroy()
    {
      // Returns trails and sections to the pool before the meshes they fed are destroyed.
      Clear();
      Destroy(bufferedMeshes[0]);
      Destroy(bufferedMeshes[1]);
    }

    private void OnReturnedToPool()
    {
      activeTrail = null;
      Clear();
      emit        = true;
    }

    public void Reset() // clear active trail
    {
      // The old trail stops emitting but is still drawn until fewer than two of its sections
      // remain.
      if (activeTrail != null)
      {
        activeTrail.active = false;
      }

      AddTrail();
    }

    private void AddTrail()
    {
      // While paused no trail is created, so activeTrail keeps pointing at the previous trail,
      // which Reset may already have deactivated.
      if (paused)
      {
        return;
      }

      AdvancedTrailRenderer.Trail t = ObjectPoolManager.CreateObject<AdvancedTrailRenderer.Trail>();
      t.active     = true;
      // Width options
      t.startWidth = startWidth;
      t.endWidth   = endWidth;
      t.keepWidth  = keepWidth;
      t.useCurve   = useCurvedWidth;
      t.width      = width;

      activeTrail = t;
      trails.Add(t);
    }

    private void Update()
    {
      if (updateType == UpdateType.Update)
      {
        InternalUpdate(); 
      }
    }

    private void FixedUpdate()
    {
	    if (updateType == UpdateType.FixedUpdate)
	    {
	      InternalUpdate();
	    }
    }

    private void LateUpdate()
    {
	    if (updateType == UpdateType.LateUpdate)
	    {
	      InternalUpdate();
	    }
    }

    private void InternalUpdate()
    {
      // Alternates between the two meshes, so this update writes to the mesh the filter did not
      // receive last time.
      bufferedMesh = currentMeshIndex == 0 ? bufferedMeshes[0] : bufferedMeshes[1];
      currentMeshIndex++;
      currentMeshIndex %= 2;

      if (useTextureSheet)
      {
        currentTime += Time.deltaTime;
        if (currentTime >= invertedFrameRate)
        {
          // The counter resets to zero rather than carrying over the excess, so the sheet advances
          // at most one frame per update.
          currentTime = 0;
          currentFrame++;

          if (currentFrame > numTotalFrames - 1)
          {
            currentFrame = 0;
          }

          UpdateFrame();
        }
      }

      float t = Time.time;

      // cleanup dead
      int count = trails.Count;
      // Iterates backwards so that RemoveAt does not shift entries that have not been visited yet.
      while (--count >= 0)
      {
        AdvancedTrailRenderer.Trail trail = trails[count];
        // Sections expire oldest first once their age reaches time. Example: with time 2, a
        // section added at 10.0 is removed when Time.time reaches 12.0, and its distance is
        // subtracted from the trail length.
        while (trail.sections.Count > 0 && t >= trail.sections[0].time + time)
        {
          trail.length -= trail.sections[0].distance;
          ObjectPoolManager.ReturnObject(trail.sections[0]);
          trail.sections.RemoveAt(0);
        }
        // A trail with fewer than two sections cannot form a quad; inactive ones go back to the
        // pool.
        if (trail.sections.Count < 2 && !trail.active)
        {
          ObjectPoolManager.ReturnObject(trail);
          trails.RemoveAt(count);
        }
      }

      // build mesh pieces
      var worldToLocal = cachedTransform.worldToLocalMatrix;
      int i = 0;

      for (int iCount = trails.Count; i < iCount; i++)
      {
        AdvancedTrailRenderer.Trail trail = trails[i];
        
        trail.time += Time.deltaTime;
        int sectionsCount = trail.sections.Count;

        //start adding and updating sections
        if (trail.active && trail == activeTrail)
        { // do not emit if not the active trail
          // With loop off, emission stops once the trail has existed longer than time.
          if (loop || trail.time <= time)
          {
            if (emit)
            {
              float sqrDistance = sectionsCount<=0?0: (trail.sections[sectionsCount - 1].point - cachedTransform.position).sqrMagnitude;
              if (sectionsCount == 0 || sqrDistance > minVertexDistance * minVertexDistance)
              {
                AdvancedTrailRenderer.TrailSection s = ObjectPoolManager.CreateObject<AdvancedTrailRenderer.TrailSection>();

                s.point   = cachedTransform.position;
                s.forward = cachedTransform.forward;
                s.up      = cachedTransform.up;
                s.normal  = cachedTransform.right;
                s.time   = t;

                // The first section has no predecessor, so its distance stays 0.
                if (sectionsCount >= 1)
                {
                  float distance = Mathf.Sqrt(sqrDistance);
                  trail.length += distance;
                  s.distance = distance;
                }

                trail.sections.Add(s);
              }
            }
          }
        }

        // update vertices, normals, writes to meshbufferarray
        trail.numVertices = 0;
        trail.numTriangles = 0;
        // sectionsCount was read before this update's new section was added, so a trail that has
        // just reached two sections is drawn from the next update on.
        if (sectionsCount < 2)
        {
          continue;
        }

        trail.numVertices = trail.sections.Count * 2;
        if (trail.vertices.Length < trail.numVertices)
        {
          trail.vertices = new Vector3[trail.sections.Count * 2];
          trail.normals  = new Vector3[trail.sections.Count * 2];
          trail.colors   = new Color[trail.sections.Count * 2];
          trail.uv       = new Vector2[trail.sections.Count * 2];
        }

        int sCount = trail.sections.Count;
        float distanceSoFar = 0;
        // Walks from the newest section to the oldest while distanceSoFar accumulates. Example:
        // with distances 0, 1 and 1 and a length of 2, v is 0.5, 1 and 1 from newest to oldest.
        int index = sCount;
        while (--index >= 0)
        {
          AdvancedTrailRenderer.TrailSection section = trail.sections[index];
          // The result is 0 for a section just added and reaches 1 when the section is time
          // seconds old.
          float lerp = Mathf.Clamp01((Time.time - section.time) / time);

          // Start width
          float w = Mathf.Lerp(trail.startWidth, trail.endWidth, lerp) * .5f;

          // Curved width
          if (trail.useCurve)
          {
            w *= trail.width.Evaluate(lerp);
          }

          //World width
          if (trail.keepWidth && section.width >= 0)
          {
            w = section.width;
          }
          else
          {
            section.width = w;
          }

          // Each section gives an upper and a lower vertex along its up vector. They are converted
          // to local space because the mesh is drawn with this object's transform.
          trail.vertices[index*2]       = worldToLocal.MultiplyPoint(section.point + section.up * w * widthScale);
          trail.vertices[index * 2 + 1] = worldToLocal.MultiplyPoint(section.point - section.up * w * widthScale);

          float v = 0;
          distanceSoFar += section.distance;

          if (animatedUVs)
          {
            v = lerp * uvLengthScale;
          }
          else
          {
            v = trail.length <= 0 ? 0 : (distanceSoFar / trail.length) * uvLengthScale;
          }

          trail.normals[index*2] = trail.normals[index * 2 + 1] = worldToLocal.MultiplyVector(section.normal);

          // Without a sheet, U is 1 - v and V spans 0 to 1 across the width. With a sheet, U is
          // squeezed into the current tile column and V spans the tile row flipped from the top.
          // Example: tileY 2 and frame.y 0 give y 1 and z 0.5.
          var x = (!useTextureSheet ? 0 : frame.x) + (1 - v) / (!useTextureSheet ? 1 : tileX);
          var y = (!useTextureSheet ? 0 : 1f - frame.y);
          var z = (!useTextureSheet ? 1 : 1f - (frame.y + frameSize.y));

          trail.uv[index * 2]     = new Vector2(x,    y);
          trail.uv[index * 2 + 1] = new Vector2(x,    z);

          {
            Color trailColor     = gradient.Evaluate(lerp);
            trail.colors[index * 2] = trailColor;
            trail.colors[index * 2 + 1] = trailColor;
          }
        }

        // Two triangles per adjacent pair of sections. Example: 3 sections give 12 indices, and 12
        // / 6 gives 2 quads.
        trail.triangles = new int[(trail.sections.Count - 1) * 2 * 3];
        int numTriangles = trail.numTriangles = trail.triangles.Length / 6;
        for (int j = 0; j < numTriangles; j++)
        {
          // Vertices 2j and 2j+1 belong to section j, so each quad joins section j to section j+1.
          trail.triangles[j * 6 + 0] = j * 2 + 0;
          trail.triangles[j * 6 + 1] = j * 2 + 1;
          trail.triangles[j * 6 + 2] = j * 2 + 2;

          trail.triangles[j * 6 + 3] = j * 2 + 2;
          trail.triangles[j * 6 + 4] = j * 2 + 1;
          trail.triangles[j * 6 + 5] = j * 2 + 3;
        }
      }

      // Build mesh from mesh pieces
      int vertCount = 0;
      {
        // First pass: counts indices and vertices and shifts each trail's indices by the vertices
        // of the trails before it. Example: after a 6-vertex trail, the next trail's indices rise
        // by 6.
        int triCount = 0;
        {
          for (int iCount = trails.Count, k = 0; k < iCount; ++k)
          {
            AdvancedTrailRenderer.Trail trail = trails[k];
            if (trail.numTriangles <= 0)
            {
              continue;
            }

            int trailTriangleCount = trail.triangles.Length;
            for (int j = 0; j < trailTriangleCount; j++)
            {
              trail.triangles[j] += vertCount;
            }

            triCount += trailTriangleCount;
            vertCount += trail.numVertices;
          }

          if (vertices.Length < vertCount)
          {
            vertices = new Vector3[vertCount];
            normals = new Vector3[vertCount];
            vertexColors = new Color[vertCount];
            uv = new Vector2[vertCount];
          }

          // Second pass: copies indices and vertex data into the combined arrays at the running
          // offsets.
          int[] triangles = new int[triCount];
          {
            vertCount = 0;
            triCount = 0;

            for (int iCount = trails.Count, k = 0; k < iCount; ++k)
            {
              AdvancedTrailRenderer.Trail trail = trails[k];
              if (trail.numTriangles <= 0)
              {
                continue;
              }

              int trailTriangleCount = trail.triangles.Length;
              for (int j = 0; j < trailTriangleCount; j++)
              {
                triangles[j + triCount] = trail.triangles[j];
              }

              triCount += trailTriangleCount;
              // From here the variable holds this trail's vertex count, not its index count.
              trailTriangleCount = trail.numVertices;

              for (int j = 0; j < trailTriangleCount; j++)
              {
                vertices[j + vertCount]     = trail.vertices[j];
                normals[j + vertCount]      = trail.normals[j];
                vertexColors[j + vertCount] = trail.colors[j];
                uv[j + vertCount]           = trail.uv[j];
              }

              vertCount += trailTriangleCount;
            }

            // Vertices are assigned before triangles because Unity checks triangle indices against
            // the mesh's current vertex count.
            bufferedMesh.vertices = vertices;
            bufferedMesh.normals = normals;
            bufferedMesh.colors = vertexColors;
            bufferedMesh.uv = uv;
            bufferedMesh.triangles = triangles;

            bufferedMesh.RecalculateBounds();
            currentMeshFilter.sharedMesh = bufferedMesh;
          }
        }
      }
    }

    public void Clear()
    {
      for (int i = 0, count = trails.Count; i < count; ++i)
      {
        ObjectPoolManager.ReturnObject(trails[i]);
      }

      trails.Clear();
      activeTrail = null;

      bufferedMeshes[0].Clear();
      bufferedMeshes[1].Clear();
    }

    public bool IsAlive()
    {
      // True while looping, or while the active trail is still within its emission time.
      return loop || (activeTrail != null && activeTrail.time <= time);
    }

    // update sample rectangle of the current UV frame
    private void UpdateFrame()
    {
      int x = currentFrame;
      int a = x % tileX;
      // Splits the frame index into a column and a row. Example: with tileX 4, frame 5 gives
      // column 1 and row 1, so frame.x is 0.25 and frame.y is 1/tileY.
      int y = (x - a) / tileX;

      frame.x = (float)a / (float)tileX;
      frame.y = (float)y / (float)tileY;
    }
  }
}
