/*
 * Counts rendered frames and fixed physics steps over windows of at least one second of real time
 * and shows both rates in the attached label as "render/physics". It starts visible only in debug
 * builds, is later shown or hidden by the ShowFPS preference, and sets the application's target
 * frame rate on wake.
 */
using UnityEngine;
using elbeRo.UI.Transition;

[AddComponentMenu("ELBERO/General/PerformanceDisplay")]
[RequireComponent(typeof(UILabel))]
public class PerformanceDisplay : MonoBehaviourSingleton<PerformanceDisplay>, IUIBase, IReset, ITransitionContainer
{
	private int fpsPhysics = 0;

	private int frameCountPhysics = 0;

	private int fps = 0;

	private int frameCount = 0;

	private float startTimePhysics = 0.0f;

	private float startTime = 0.0f;

	public int targetFps = 60;

	private UILabel label;

	public AbstractTransition[] Transitions
	{
		// A new empty array on each access, so there are no transitions to run.
		get { return new AbstractTransition[0]; }
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		Singleton<EventSystem>.Instance.AddListener<PlayerPrefsEvent>(HandlePlayerPrefChangedEvent);

		NGUITools.SetActive(gameObject, Debug.isDebugBuild);
		Application.targetFrameRate = targetFps;
		label = GetComponent<UILabel>();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		Singleton<EventSystem>.Instance.RemoveListener<PlayerPrefsEvent>(HandlePlayerPrefChangedEvent);
	}

	private void HandlePlayerPrefChangedEvent(PlayerPrefsEvent ev)
	{
		if (ev.Key == "ShowFPS")
		{
			// Any stored value above zero shows the display; the default 0 hides it.
			NGUITools.SetActive(gameObject, PlayerPrefsManager.GetInt("ShowFPS", 0, null) > 0);
		}
	}

	private void FixedUpdate()
	{
		frameCountPhysics++;
		// Real time is used, so the measured rate is not scaled by Time.timeScale.
		if (Time.realtimeSinceStartup - startTimePhysics >= 1f)
		{
			// The rate is truncated: for example, 62 steps over 1.03 s gives 60.19, shown as 60.
			fpsPhysics = (int)((float)frameCountPhysics / (Time.realtimeSinceStartup - startTimePhysics));
			frameCountPhysics = 0;
			startTimePhysics = Time.realtimeSinceStartup;
		}
	}

	private void Update()
	{
		frameCount++;
		if (Time.realtimeSinceStartup - startTime >= 1f)
		{
			fps = (int)((float)frameCount / (Time.realtimeSinceStartup - startTime));
			frameCount = 0;
			startTime = Time.realtimeSinceStartup;
		}
	}

	private void LateUpdate()
	{
		if (label != null)
		{
			// Runs after every Update, so a frame's label holds rates from the latest completed
			// windows, e.g. "60/50".
			label.text = fps + "/" + fpsPhysics;
		}
	}

	public void DoReset()
	{
		fpsPhysics = 0;
		frameCountPhysics = 0;
		fps = 0;
		frameCount = 0;
		startTimePhysics = 0.0f;
		startTime = 0.0f;
	}
}
