using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Touches and the mouse as one input. Without any touch, the left mouse button acts as the touch with fingerId 0,
/// so the same code drives the game with a finger and in the editor.
/// </summary>
public static class InputHelper
{
	static int mouseFrame = -1;
	static Vector3 mousePositionLastFrame;
	static Vector3 mousePositionThisFrame;

	/// <summary>
	/// The touches of this frame, or the mouse as a touch while its left button goes down, is held or comes up.
	/// </summary>
	public static Touch[] Touches
	{
		get
		{
			if (Input.touchCount > 0)
			{
				return Input.touches;
			}

			Touch mouseTouch;
			return TryGetMouseTouch(out mouseTouch) ? new Touch[] { mouseTouch } : new Touch[0];
		}
	}

	public static int TouchCount
	{
		get
		{
			if (Input.touchCount > 0)
			{
				return Input.touchCount;
			}

			Touch mouseTouch;
			return TryGetMouseTouch(out mouseTouch) ? 1 : 0;
		}
	}

	/// <summary>
	/// The touch at that index of Touches.
	/// </summary>
	public static Touch GetTouch(int index)
	{
		return Touches[index];
	}

	/// <summary>
	/// The phase of the touch with that fingerId; Canceled when no such finger touches (it was lifted earlier).
	/// </summary>
	public static TouchPhase GetTouchPhase(int fingerId)
	{
		Touch touch;
		return TryGetTouch(fingerId, out touch) ? touch.phase : TouchPhase.Canceled;
	}

	/// <summary>
	/// The screen position of the touch with that fingerId; the mouse position when no such finger touches.
	/// </summary>
	public static Vector2 GetTouchLocation(int fingerId)
	{
		Touch touch;
		return TryGetTouch(fingerId, out touch) ? touch.position : (Vector2)Input.mousePosition;
	}

	/// <summary>
	/// True while a finger or the left mouse button is down (a touch ending this frame no longer counts).
	/// </summary>
	public static bool IsInputAvailable()
	{
		foreach (Touch touch in Touches)
		{
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// The screen position of the first touch, or of the mouse when there is none (z is 0).
	/// </summary>
	public static Vector3 GetInputScreenPosition()
	{
		if (Input.touchCount > 0)
		{
			return Input.GetTouch(0).position;
		}

		Vector3 position = Input.mousePosition;
		position.z = 0f;
		return position;
	}

	static bool TryGetTouch(int fingerId, out Touch result)
	{
		foreach (Touch touch in Touches)
		{
			if (touch.fingerId == fingerId)
			{
				result = touch;
				return true;
			}
		}

		result = default(Touch);
		return false;
	}

	static bool TryGetMouseTouch(out Touch touch)
	{
		UpdateMousePositions();
		touch = default(Touch);

		TouchPhase phase;
		if (Input.GetMouseButtonDown(0))
		{
			phase = TouchPhase.Began;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			phase = TouchPhase.Ended;
		}
		else if (Input.GetMouseButton(0))
		{
			phase = mousePositionThisFrame != mousePositionLastFrame ? TouchPhase.Moved : TouchPhase.Stationary;
		}
		else
		{
			return false;
		}

		Vector2 position = mousePositionThisFrame;
		touch.fingerId = 0;
		touch.position = position;
		touch.rawPosition = position;
		touch.deltaPosition = phase == TouchPhase.Began ? Vector2.zero : position - (Vector2)mousePositionLastFrame;
		touch.deltaTime = Time.unscaledDeltaTime;
		touch.tapCount = 1;
		touch.phase = phase;
		return true;
	}

	/// <summary>
	/// Keeps the mouse position of the previous frame, for the mouse touch's delta and Moved phase.
	/// </summary>
	static void UpdateMousePositions()
	{
		if (mouseFrame == Time.frameCount)
		{
			return;
		}

		mousePositionLastFrame = mouseFrame == Time.frameCount - 1 ? mousePositionThisFrame : Input.mousePosition;
		mousePositionThisFrame = Input.mousePosition;
		mouseFrame = Time.frameCount;
	}
}
