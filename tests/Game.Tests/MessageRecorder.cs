using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A component that notes the messages the engine and the game send it.
/// </summary>
public class MessageRecorder : MonoBehaviour
{
	public readonly List<string> Received = new List<string>();

	void Awake() { Received.Add("Awake"); }
	void Start() { Received.Add("Start"); }
	void OnEnable() { Received.Add("OnEnable"); }
	void OnDisable() { Received.Add("OnDisable"); }
	void OnReturnedToPool() { Received.Add("OnReturnedToPool"); }
}
