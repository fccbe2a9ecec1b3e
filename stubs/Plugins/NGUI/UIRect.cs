// Stands in for NGUI (not in the tree): UIRect, the base of widgets and panels: the started flag, the cached
// transform, the alpha every rect has, and the messages that its subclasses extend (OnStart, OnUpdate).
using UnityEngine;

public abstract partial class UIRect : MonoBehaviour
{
	/// <summary>
	/// Set once Start ran. The game's pool sets it by reflection (true on reuse, false on return), so keep the
	/// name and the type.
	/// </summary>
	protected bool mStarted = false;

	Transform mTransform;

	public Transform cachedTransform
	{
		get
		{
			if (!mTransform)
				mTransform = transform;
			return mTransform;
		}
	}

	/// <summary>The rect's own alpha, 0 to 1.</summary>
	public abstract float alpha { get; set; }

	protected virtual void Awake()
	{
	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}

	/// <summary>Runs once after Start (again when a pool broadcasts Start on reuse).</summary>
	protected virtual void OnStart()
	{
	}

	/// <summary>Runs every frame once started.</summary>
	protected virtual void OnUpdate()
	{
	}

	void Start()
	{
		mStarted = true;
		OnStart();
	}

	void Update()
	{
		if (mStarted)
			OnUpdate();
	}
}
