// Stands in for the TouchKit plugin (not in the tree): TouchKit, which feeds the engine's touches (Input) to the
// gesture recognizers added to it, once a frame.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Recognizers are stepped by a hidden object made on first use (kept across scene loads); while it is disabled
/// none recognizes anything. A recognizer added twice is stepped twice.
/// </summary>
public class TouchKit : MonoBehaviour
{
	static TouchKit _instance;
	readonly List<TKAbstractGestureRecognizer> _gestureRecognizers = new List<TKAbstractGestureRecognizer>();

	public static TouchKit instance
	{
		get
		{
			if (!_instance)
			{
				var host = new GameObject("TouchKit");
				host.hideFlags = HideFlags.HideAndDontSave;
				DontDestroyOnLoad(host);
				_instance = host.AddComponent<TouchKit>();
			}
			return _instance;
		}
	}

	public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer)
	{
		instance._gestureRecognizers.Add(recognizer);
	}

	public static void removeGestureRecognizer(TKAbstractGestureRecognizer recognizer)
	{
		if (_instance)
			_instance._gestureRecognizers.Remove(recognizer);
	}

	void Update()
	{
		var touches = Input.touches;
		if (touches.Length == 0)
			return;
		foreach (var recognizer in _gestureRecognizers.ToArray())
			if (recognizer.enabled)
				recognizer.recognizeTouches(touches);
	}

	void OnDestroy()
	{
		if (ReferenceEquals(_instance, this))
			_instance = null;
	}
}
