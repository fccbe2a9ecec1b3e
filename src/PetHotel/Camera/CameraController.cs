/*
 * Turns wheel, one-finger drag and two-finger pinch input into a camera that glides over the y = 0
 * floor plane at a normalized zoom between 0 and 1. When the UseInput flag is set, Update stores
 * this frame's input as deltaWorldDragInput and deltaPinchDistance. LateUpdate applies those
 * deltas to targetPosition and targetZoom, eases the transform toward them with SmoothDamp on
 * unscaled time, pushes the view back inside WorldBounds and clears the deltas. FocusPosition
 * turns input off until a coroutine sees the damping settle. Move hands the transform to a Go
 * tween under ExternallyControlled and restores the earlier flags when the tween ends.
 */
using System.Text;
using elbeRo;
using elbeRo.Extensions;
using PetHotel.GameLogic.World;
using PetHotel.Input;

using PetHotel.GameLogic.Player;

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.EventSystems;


namespace PetHotel.Camera
{
	[AddComponentMenu("PetHotel/Camera/Camera Controller")]
	public sealed class CameraController : WeakMonoBehaviourSingleton<CameraController>
	{
		public UnityEngine.Camera Camera { get { return cachedCamera ; } }
		public float InitialZoom { get { return initialZoom ; } }

		CameraStateFlag flag = defaultFlag ;
		public CameraStateFlag Flag
		{
			get { return flag ; }
			// Pairs the i-th name from Enum.GetNames with bit 1 << i; for example a flag value of
			// 5 logs the names at index 0 and 2, each followed by " | ".
			set
			{
				flag = value ;

				StringBuilder stringBuilder = new StringBuilder();

				var flagNames = Enum.GetNames(typeof(CameraStateFlag));
				for(int i = 0 ; i < flagNames.Length ; ++i)
				{
					if(((int)flag & (1 << i)) == (1 << i))
					{
						stringBuilder.Append(flagNames[i]);
						stringBuilder.Append(" | ");
					}
				}

				UnityEngine.Debug.Log(stringBuilder.ToString());
			}
		}

		public CameraState InitialState { get { return initialCameraState ; } }

		public MinMaxFloat MinMaxZoom { get { return minMaxZoom ; } }

		#region Private Members

		/// <summary>
		/// World-space floor movement under the finger for this frame only; HandleDragInput sets
		/// it, LateUpdate subtracts it from targetPosition and then resets it to zero.
		/// </summary>
		Vector3 deltaWorldDragInput = Vector3.zero ;

		/// <summary>
		/// Camera distance range behind the floor focus point; the normalized zoom is mapped onto
		/// it with Lerp, and Move maps a distance back with (d - min) / (max - min), so a distance
		/// of 23 gives (23 - 14) / 18 = 0.5.
		/// </summary>
		[SerializeField] MinMaxFloat minMaxZoom = new MinMaxFloat(14f, 32f) ;
		[SerializeField] float positionSmoothTime = 0.4f ;
		[SerializeField] float clampPositionTime = 0.2f ;
		[SerializeField] float zoomSmoothTime = 0.2f ;
		/// <summary>
		/// Turns a change in finger spread in pixels into zoom units: spreading by 100 px gives
		/// 0.125, which LateUpdate subtracts, so spreading moves the camera closer.
		/// </summary>
		[SerializeField] float pinchModifier = 0.00125f ;
		/// <summary>
		/// A scroll delta of 1 gives 0.05 zoom units, applied through the same path as a pinch.
		/// </summary>
		[SerializeField] float wheelModifier = 0.05f ;

		[SerializeField, Range(0f, 1f)] float initialZoom = 0.25f ;

		/// <summary>
		/// Viewport point where FocusPosition places the focused object unless the caller passes
		/// its own; (0.5, 0.5) is the screen centre.
		/// </summary>
		[SerializeField] Vector2 hotspot = new Vector2(0.5f, 0.5f) ;
		/// <summary>
		/// Input starts only when nothing is hovered or the top hovered object's layer is in this
		/// mask; -1 includes every layer.
		/// </summary>
		[SerializeField] LayerMask eventReceiverMask = -1 ;

		/// <summary>
		/// dampedPosition is the eased position actually shown, and targetPosition is the goal it
		/// eases toward.
		/// </summary>
		Vector3 dampedPosition ;
		Vector3 targetPosition ;
		Vector3 positionDampingVelocity ;

		/// <summary>
		/// Kept apart from positionDampingVelocity because ClampPosition runs its own SmoothDamp on
		/// the transform.
		/// </summary>
		Vector3 clampDampingVelocity ;

		float targetZoom ;

		float zoomDampingVelocity ;
		float dampedZoom ;

		Vector2 lastInputPosition ;

		enum DragState
		{
			Idle,
			Dragging
		}

		DragState dragState ;

		/// <summary>
		/// Finger IDs in the order their touches began; the pinch distance is measured between the
		/// first two.
		/// </summary>
		List<int> pinchTouches = new List<int>() ;

		enum PinchState
		{
			Idle,
			WaitForSecondFinger,
			Pinching
		}

		PinchState pinchState ;

		GoTween currentMoveTween = null ;
		/// <summary>
		/// Flags saved when a timed Move starts; they are put back when the tween completes or when
		/// a later Move or FocusPosition replaces the tween.
		/// </summary>
		CameraStateFlag flagBeforeMove ;
		Coroutine focusCoroutine = null ;

		UnityEngine.Camera cachedCamera ;

		float lastPinchDistance ;
		float deltaPinchDistance ;

		CameraState initialCameraState ;
		static CameraStateFlag defaultFlag = CameraStateFlag.UseInput | CameraStateFlag.Update | CameraStateFlag.Restrict ;

		#endregion

		/// <summary>
		/// Target and damped values start equal so the camera does not glide on the first frame;
		/// UpdatePosition runs once so the snapshot in initialCameraState already reflects the
		/// initial zoom.
		/// </summary>
		protected override void OnAwake()
		{
			base.OnAwake() ;

			cachedCamera = GetComponent<UnityEngine.Camera>() ;

			targetZoom = dampedZoom = initialZoom ;
			dampedPosition = targetPosition = cachedTransform.position ;

			UpdatePosition() ;

			initialCameraState = GetCameraState() ;
		}

		#region Input

		/// <summary>
		/// The wheel is read first and the pinch last, so a pinch that starts or runs in the same
		/// frame overwrites the wheel's deltaPinchDistance.
		/// </summary>
		void Update()
		{
			if ((Flag & CameraStateFlag.UseInput) == CameraStateFlag.UseInput)
			{
				HandleMouseWheelInput() ;
				HandleDragInput() ;
				HandlePinchInput() ;
			}
		}

		void LateUpdate()
		{
			if ((Flag & CameraStateFlag.UseInput) == CameraStateFlag.UseInput)
			{
				// Subtracting the drag delta makes the floor follow the finger: dragging right
				// moves the camera left.
				SetTargetOffset(targetPosition - deltaWorldDragInput, smooth: true) ;
				if (deltaPinchDistance != 0f)
				{
					float newZoom = Mathf.Clamp01(targetZoom - deltaPinchDistance) ;
					if (newZoom != targetZoom)
					{
						SetZoom(newZoom) ;
					}
				}
			}

			if ((Flag & CameraStateFlag.Update) == CameraStateFlag.Update)
			{
				// Runs before the clamp, so the bounds check sees the position produced this
				// frame.
				UpdatePosition() ;
			}

			if ((Flag & CameraStateFlag.Restrict) == CameraStateFlag.Restrict)
			{
				ClampPosition(WorldBounds.Instance.LocalBounds) ;
			}

			// Cleared every frame so that a frame without new input moves and zooms nothing.
			deltaWorldDragInput = Vector3.zero ;
			deltaPinchDistance = 0f ;
		}

		void HandleDragInput()
		{
			// A drag and a pinch never run at the same time, so a pinch ends any drag.
			if (pinchState == PinchState.Pinching)
			{ // when pinching, we treat it as if we are still not dragging
				dragState = DragState.Idle ;
				return ;
			}

			TouchPhase touchPhase = InputHelper.GetTouchPhase(0) ;
			if (touchPhase == TouchPhase.Began && dragState == DragState.Idle)
			{
				// 0 is the first touch on mobile, and -1 is the left mouse button in Unity's
				// pointer IDs.
				int pointerId = Application.isMobilePlatform ? 0 : -1 ;
				PointerEventData pointerData = CustomInputModule.Current.GetLastPointerEventDataPublic(pointerId) ;
				var lastSelectedGameObject = pointerData == null || pointerData.hovered.Count <= 0 ? null : pointerData.hovered[0] ;

				// The "!" uses Unity's object truthiness, so a missing hovered object counts as a
				// valid receiver.
				bool eventReceiverFound = !lastSelectedGameObject || eventReceiverMask.ContainsLayer(lastSelectedGameObject.layer) ;
				if (eventReceiverFound)
				{
					lastInputPosition = InputHelper.GetTouchLocation(0) ;
					dragState = DragState.Dragging ;
				}
			}
			else if (touchPhase == TouchPhase.Moved && dragState == DragState.Dragging)
			{
				Vector2 currentInputPosition = InputHelper.GetTouchLocation(0) ;
				// The delta is the world distance between the floor points under the new and
				// previous screen positions, so a drag moves the view by exactly the floor
				// distance the finger covered.
				deltaWorldDragInput = GetDeltaInputFromPlane(currentInputPosition, currentInputPosition - lastInputPosition) ;
				lastInputPosition = currentInputPosition ;
			}
			else if (touchPhase == TouchPhase.Ended || touchPhase == TouchPhase.Canceled)
			{
				if (dragState == DragState.Dragging)
				{
					dragState = DragState.Idle ;
				}
			}
		}

		void HandlePinchInput()
		{
			if (pinchState != PinchState.Pinching)
			{
				int pointerId = Application.isMobilePlatform ? 0 : -1 ;
				PointerEventData pointerData = CustomInputModule.Current.GetLastPointerEventDataPublic(pointerId) ;
				var lastSelectedGameObject = pointerData == null || pointerData.hovered.Count <= 0 ? null : pointerData.hovered[0] ;

				bool eventReceiverFound = !lastSelectedGameObject || eventReceiverMask.ContainsLayer(lastSelectedGameObject.layer) ;

				// Once a first finger is down, a second finger is accepted whatever it hovers.
				if (pinchState == PinchState.WaitForSecondFinger || eventReceiverFound)
				{
					int count = InputHelper.TouchCount ;
					for (int i = 0; i < count; ++i)
					{
						Touch touch = InputHelper.GetTouch(i) ;

						if (touch.phase == TouchPhase.Began)
						{
							pinchTouches.Add(touch.fingerId) ;
							pinchState = PinchState.WaitForSecondFinger ;
						}

						// Checked inside the loop so that the second finger switches to Pinching
						// at once and stops reading further touches.
						if (pinchTouches.Count == 2)
						{
							lastPinchDistance = GetTouchDistance(pinchTouches[0], pinchTouches[1]) ;
							pinchState = PinchState.Pinching ;

							deltaPinchDistance = 0f ; // we still don't want to zoom camera, since it's going to look sloppy

							break;
						}
					}
				}
			}
			else if (pinchState == PinchState.Pinching)
			{ // pinching code
				float currentPinchDistance = GetTouchDistance(pinchTouches[0], pinchTouches[1]) ;

				// For example, fingers moving from 200 px to 280 px apart give (280 - 200) *
				// 0.00125 = 0.1.
				deltaPinchDistance = (currentPinchDistance - lastPinchDistance) * pinchModifier ;

				lastPinchDistance = currentPinchDistance ;
			}

			{ // cleaning up the finished touches
				int count = pinchTouches.Count ;
				// Walks backwards so that RemoveAt does not shift entries that have not been
				// checked yet.
				while ((count = count - 1) >= 0)
				{
					TouchPhase touchPhase = InputHelper.GetTouchPhase(pinchTouches[count]) ;
					if (touchPhase == TouchPhase.Ended || touchPhase == TouchPhase.Canceled)
					{
						pinchTouches.RemoveAt(count) ;
						// Lifting either pinch finger drops back to waiting, and a new Began touch
						// can restart the pinch.
						pinchState = PinchState.WaitForSecondFinger ;

						deltaPinchDistance = 0f ; // we still don't want to zoom camera, since it's going to look sloppy
					}
				}

				if (pinchTouches.Count == 0)
				{
					pinchState = PinchState.Idle ;
				}
			}
		}

		float GetTouchDistance(int fingerIdA, int fingerIdB)
		{
			Vector2 touchLocationA = InputHelper.GetTouchLocation(fingerIdA) ;
			Vector2 touchLocationB = InputHelper.GetTouchLocation(fingerIdB) ;

			return Vector2.Distance(touchLocationA, touchLocationB) ;
		}

		Vector3 GetDeltaInputFromPlane(Vector2 touchLocation, Vector2 deltaTranslation)
		{
			Ray curRay = cachedCamera.ScreenPointToRay(touchLocation) ;
			Ray oldRay = cachedCamera.ScreenPointToRay(touchLocation - deltaTranslation) ;

			Plane floor = new Plane(Vector3.up, 0f) ;

			float distance = 0f ;
			floor.Raycast(curRay, out distance) ;
			Vector3 curPosition = curRay.GetPoint(distance) ;

			floor.Raycast(oldRay, out distance) ;
			Vector3 oldPosition = oldRay.GetPoint(distance) ;

			Vector3 deltaInput = curPosition - oldPosition ;

			return deltaInput ;
		}

		/// <summary>
		/// Writes deltaPinchDistance even when the scroll is zero; a positive scroll lowers the
		/// zoom and brings the camera closer.
		/// </summary>
		void HandleMouseWheelInput()
		{
			int pointerId = Application.isMobilePlatform ? 0 : -1 ;
			PointerEventData pointerData = CustomInputModule.Current.GetLastPointerEventDataPublic(pointerId) ;
			var lastSelectedGameObject = pointerData == null || pointerData.hovered.Count <= 0 ? null : pointerData.hovered[0] ;

			bool eventReceiverFound = !lastSelectedGameObject || eventReceiverMask.ContainsLayer(lastSelectedGameObject.layer) ;
			if (eventReceiverFound)
			{
				deltaPinchDistance = UnityEngine.Input.mouseScrollDelta.y * wheelModifier ;
			}
		}

		#endregion

		#region Movement

		void UpdatePosition()
		{
			// Moves the transform to the target first, so the centre ray below is cast from where
			// the camera is heading rather than from where it is shown.
			cachedTransform.position = targetPosition ;

			dampedZoom = Mathf.SmoothDamp(dampedZoom, targetZoom, ref zoomDampingVelocity, zoomSmoothTime, Mathf.Infinity, Time.unscaledDeltaTime) ;

			float realDistance = minMaxZoom.Lerp(dampedZoom) ;

			Ray camRay = cachedCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f)) ;
			Plane floor = new Plane(Vector3.up, 0f) ;

			float distance = 0f ;
			if(floor.Raycast(camRay, out distance))
			{
				Vector3 focusPoint = camRay.GetPoint(distance) ;
				// Recomputes the target as the point realDistance back along the view direction
				// from the floor point at screen centre; this is how zoom moves the camera.
				targetPosition = focusPoint - camRay.direction * realDistance ;
			}

			// If the centre ray misses the floor, targetPosition keeps its earlier value and only
			// the easing runs.
			dampedPosition = Vector3.SmoothDamp(dampedPosition, targetPosition, ref positionDampingVelocity, positionSmoothTime, Mathf.Infinity, Time.unscaledDeltaTime) ;

			cachedTransform.position = dampedPosition ;
		}

		float GetDistanceToPlane(Plane plane)
		{
			Ray camRay = cachedCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f)) ;

			float distance = 0f ;
			if(plane.Raycast(camRay, out distance))
			{
				return distance ;
			}

			// -1 signals that the centre ray does not hit the plane.
			return -1 ;
		}

		/// <summary>
		/// The correction is eased, and each axis that needed it is copied into dampedPosition and
		/// targetPosition so the next UpdatePosition does not pull the view back out.
		/// </summary>
		void ClampPosition(Rect worldBounds)
		{
			Vector3 offset = Vector3.zero ;

			if(CheckBounds(cachedCamera, worldBounds, out offset))
			{
				Vector3 finalPosition = cachedTransform.position + offset ;
				cachedTransform.position = Vector3.SmoothDamp(cachedTransform.position, finalPosition, ref clampDampingVelocity, clampPositionTime, Mathf.Infinity, Time.unscaledDeltaTime) ;

				if(offset.x != 0f)
				{
					dampedPosition.x = targetPosition.x = cachedTransform.position.x ;
				}

				if(offset.z != 0)
				{
					dampedPosition.z = targetPosition.z = cachedTransform.position.z ;
				}
			}
		}

		/// <summary>
		/// Shared scratch buffer reused by every CheckBounds call.
		/// </summary>
		static Vector3[] vertices = { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, } ;
		static bool CheckBounds(UnityEngine.Camera targetCamera, Rect worldBounds, out Vector3 offset)
		{
			offset = Vector3.zero ;

			// These rotated bound corners are only drawn for debugging; the test below reads
			// worldBounds directly.
			Vector3[] realPoints = worldBounds.GetWorldPoints(Vector3.zero, Quaternion.FromToRotation(Vector3.back, Vector3.up), Vector3.one) ;

			for(int i = 0 ; i < 4 ; ++i)
			{
				Debug.DrawLine(realPoints[i], realPoints[(i + 1) % 4], Color.red) ;
			}

			Plane floor = new Plane(Vector3.up, 0f) ;

			// The bottom corners are sampled half a viewport beyond the screen sides and bottom,
			// so the tested footprint is wider than what is visible at the bottom.
			Ray topRightRay = targetCamera.ViewportPointToRay(new Vector3(1f, 1f, 1f)) ;
			Ray bottomLeftRay = targetCamera.ViewportPointToRay(new Vector3(-0.5f, -0.5f, 1f)) ;
			Ray bottomRightRay = targetCamera.ViewportPointToRay(new Vector3(1.5f, -0.5f, 1f)) ;
			Ray topLeftRay = targetCamera.ViewportPointToRay(new Vector3(0f, 1f, 1f)) ;

			float distance = 0f ;
			floor.Raycast(topRightRay, out distance) ;
			Vector3 topRightPoint = topRightRay.GetPoint(distance) ;

			floor.Raycast(bottomLeftRay, out distance) ;
			Vector3 bottomLeftPoint = bottomLeftRay.GetPoint(distance) ;

			floor.Raycast(bottomRightRay, out distance) ;
			Vector3 bottomRightPoint = bottomRightRay.GetPoint(distance) ;

			floor.Raycast(topLeftRay, out distance) ;
			Vector3 topLeftPoint = topLeftRay.GetPoint(distance) ;

			Debug.DrawLine(targetCamera.transform.position, topRightPoint, Color.blue) ;
			Debug.DrawLine(targetCamera.transform.position, bottomLeftPoint, Color.blue) ;
			Debug.DrawLine(targetCamera.transform.position, bottomRightPoint, Color.blue) ;
			Debug.DrawLine(targetCamera.transform.position, topLeftPoint, Color.blue) ;

			Debug.DrawLine(new Vector3(topLeftPoint.x, topLeftPoint.y, topLeftPoint.z), new Vector3(topRightPoint.x, topRightPoint.y, topRightPoint.z), Color.blue) ;
			Debug.DrawLine(new Vector3(topRightPoint.x, topRightPoint.y, topRightPoint.z), new Vector3(bottomRightPoint.x, bottomRightPoint.y, bottomRightPoint.z), Color.blue) ;
			Debug.DrawLine(new Vector3(bottomRightPoint.x, bottomRightPoint.y, bottomRightPoint.z), new Vector3(bottomLeftPoint.x, bottomLeftPoint.y, bottomLeftPoint.z), Color.blue) ;
			Debug.DrawLine(new Vector3(bottomLeftPoint.x, bottomLeftPoint.y, bottomLeftPoint.z), new Vector3(topLeftPoint.x, topLeftPoint.y, topLeftPoint.z), Color.blue) ;

			vertices[0] = bottomLeftPoint ;
			vertices[1] = topLeftPoint ;
			vertices[2] = topRightPoint ;
			vertices[3] = bottomRightPoint ;

			float xMin = float.MaxValue ;
			float xMax = float.MinValue ;
			float zMin = float.MaxValue ;
			float zMax = float.MinValue ;

			// Axis-aligned XZ box around the four floor points.
			for(int i = 0 ; i < 4 ; ++i)
			{
				xMin = Mathf.Min(xMin, vertices[i].x) ;
				xMax = Mathf.Max(xMax, vertices[i].x) ;

				zMin = Mathf.Min(zMin, vertices[i].z) ;
				zMax = Mathf.Max(zMax, vertices[i].z) ;
			}

			float worldXMin = worldBounds.xMin ;
			float worldXMax = worldBounds.xMax ;
			// The rect's y axis stands for world Z.
			float worldZMin = worldBounds.yMin ;
			float worldZMax = worldBounds.yMax ;

			// Example: view xMin -12 with bounds xMin -10 gives offset.x = +2. If the view also
			// spans xMax 12 against 10, the -2 cancels it, so a view wider than the bounds gets no
			// correction on that axis.
			if (worldXMin > xMin)
			{
				offset.x += worldXMin - xMin ;
			}

			if (worldXMax < xMax)
			{
				offset.x += worldXMax - xMax ;
			}

			if (worldZMin > zMin)
			{ // Z
				offset.z += worldZMin - zMin ;
			}

			if (worldZMax < zMax)
			{
				offset.z += worldZMax - zMax ;
			}

			return offset.sqrMagnitude > 0f ;
		}

		#endregion

		#region Other API

		/// <summary>
		/// The argument is stored as the absolute target position; smooth = false also snaps
		/// dampedPosition so no glide follows.
		/// </summary>
		public void SetTargetOffset(Vector3 offset, bool smooth = true)
		{
			targetPosition = offset ;
			if (!smooth)
			{
				dampedPosition = targetPosition ;
			}
		}

		public void SetZoom(float zoom, bool smooth = true)
		{
			targetZoom = Mathf.Clamp01(zoom) ;
			if (!smooth)
			{
				dampedZoom = targetZoom ;
			}
		}

		/// <summary>
		/// Focuses on where the transform is at this moment; later movement of the object is not
		/// followed.
		/// </summary>
		public void FocusObject(Transform transform, bool smooth = true, float? zoom = null, Vector2? hotspot = null, Action completed = null)
		{
			FocusPosition(transform.position, smooth, zoom, hotspot, completed) ;
		}

		/// <summary>
		/// Finds the target by placing the transform where the requested zoom would put it, working
		/// out which world point lies under the hotspot at the object's depth, shifting by the
		/// difference so the object lands under the hotspot, and then restoring the transform.
		/// </summary>
		public void FocusPosition(Vector3 worldPosition, bool smooth = true, float? zoom = null, Vector2? hotspot = null, Action completed = null)
		{
			if (focusCoroutine != null)
			{
				focusCoroutine.KillCoroutine() ;
				focusCoroutine = null ;
			}

			// Ends any drag so that an ongoing touch cannot add movement once input comes back on.
			dragState = DragState.Idle ;

			Vector3 originalFocusedPosition = worldPosition - cachedTransform.forward * minMaxZoom.Lerp(zoom == null ? dampedZoom : zoom.Value) ;

			Vector3 originalPosition = cachedTransform.position ;
			cachedTransform.position = originalFocusedPosition ;
			// Only the z of this viewport point is used, as the depth at which the hotspot is
			// converted back to world space.
			Vector3 focusedViewPoint = cachedCamera.WorldToViewportPoint(worldPosition) ;

			Vector2 usedHotspot = hotspot == null ? this.hotspot : hotspot.Value ;

			Vector3 positionOffset = worldPosition - cachedCamera.ViewportToWorldPoint(new Vector3(usedHotspot.x, usedHotspot.y, focusedViewPoint.z)) ;

			Vector3 offset = cachedTransform.position + positionOffset ;
			cachedTransform.position = originalPosition ;

			SetTargetOffset(offset, smooth) ;

			if (zoom != null)
			{
				SetZoom(zoom.Value, smooth) ;
			}

			// A running Move tween is cancelled and its saved flags restored before lastFlag is
			// captured, so the focus later restores those flags rather than ExternallyControlled.
			if (currentMoveTween != null)
			{
				currentMoveTween.destroy() ;
				currentMoveTween = null ;
				Flag = flagBeforeMove ;
			}

			CameraStateFlag lastFlag = Flag ;

			if (smooth)
			{
				// Input stays off during the glide so that drags and zooms cannot move the target
				// away from the focus point.
				Flag &= ~(CameraStateFlag.UseInput) ;

				focusCoroutine = Coroutine.Create(WaitForMovementFinished(), false, null) ;
				focusCoroutine.OnJobComplete += (bool wasKilled) =>
				{
					Flag = lastFlag ;

					if (completed != null)
					{
						completed() ;
					}
				} ;

				focusCoroutine.Start() ;
			}
			else if (completed != null)
			{
				completed() ;
			}
		}

		IEnumerator WaitForMovementFinished()
		{
			// Thresholds: a squared distance of 0.01 means within 0.1 units, and within 0.001 of
			// the target zoom.
			while ((dampedPosition - targetPosition).sqrMagnitude > 0.01f ||
				Mathf.Abs(dampedZoom - targetZoom) > 0.001f)
			{
				yield return null ;
			}
		}

		public void Move(Vector3 worldPosition, Quaternion worldRotation, float time = 0f, GoEaseType easeType = GoEaseType.Linear, GoUpdateType updateType = GoUpdateType.TimeScaleIndependentUpdate, Action onFinished = null)
		{
			if (currentMoveTween != null)
			{
				currentMoveTween.destroy() ;
				currentMoveTween = null ;
				Flag = flagBeforeMove ;
			}

			// Also stops tweens on the camera transform that were not started by this method.
			Go.killAllTweensWithTarget(cachedCamera.transform) ;

			if (time > 0f)
			{
				flagBeforeMove = Flag ;
				// Replacing every flag with ExternallyControlled also clears UseInput, Update and
				// Restrict, so LateUpdate leaves the transform to the tween.
				Flag = CameraStateFlag.ExternallyControlled ;

				currentMoveTween = Go.to(cachedCamera.transform, time, new GoTweenConfig().position(worldPosition, false).rotation(worldRotation, false).setEaseType(easeType).setUpdateType(updateType).onComplete((t) =>
				{
					Flag = flagBeforeMove ;

					currentMoveTween = null ;

					// Resynchronizes the target and the eased position with where the tween ended,
					// and derives the zoom from the distance to the floor along the centre ray.
					targetPosition = dampedPosition = worldPosition ;

					float distance = GetDistanceToPlane(new Plane(Vector3.up, 0f)) ;

					distance = minMaxZoom.Clamp(distance) ;
					dampedZoom = targetZoom = (distance - minMaxZoom.min) / (minMaxZoom.max - minMaxZoom.min) ;

					if (onFinished != null)
					{
						onFinished() ;
					}
				})) ;
			}
			else
			{
				targetPosition = dampedPosition = worldPosition ;
				// Drops any zoom glide still in progress so the instant placement is not moved
				// again by zoom easing.
				dampedZoom = targetZoom ;

				cachedCamera.transform.position = worldPosition ;
				cachedCamera.transform.rotation = worldRotation ;

				if (onFinished != null)
				{
					onFinished() ;
				}
			}
		}

		/// <summary>
		/// Copies pose and field of view; the zoom keeps its current target value.
		/// </summary>
		public void CopyFrom(UnityEngine.Camera camera)
		{
			dampedZoom = targetZoom ;
			cachedTransform.position = targetPosition = dampedPosition = camera.transform.position ;
			cachedTransform.rotation = camera.transform.rotation ;
			cachedCamera.fieldOfView = camera.fieldOfView ;
		}

		/// <summary>
		/// Records targetZoom rather than the eased dampedZoom.
		/// </summary>
		public CameraState GetCameraState()
		{
			return new CameraState(cachedTransform.position, cachedTransform.rotation, cachedCamera.fieldOfView, targetZoom) ;
		}

		/// <summary>
		/// Sets target, eased and shown values together, so the state applies without any glide.
		/// </summary>
		public void SetCameraState(CameraState cameraState)
		{
			dampedZoom = targetZoom ;
			cachedTransform.position = targetPosition = dampedPosition = cameraState.position ;
			cachedTransform.rotation = cameraState.rotation ;
			cachedCamera.fieldOfView = cameraState.fieldOfView ;
			targetZoom = dampedZoom = cameraState.zoom ;
		}

		/// <summary>
		/// Restores the state captured in OnAwake.
		/// </summary>
		public static void Initialize(IPlayer player)
		{
			Instance.SetCameraState(Instance.InitialState) ;
		}

		#endregion
	}

	/// <summary>
	/// Plain snapshot written by GetCameraState and applied by SetCameraState; zoom is the
	/// normalized 0 to 1 value.
	/// </summary>
	public struct CameraState
	{
		public Vector3			position	;
		public Quaternion		rotation	;
		public float			fieldOfView ;
		public float			zoom ;

		public CameraState(Vector3 position, Quaternion rotation, float fieldOfView, float zoom)
		{
			this.position		= position		;
			this.rotation		= rotation		;
			this.fieldOfView	= fieldOfView	;
			this.zoom			= zoom;
		}
	}

}
