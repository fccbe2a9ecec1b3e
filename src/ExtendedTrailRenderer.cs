/*
 * Draws a ribbon mesh that follows this transform's world position, keeping several trails at once
 * so that a trail retired by Reset fades out while a new one grows. Each tick, picked by
 * updateType, runs InternalUpdate. It drops sections older than time, returns finished trails to
 * ObjectPoolManager, and appends a section to the active trail once the transform has moved far
 * enough. It then rebuilds each trail's vertex, uv, colour and index arrays and merges them into
 * one of two meshes, which alternate from tick to tick. Awake must run first, since it creates the
 * meshes and the MeshFilter that InternalUpdate writes to.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ELBERO/Effects/ExtendedTrailRenderer")]
public class ExtendedTrailRenderer : CachedMonoBehaviour
{
	private enum UpdateType
	{
		Update,
		FixedUpdate,
		LateUpdate
	}

	/// <summary>
	/// One sampled point of a trail, taken from the pool and reset by OnReturnedToPool to the same
	/// values the constructor sets.
	/// </summary>
	public class TrailSection : IPoolObject
	{
		public float time;

		public Vector3 point = Vector3.zero;

		public Vector3 perpendicular = Vector3.zero;

		public Vector3 direction = Vector3.right;

		/// <summary>
		/// A negative width means no half-width has been stored yet; the keepWidth branch in
		/// InternalUpdate reuses the stored value only when it is zero or more.
		/// </summary>
		public float width = -1f;

		/// <summary>
		/// While true, direction and the fixed-plane perpendicular are recomputed; the first pass
		/// clears it, so a section keeps the direction it had when it was the newest one.
		/// </summary>
		public bool update = true;

		/// <summary>
		/// Distance to the previous section at creation time, or 0 for a trail's first section; it
		/// is added to Trail.length and subtracted again when the section expires.
		/// </summary>
		public float distance;

		public TrailSection()
		{
			update = true;
			perpendicular = Vector3.zero;
			width = -1f;
		}

		public void OnReturnedToPool()
		{
			point = Vector3.zero;
			time = 0f;
			perpendicular = Vector3.zero;
			update = true;
			width = -1f;
			distance = 0f;
			direction = Vector3.right;
		}
	}

	/// <summary>
	/// One continuous ribbon with its own mesh arrays, which hold two vertices per section; they
	/// start at 32 entries and grow as needed.
	/// </summary>
	public class Trail : IPoolObject
	{
		public List<TrailSection> sections = new List<TrailSection>();

		public int[] triangles;

		/// <summary>
		/// Only an active trail can gain sections, and an inactive trail is removed once fewer than
		/// two sections remain.
		/// </summary>
		public bool active;

		public float startWidth;

		public float endWidth;

		public bool useCurve;

		public AnimationCurve width;

		public Vector3[] vertices = new Vector3[32];

		public Color[] colors = new Color[32];

		public Vector2[] uv = new Vector2[32];

		public int numVertices;

		public int numTriangles;

		public bool keepWidth;

		/// <summary>
		/// Seconds since the trail was created, summed from deltaTime; when loop is off, emission
		/// stops once this passes the renderer's time.
		/// </summary>
		public float time;

		/// <summary>
		/// Running sum of section distances, used to turn distance into the v texture coordinate.
		/// </summary>
		public float length;

		public void OnReturnedToPool()
		{
			ClearSections();
			active = false;
			startWidth = 0f;
			endWidth = 0f;
			useCurve = false;
			width = null;
			numVertices = 0;
			numTriangles = 0;
			keepWidth = false;
			time = 0f;
			length = 0f;
		}

		public void ClearSections()
		{
			int i = 0;
			for (int count = sections.Count; i < count; i++)
			{
				ObjectPoolManager.ReturnObject(sections[i]);
			}
			sections.Clear();
		}
	}

	public bool loop = true;

	public float startWidth = 1f;

	public float endWidth = 1f;

	public Material material;

	public float time = 2f;

	/// <summary>
	/// Compared against the squared distance, so no square root is taken until a section is
	/// actually added.
	/// </summary>
	public float minVertexDistance = 0.1f;

	/// <summary>
	/// Plane normal used to orient the ribbon when alwaysFaces is set or no camera is available.
	/// </summary>
	public Vector3 faces = Vector3.back;

	public bool alwaysFaces = true;

	public float uvLengthScale = 1f;

	public bool useCurvedWidth;

	public AnimationCurve width;

	public bool castShadows;

	public bool receivesShadows;

	public bool useLightProbes;

	public Transform lightProbeAnchor;

	public bool autoDestruct;

	[HideInInspector]
	public bool paused;

	public Camera targetCamera;

	public bool keepWidth;

	public int tileX = 1;

	public int tileY = 1;

	public float fps = 25f;

	private Vector2 frameSize = Vector3.one;

	private float invertedFrameRate = 1f;

	/// <summary>
	/// UV offset of the current sheet tile, filled in by UpdateFrame.
	/// </summary>
	private Vector2 frame = Vector3.zero;

	public bool animatedUVs;

	public bool useTextureSheet;

	/// <summary>
	/// Two meshes alternate: each tick fills the mesh that was not assigned to the filter on the
	/// previous tick.
	/// </summary>
	private Mesh[] bufferedMeshes = new Mesh[2];

	[SerializeField]
	private Gradient gradient;

	private List<Trail> trails = new List<Trail>();

	public bool emit = true;

	private Vector3[] vertices = new Vector3[128];

	private Color[] vertexColors = new Color[128];

	private Vector2[] uv = new Vector2[128];

	private int currentMeshIndex;

	[SerializeField]
	private UpdateType updateType;

	[SerializeField]
	private Transform target;

	private float currentTime;

	private int currentFrame;

	private int numTotalFrames;

	private Mesh bufferedMesh;

	private MeshFilter currentMeshFilter;

	public Trail activeTrail { get; private set; }

	public float widthScale { get; set; }

	protected override void Awake()
	{
		base.Awake();
		widthScale = 1f;
		AddTrail();
		currentMeshFilter = GetComponent<MeshFilter>();
		if (!currentMeshFilter)
		{
			currentMeshFilter = cachedGameObject.AddComponent<MeshFilter>();
		}
		bufferedMeshes[0] = new Mesh();
		bufferedMeshes[1] = new Mesh();
		MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
		if (!meshRenderer)
		{
			meshRenderer = cachedGameObject.AddComponent<MeshRenderer>();
		}
		meshRenderer.sharedMaterial = material;
		meshRenderer.castShadows = castShadows;
		meshRenderer.receiveShadows = receivesShadows;
		meshRenderer.useLightProbes = useLightProbes;
		meshRenderer.probeAnchor = lightProbeAnchor;
		if (targetCamera == null)
		{
			targetCamera = Camera.main;
		}
		// Example: tileX 4, tileY 2 and fps 25 give 8 frames, a frame size of (0.25, 0.5) and 0.04
		// s per frame.
		if (useTextureSheet)
		{
			numTotalFrames = tileX * tileY;
			frameSize = new Vector2(1f / (float)tileX, 1f / (float)tileY);
			invertedFrameRate = 1f / fps;
			UpdateFrame();
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Each enable starts a fresh trail, and the previous trail stays in the list until its
		// sections expire.
		Reset();
	}

	private void OnDestroy()
	{
		Clear();
		Object.Destroy(bufferedMeshes[0]);
		Object.Destroy(bufferedMeshes[1]);
	}

	private void OnReturnedToPool()
	{
		activeTrail = null;
		Clear();
		emit = true;
	}

	/// <summary>
	/// While paused, AddTrail does nothing, so activeTrail still refers to the deactivated trail
	/// and nothing emits until a later Reset.
	/// </summary>
	public void Reset()
	{
		if (activeTrail != null)
		{
			activeTrail.active = false;
		}
		AddTrail();
	}

	/// <summary>
	/// startWidth, endWidth, keepWidth and useCurvedWidth are copied into the trail here, so later
	/// changes to those fields only reach trails created afterwards.
	/// </summary>
	private void AddTrail()
	{
		if (!paused)
		{
			Trail trail = (activeTrail = ObjectPoolManager.CreateObject<Trail>());
			trail.active = true;
			trail.startWidth = startWidth;
			trail.endWidth = endWidth;
			trail.keepWidth = keepWidth;
			trail.useCurve = useCurvedWidth;
			trail.width = width;
			trails.Add(trail);
		}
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
		// With the index at 0, mesh 0 is filled and the index becomes 1; the next tick then fills
		// mesh 1.
		bufferedMesh = ((currentMeshIndex != 0) ? bufferedMeshes[1] : bufferedMeshes[0]);
		currentMeshIndex++;
		currentMeshIndex %= 2;
		if (useTextureSheet)
		{
			currentTime += Time.deltaTime;
			// currentTime is reset to 0 rather than reduced, so at most one frame advances per
			// tick, and the frame wraps to 0 after numTotalFrames - 1.
			if (currentTime >= invertedFrameRate)
			{
				currentTime = 0f;
				currentFrame++;
				if (currentFrame > numTotalFrames - 1)
				{
					currentFrame = 0;
				}
				UpdateFrame();
			}
		}
		Vector3 position = cachedTransform.position;
		float now = Time.time;
		// Walks backwards so that RemoveAt(index) does not skip the trail that moves into the
		// freed slot.
		for (int index = trails.Count - 1; index >= 0; index--)
		{
			Trail trail = trails[index];
			// Sections are appended in time order, so only the front can expire. Example: with
			// time 2, a section stamped at 10.0 is removed once now reaches 12.0.
			while (trail.sections.Count > 0 && now >= trail.sections[0].time + this.time)
			{
				trail.length -= trail.sections[0].distance;
				ObjectPoolManager.ReturnObject(trail.sections[0]);
				trail.sections.RemoveAt(0);
			}
			// The active trail stays even when empty, because the removal needs it to be inactive.
			if (trail.sections.Count < 2 && !trail.active)
			{
				ObjectPoolManager.ReturnObject(trail);
				trails.RemoveAt(index);
			}
		}
		Matrix4x4 worldToLocalMatrix = cachedTransform.worldToLocalMatrix;
		int i = 0;
		for (int count = trails.Count; i < count; i++)
		{
			Trail trail = trails[i];
			trail.time += Time.deltaTime;
			int sectionsCount = trail.sections.Count;
			// Only the current active trail grows; with loop off it stops after trail.time exceeds
			// time, and emit turns growth off at any moment.
			if (trail.active && trail == activeTrail && (loop || trail.time <= this.time) && emit)
			{
				// The first section is always added. Otherwise, with minVertexDistance 0.1 the
				// threshold is 0.01, so a move of 0.05 (0.0025 squared) adds nothing.
				float sqrDistance = ((sectionsCount <= 0) ? 0f : (trail.sections[sectionsCount - 1].point - position).sqrMagnitude);
				if (sectionsCount == 0 || sqrDistance > minVertexDistance * minVertexDistance)
				{
					TrailSection newSection = ObjectPoolManager.CreateObject<TrailSection>();
					newSection.point = position;
					newSection.time = now;
					if (sectionsCount >= 1)
					{
						float distance = Mathf.Sqrt(sqrDistance);
						trail.length += distance;
						newSection.distance = distance;
					}
					trail.sections.Add(newSection);
				}
			}
			trail.numVertices = 0;
			trail.numTriangles = 0;
			// sectionsCount is taken before the new section is added, so a trail reaching two
			// this update draws from the next one.
			if (sectionsCount < 2)
			{
				continue;
			}
			trail.numVertices = trail.sections.Count * 2;
			// Arrays grow to the exact size needed and never shrink.
			if (trail.vertices.Length < trail.numVertices)
			{
				trail.vertices = new Vector3[trail.sections.Count * 2];
				trail.colors = new Color[trail.sections.Count * 2];
				trail.uv = new Vector2[trail.sections.Count * 2];
			}
			int updatedSectionsCount = trail.sections.Count;
			float distanceSoFar = 0f;
			int index = updatedSectionsCount;
			// Walks from newest to oldest so distanceSoFar accumulates distance from the head of the
			// trail.
			while (--index >= 0)
			{
				TrailSection section = trail.sections[index];
				if (section.update)
				{
					// Neighbours are clamped at the ends, so an inner section points from its
					// newer neighbour to its older one, while an end section uses itself in place
					// of the missing neighbour.
					TrailSection previousSection = trail.sections[((index != 0) ? (index - 1) : index)];
					TrailSection nextSection = trail.sections[((index != updatedSectionsCount - 1) ? (index + 1) : index)];
					Vector3 direction = previousSection.point - nextSection.point;
					section.direction = direction;
				}
				// Camera-facing mode recomputes the perpendicular on every tick, while fixed-plane
				// mode computes it only once per section.
				if (!alwaysFaces && targetCamera != null)
				{
					section.perpendicular = Vector3.Cross(section.direction, targetCamera.transform.forward);
					section.perpendicular.Normalize();
				}
				else if (section.update)
				{
					section.perpendicular = Vector3.Cross(section.direction, faces);
					section.perpendicular.Normalize();
				}
				section.update = false;
				// Example: with time 2 and a section 0.5 s old, age is 0.25; startWidth 1 and
				// endWidth 0 then give a width of 0.75, so halfWidth is 0.375.
				float age = Mathf.Clamp01((Time.time - section.time) / this.time);
				float halfWidth = Mathf.Lerp(trail.startWidth, trail.endWidth, age) * 0.5f;
				if (trail.useCurve)
				{
					halfWidth *= trail.width.Evaluate(age);
				}
				// With keepWidth, the first half-width a section gets is stored and reused, so the
				// section no longer tapers as it ages.
				if (trail.keepWidth && section.width >= 0f)
				{
					halfWidth = section.width;
				}
				else
				{
					section.width = halfWidth;
				}
				// Points are turned into local space because the mesh is drawn with this
				// transform.
				trail.vertices[index * 2] = worldToLocalMatrix.MultiplyPoint(section.point + section.perpendicular * halfWidth * widthScale);
				trail.vertices[index * 2 + 1] = worldToLocalMatrix.MultiplyPoint(section.point - section.perpendicular * halfWidth * widthScale);
				distanceSoFar += section.distance;
				// Example: sections with distances 0, 1 and 3 (oldest to newest) and a length of 4
				// give v values of 0.75, 1 and 1 from the head backwards; animatedUVs uses age
				// instead.
				float v = ((!animatedUVs) ? ((!(trail.length > 0f)) ? 0f : (distanceSoFar / trail.length * uvLengthScale)) : (age * uvLengthScale));
				// u runs as 1 - v, scaled into one tile and shifted by the tile offset. Example:
				// tileX 4, frame.x 0.25 and v 0.5 give 0.375. y and y2 span the tile's row, or 0
				// to 1 without a sheet.
				float x = (useTextureSheet ? frame.x : 0f) + (1f - v) / (float)((!useTextureSheet) ? 1 : tileX);
				float y = (useTextureSheet ? (1f - frame.y) : 0f);
				float y2 = ((!useTextureSheet) ? 1f : (1f - (frame.y + frameSize.y)));
				trail.uv[index * 2] = new Vector2(x, y);
				trail.uv[index * 2 + 1] = new Vector2(x, y2);
				Color color = gradient.Evaluate(age);
				trail.colors[index * 2] = color;
				trail.colors[index * 2 + 1] = color;
			}
			// Each pair of adjacent sections forms a quad of two triangles, so numTriangles holds
			// the quad count (indices / 6). Example: 3 sections give 2 quads and 12 indices.
			trail.triangles = new int[(trail.sections.Count - 1) * 2 * 3];
			int numTriangles = (trail.numTriangles = trail.triangles.Length / 6);
			for (int j = 0; j < numTriangles; j++)
			{
				// Quad j joins the two edge vertices of section j with those of section j + 1.
				trail.triangles[j * 6] = j * 2;
				trail.triangles[j * 6 + 1] = j * 2 + 1;
				trail.triangles[j * 6 + 2] = j * 2 + 2;
				trail.triangles[j * 6 + 3] = j * 2 + 2;
				trail.triangles[j * 6 + 4] = j * 2 + 1;
				trail.triangles[j * 6 + 5] = j * 2 + 3;
			}
		}
		// Offsets each trail's indices in place by the vertex count of the trails before it. This
		// only works because the indices are rebuilt every tick. Example: behind a trail of 10
		// vertices, index 0 becomes 10.
		int vertCount = 0;
		int triCount = 0;
		int k = 0;
		for (int count = trails.Count; k < count; k++)
		{
			Trail trail = trails[k];
			if (trail.numTriangles > 0)
			{
				int trailTriangleCount = trail.triangles.Length;
				for (int l = 0; l < trailTriangleCount; l++)
				{
					trail.triangles[l] += vertCount;
				}
				triCount += trailTriangleCount;
				vertCount += trail.numVertices;
			}
		}
		// The shared buffers only grow; entries beyond vertCount keep old data but no index refers to
		// them.
		if (vertices.Length < vertCount)
		{
			vertices = new Vector3[vertCount];
			vertexColors = new Color[vertCount];
			uv = new Vector2[vertCount];
		}
		// Second pass copies indices and vertex data into the combined buffers, in the same trail
		// order the offsets assumed.
		int[] triangles = new int[triCount];
		vertCount = 0;
		triCount = 0;
		int m = 0;
		for (int count = trails.Count; m < count; m++)
		{
			Trail trail = trails[m];
			if (trail.numTriangles > 0)
			{
				int itemCount = trail.triangles.Length;
				for (int n = 0; n < itemCount; n++)
				{
					triangles[n + triCount] = trail.triangles[n];
				}
				triCount += itemCount;
				itemCount = trail.numVertices;
				for (int j = 0; j < itemCount; j++)
				{
					vertices[j + vertCount] = trail.vertices[j];
					vertexColors[j + vertCount] = trail.colors[j];
					uv[j + vertCount] = trail.uv[j];
				}
				vertCount += itemCount;
			}
		}
		bufferedMesh.vertices = vertices;
		bufferedMesh.colors = vertexColors;
		bufferedMesh.uv = uv;
		bufferedMesh.triangles = triangles;
		currentMeshFilter.sharedMesh = bufferedMesh;
	}

	/// <summary>
	/// Returns every trail to the pool and empties both meshes; with activeTrail null nothing emits
	/// until Reset runs again.
	/// </summary>
	public void Clear()
	{
		int i = 0;
		for (int count = trails.Count; i < count; i++)
		{
			ObjectPoolManager.ReturnObject(trails[i]);
		}
		trails.Clear();
		activeTrail = null;
		bufferedMeshes[0].Clear();
		bufferedMeshes[1].Clear();
	}

	/// <summary>
	/// With loop off, this is true until the active trail's age exceeds time, and false when there
	/// is no active trail.
	/// </summary>
	public bool IsAlive()
	{
		return loop || (activeTrail != null && activeTrail.time <= time);
	}

	/// <summary>
	/// Example: tileX 4, tileY 2, frame 5 gives column 1, row 1, so frame is (0.25, 0.5); rows
	/// count from the top because the UVs use 1 - frame.y.
	/// </summary>
	private void UpdateFrame()
	{
		int frameIndex = currentFrame;
		int column = frameIndex % tileX;
		int row = (frameIndex - column) / tileX;
		frame.x = (float)column / (float)tileX;
		frame.y = (float)row / (float)tileY;
	}
}
