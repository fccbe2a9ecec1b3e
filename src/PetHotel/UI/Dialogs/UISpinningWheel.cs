/*
 * A prize wheel moved by dragging and by 2D physics. Initialize resets the rotation and places one
 * pooled item per prize evenly around a circle. While the state is None, dragging turns the wheel
 * directly and measures its angular velocity. A release faster than 360 degrees per second passes
 * that velocity to the Rigidbody2D in FixedUpdate. When physics has slowed the wheel to 1 degree
 * per second or less, it stops, the prize index is taken from the final angle, and OnFinishedSpin
 * is raised with that item's position and settings. Only Initialize returns the state to None, so
 * one spin is possible per Initialize.
 */
using elbeRo;
using PetHotel.Extensions;
using PetHotel.GameLogic.Items;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using elbeRo.Extensions;
using elbeRo.Attributes;

namespace PetHotel.UI.Dialogs {

	[AddComponentMenu("PetHotel/UI/Dialogs/UI: Spinning Wheel")]
	public sealed class UISpinningWheel : CachedMonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

		#region States

		/// <summary>
		/// The states go None, then StartSpin on a fast release, then IsSpinning in the next
		/// physics step, then FinishedSpinning when the wheel stops.
		/// </summary>
		private enum State {
			None,
			StartSpin,
			IsSpinning,
			FinishedSpinning
		}

		#endregion

		#region Serialized Fields

		[SerializeField, VerifyNotNull]
		private GameObject itemPrefab;

		[SerializeField, VerifyNotNull, Header("Ticker")]
		private AudioObject tickerSound;

		[SerializeField, VerifyNotNull]

		private GameObject ticker;
		[SerializeField]
		[AnimatorParameter(AnimatorControllerParameterType.Trigger, Target = "ticker")]
		private string tickerTrigger;

		[SerializeField]
		private float tickDegrees = 15;

		#endregion

		#region Properties

		public bool IsSpinning { get {
				return state == State.IsSpinning;
			} }

		#endregion

		/// <summary>
		/// Raised once per spin with the winning item's world position and its settings.
		/// </summary>
		public event Action<Vector3, ItemSettings> OnFinishedSpin;

		private Rigidbody2D cachedRigidbody;
		private readonly List<UISpinningWheelItem> items = new List<UISpinningWheelItem>();
		private float baseAngle;
		private float velocity;
		private float lastAngle;
		private State state = State.None;
		private int tick;

		private GoTweenConfig tickerTweenConfigLeft = new GoTweenConfig().shake(new Vector3(0, 0, -15), GoShakeType.Eulers, 1, false).setEaseType(GoEaseType.Punch);
		private GoTweenConfig tickerTweenConfigRight = new GoTweenConfig().shake(new Vector3(0, 0, -15), GoShakeType.Eulers, 1, false).setEaseType(GoEaseType.Punch);

		protected override void Awake() {
			base.Awake();
			cachedRigidbody = GetComponent<Rigidbody2D>();
			if (cachedRigidbody) {
				// The body stays kinematic while idle or dragged, so physics does not fight the
				// drag.
				cachedRigidbody.isKinematic = true;
			}
			itemPrefab.SetActive(false);
		}

		private void FixedUpdate() {
			if (cachedRigidbody) {
				// OnEndDrag only sets StartSpin; the body is made dynamic and given its velocity
				// here, inside the physics step.
				if (state == State.StartSpin) {
					cachedRigidbody.isKinematic = false;
					cachedRigidbody.angularVelocity = velocity;
					state = State.IsSpinning;

				}
				if (state == State.IsSpinning) {
					// Any speed of 1 degree per second or below counts as stopped; the body is
					// frozen so it stays on the prize.
					if (Mathf.Abs(cachedRigidbody.angularVelocity) <= 1) {
						cachedRigidbody.isKinematic = true;
						cachedRigidbody.angularVelocity = 0;
						state = State.FinishedSpinning;
						Debug.Log("Final rotation: " + Mathf.FloorToInt(cachedTransform.eulerAngles.z));
						// The angle is turned into a slot index. For 8 items and z=100: 100*8/360
						// = 2.22, which rounds to 2. For z=350: 7.78 rounds to 8, and Mod(8)
						// brings it back to slot 0.
						var index = (Mathf.RoundToInt(Mathf.FloorToInt(cachedTransform.eulerAngles.z) * items.Count / 360.0f)).Mod(items.Count);
						Debug.Log("Index: " + index);
                        var item = items[index];
                        var pos = item.cachedTransform.position;
						if (OnFinishedSpin != null) {
							OnFinishedSpin(pos, item.Item);
						}
					}
				}
				// Runs every physics step. With tickDegrees 15, going from 44 to 46 degrees
				// changes tick from 2 to 3 and plays one tick.
				if (Mathf.FloorToInt(cachedRigidbody.rotation / tickDegrees) != tick) {
					tick = Mathf.FloorToInt(cachedRigidbody.rotation / tickDegrees);
					AudioManager.Play(tickerSound);
				}
			}
		}

		public void Initialize(List<ItemSettings> items, float radius, Color32[] colors) {
			this.items.Clear();
			state = State.None;
			if (cachedRigidbody) {
				// The body and the transform are both reset, so the next spin and the tick count
				// start from 0 degrees.
				cachedRigidbody.MoveRotation(0);
				cachedRigidbody.isKinematic = true;
				cachedRigidbody.angularVelocity = 0;
			}
			cachedTransform.rotation = Quaternion.identity;
			// Tick is taken from the reset angle, so the first physics step does not play a stray
			// tick.
			tick = Mathf.FloorToInt(cachedTransform.rotation.eulerAngles.z / tickDegrees);
			cachedGameObject.ClearChildren<UISpinningWheelItem>(false);

			// The radius is turned from local units into a world length, so on a scaled wheel
			// items sit at the intended visual distance.
			radius = cachedTransform.TransformVector(Vector3.up * radius).magnitude;
			for (var i = 0; i < items.Count; i++) {
				// Slots are spaced evenly, measured clockwise from up. With 8 items the step is 45
				// degrees, and i=2 (90 degrees) gives (radius, 0), to the right of centre.
				var angle = (360.0f / items.Count) * i;
				var pos = new Vector3(radius * Mathf.Sin(angle * Mathf.Deg2Rad), radius * Mathf.Cos(angle * Mathf.Deg2Rad));

				pos = cachedTransform.rotation * pos;

				var rotation = cachedTransform.position + pos;

				var direction = rotation - cachedTransform.position;
				var rot = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
				// Atan2 measures from the x axis; subtracting 90 turns each item so its up axis
				// points away from the centre.
				rot -= 90;
				var spinner = GameObjectPool.Instantiate(itemPrefab, cachedTransform, rotation, Quaternion.Euler(0, 0, rot));
				spinner.SetActive(true);
				var spinnerItem = spinner.GetComponent<UISpinningWheelItem>();
				// colors needs at least as many entries as items, since it is read by the same
				// index.
				spinnerItem.UpdateData(items[i], colors[i]);
				this.items.Add(spinnerItem);
			}
		}

		public void OnBeginDrag(PointerEventData eventData) {
			if (state == State.None) {
				// baseAngle is the pointer angle minus the wheel's current angle, so the wheel
				// does not jump when a drag begins.
				var localPos = cachedRectTransform.ScreenPointToWorldPoint(eventData.position) - cachedRectTransform.position;
				baseAngle = Mathf.Atan2(localPos.y, localPos.x) * Mathf.Rad2Deg;
				baseAngle -= Mathf.Atan2(transform.right.y, transform.right.x) * Mathf.Rad2Deg;

				lastAngle = baseAngle;
				velocity = 0;
				if (cachedRigidbody) {
					cachedRigidbody.isKinematic = true;
				}
			}
		}

		public void OnDrag(PointerEventData eventData) {
			if (state == State.None) {
				var localPos = cachedRectTransform.ScreenPointToWorldPoint(eventData.position) - cachedRectTransform.position;
				var newAngle = Mathf.Atan2(localPos.y, localPos.x) * Mathf.Rad2Deg - baseAngle;
				transform.rotation = Quaternion.AngleAxis(newAngle, Vector3.forward);
				// Velocity is in degrees per second: 6 degrees in a 1/60 s frame is 360.
				velocity = (newAngle - lastAngle) / (Time.deltaTime);

				lastAngle = newAngle;
			}
		}

		public void OnEndDrag(PointerEventData eventData) {
			if (state == State.None) {
				Debug.Log(velocity);
				// Slower releases leave the wheel where it was dropped, and the state stays None,
				// so it can be dragged again.
				if (Mathf.Abs(velocity) > 360) {
					state = State.StartSpin;
				}
			}
		}
	}
}
