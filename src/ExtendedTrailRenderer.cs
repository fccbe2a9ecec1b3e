using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds one mesh from every live trail each update; older trails keep fading after Reset starts a
/// new one until fewer than two sections remain.
/// </summary>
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
	/// One sampled point of a trail, pooled; a width below zero means no width has been stored yet
	/// for keepWidth.
	/// </summary>
	public class TrailSection : IPoolObject
	{
		public float time;

		public Vector3 point = Vector3.zero;

		public Vector3 perpendicular = Vector3.zero;

		public Vector3 direction = Vector3.right;

		public float width = -1f;

		public bool update = true;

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
	/// Pooled trail; vertex, colour and uv arrays grow to two entries per section and are never
	/// shrunk.
	/// </summary>
	public class Trail : IPoolObject
	{
		public List<TrailSection> sections = new List<TrailSection>();

		public int[] triangles;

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

		public float time;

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

	public float minVertexDistance = 0.1f;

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

	private Vector2 frame = Vector3.zero;

	public bool animatedUVs;

	public bool useTextureSheet;

	/// <summary>
	/// Two meshes alternate each update so the mesh being filled is not the one assigned to the
	/// filter the previous update.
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
		// With a 4 by 2 sheet there are 8 frames, each 0.25 wide and 0.5 tall; fps of zero would
		// make the frame time infinite.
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
		// Each enable starts a fresh trail so the old one fades out instead of joining a jump in
		// position.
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

	public void Reset()
	{
		if (activeTrail != null)
		{
			activeTrail.active = false;
		}
		AddTrail();
	}

	private void AddTrail()
	{
		// While paused no trail is created and activeTrail keeps its previous value.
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
		bufferedMesh = ((currentMeshIndex != 0) ? bufferedMeshes[1] : bufferedMeshes[0]);
		currentMeshIndex++;
		currentMeshIndex %= 2;
		if (useTextureSheet)
		{
			currentTime += Time.deltaTime;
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
		float time = Time.time;
		// Walks backwards so RemoveAt does not skip the next trail.
		for (int num = trails.Count - 1; num >= 0; num--)
		{
			Trail trail = trails[num];
			// Sections expire oldest first; their distance is taken off the length so uv mapping
			// stays normalised.
			while (trail.sections.Count > 0 && time >= trail.sections[0].time + this.time)
			{
				trail.length -= trail.sections[0].distance;
				ObjectPoolManager.ReturnObject(trail.sections[0]);
				trail.sections.RemoveAt(0);
			}
			// An inactive trail is returned only once it can no longer form a quad.
			if (trail.sections.Count < 2 && !trail.active)
			{
				ObjectPoolManager.ReturnObject(trail);
				trails.RemoveAt(num);
			}
		}
		Matrix4x4 worldToLocalMatrix = cachedTransform.worldToLocalMatrix;
		int num2 = 0;
		int i = 0;
		for (int count = trails.Count; i < count; i++)
		{
			Trail trail2 = trails[i];
			trail2.time += Time.deltaTime;
			int count2 = trail2.sections.Count;
			// Only the current trail emits, and a non looping trail stops emitting after time
			// seconds.
			if (trail2.active && trail2 == activeTrail && (loop || trail2.time <= this.time) && emit)
			{
				float num3 = ((count2 <= 0) ? 0f : (trail2.sections[count2 - 1].point - position).sqrMagnitude);
				// Compares squared distances to avoid a square root per update; the first section
				// is always added.
				if (count2 == 0 || num3 > minVertexDistance * minVertexDistance)
				{
					TrailSection trailSection = ObjectPoolManager.CreateObject<TrailSection>();
					trailSection.point = position;
					trailSection.time = time;
					if (count2 >= 1)
					{
						float num4 = Mathf.Sqrt(num3);
						trail2.length += num4;
						trailSection.distance = num4;
					}
					trail2.sections.Add(trailSection);
				}
			}
			num2++;
			trail2.numVertices = 0;
			trail2.numTriangles = 0;
			// count2 is taken before the new section is added, so a trail reaching two sections
			// this update draws from the next one.
			if (count2 < 2)
			{
				continue;
			}
			trail2.numVertices = trail2.sections.Count * 2;
			if (trail2.vertices.Length < trail2.numVertices)
			{
				trail2.vertices = new Vector3[trail2.sections.Count * 2];
				trail2.colors = new Color[trail2.sections.Count * 2];
				trail2.uv = new Vector2[trail2.sections.Count * 2];
			}
			int count3 = trail2.sections.Count;
			float num5 = 0f;
			int num6 = count3;
			// Walks from newest to oldest so num5 accumulates distance from the head of the trail.
			while (--num6 >= 0)
			{
				TrailSection trailSection2 = trail2.sections[num6];
				if (trailSection2.update)
				{
					// End sections use themselves as a neighbour, so their direction comes from
					// one side only.
					TrailSection trailSection3 = trail2.sections[((num6 != 0) ? (num6 - 1) : num6)];
					TrailSection trailSection4 = trail2.sections[((num6 != count3 - 1) ? (num6 + 1) : num6)];
					Vector3 direction = trailSection3.point - trailSection4.point;
					trailSection2.direction = direction;
				}
				// Camera facing recomputes every update; fixed facing is computed once per section
				// while update is true.
				if (!alwaysFaces && targetCamera != null)
				{
					trailSection2.perpendicular = Vector3.Cross(trailSection2.direction, targetCamera.transform.forward);
					trailSection2.perpendicular.Normalize();
				}
				else if (trailSection2.update)
				{
					trailSection2.perpendicular = Vector3.Cross(trailSection2.direction, faces);
					trailSection2.perpendicular.Normalize();
				}
				trailSection2.update = false;
				// Age as a fraction of lifetime: a section 1 second old with time 2 gives 0.5 for
				// width, colour and animated uvs.
				float num7 = Mathf.Clamp01((Time.time - trailSection2.time) / this.time);
				float num8 = Mathf.Lerp(trail2.startWidth, trail2.endWidth, num7) * 0.5f;
				if (trail2.useCurve)
				{
					num8 *= trail2.width.Evaluate(num7);
				}
				// keepWidth freezes each section at the first width it was given.
				if (trail2.keepWidth && trailSection2.width >= 0f)
				{
					num8 = trailSection2.width;
				}
				else
				{
					trailSection2.width = num8;
				}
				trail2.vertices[num6 * 2] = worldToLocalMatrix.MultiplyPoint(trailSection2.point + trailSection2.perpendicular * num8 * widthScale);
				trail2.vertices[num6 * 2 + 1] = worldToLocalMatrix.MultiplyPoint(trailSection2.point - trailSection2.perpendicular * num8 * widthScale);
				num5 += trailSection2.distance;
				float num9 = 0f;
				num9 = ((!animatedUVs) ? ((!(trail2.length > 0f)) ? 0f : (num5 / trail2.length * uvLengthScale)) : (num7 * uvLengthScale));
				float x = (useTextureSheet ? frame.x : 0f) + (1f - num9) / (float)((!useTextureSheet) ? 1 : tileX);
				float y = (useTextureSheet ? (1f - frame.y) : 0f);
				float y2 = ((!useTextureSheet) ? 1f : (1f - (frame.y + frameSize.y)));
				trail2.uv[num6 * 2] = new Vector2(x, y);
				trail2.uv[num6 * 2 + 1] = new Vector2(x, y2);
				Color color = gradient.Evaluate(num7);
				trail2.colors[num6 * 2] = color;
				trail2.colors[num6 * 2 + 1] = color;
			}
			// Two triangles per pair of adjacent sections, e.g. 5 sections give 8 triangles and 24
			// indices.
			trail2.triangles = new int[(trail2.sections.Count - 1) * 2 * 3];
			int numTriangles = (trail2.numTriangles = trail2.triangles.Length / 6);
			for (int j = 0; j < numTriangles; j++)
			{
				trail2.triangles[j * 6] = j * 2;
				trail2.triangles[j * 6 + 1] = j * 2 + 1;
				trail2.triangles[j * 6 + 2] = j * 2 + 2;
				trail2.triangles[j * 6 + 3] = j * 2 + 2;
				trail2.triangles[j * 6 + 4] = j * 2 + 1;
				trail2.triangles[j * 6 + 5] = j * 2 + 3;
			}
		}
		int num10 = 0;
		int num11 = 0;
		int k = 0;
		for (int count4 = trails.Count; k < count4; k++)
		{
			Trail trail3 = trails[k];
			if (trail3.numTriangles > 0)
			{
				int num12 = trail3.triangles.Length;
				for (int l = 0; l < num12; l++)
				{
					trail3.triangles[l] += num10;
				}
				num11 += num12;
				num10 += trail3.numVertices;
			}
		}
		// The shared buffers only grow; entries beyond num10 keep old data but no index refers to
		// them.
		if (vertices.Length < num10)
		{
			vertices = new Vector3[num10];
			vertexColors = new Color[num10];
			uv = new Vector2[num10];
		}
		int[] array = new int[num11];
		num10 = 0;
		num11 = 0;
		int m = 0;
		for (int count5 = trails.Count; m < count5; m++)
		{
			Trail trail4 = trails[m];
			if (trail4.numTriangles > 0)
			{
				int num13 = trail4.triangles.Length;
				for (int n = 0; n < num13; n++)
				{
					array[n + num11] = trail4.triangles[n];
				}
				num11 += num13;
				num13 = trail4.numVertices;
				for (int num14 = 0; num14 < num13; num14++)
				{
					vertices[num14 + num10] = trail4.vertices[num14];
					vertexColors[num14 + num10] = trail4.colors[num14];
					uv[num14 + num10] = trail4.uv[num14];
				}
				num10 += num13;
			}
		}
		bufferedMesh.vertices = vertices;
		bufferedMesh.colors = vertexColors;
		bufferedMesh.uv = uv;
		bufferedMesh.triangles = array;
		currentMeshFilter.sharedMesh = bufferedMesh;
	}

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

	public bool IsAlive()
	{
		// A looping trail never dies; otherwise alive while the active trail is younger than time.
		return loop || (activeTrail != null && activeTrail.time <= time);
	}

	private void UpdateFrame()
	{
		// Frames are counted across rows first: with tileX 4, frame 6 is column 2, row 1.
		int num = currentFrame;
		int num2 = num % tileX;
		int num3 = (num - num2) / tileX;
		frame.x = (float)num2 / (float)tileX;
		frame.y = (float)num3 / (float)tileY;
	}
}
