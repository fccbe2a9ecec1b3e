/*
 * Scene component for one pen, holding its bowls, dirt animator, camera point, settings and
 * spawnpoints. It reaches its saved EnclosureRecord through an EnclosureController assigned from
 * outside. Awake finds the parent building, the animator and all child interactable objects,
 * including inactive ones, and enables the collider. UpdateUnlocked and UpdateDirt push record
 * state to the bowls, interactables and dirt animation, either instantly or through animation. A
 * click starts an interaction through the controller unless a menu transition is pending or the
 * pointer moved too far during a drag.
 */
using System;
using elbeRo;
using elbeRo.Attributes;
using elbeRo.UI.Menu;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PetHotel.GameLogic.World.Buildings
{
	[AddComponentMenu("PetHotel/GameLogic/World/Buildings/World: Enclosure")]
	public sealed class Enclosure : CachedMonoBehaviour, IPointerClickHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
	{
		#region Members
		[SerializeField]
		[VerifyNotNull]
		[Header("Bowls")]
		private Bowl					foodBowl;

		[SerializeField]
		[VerifyNotNull]
		private Bowl					waterBowl;

		[SerializeField]
		[Header("Dirt Statemachine")]
		private GameObject				dirt;

		[SerializeField]
		[AnimatorState(Target = "dirt")]
		private string					dirtState;
		[SerializeField]
		[AnimatorState(Target = "dirt")]
		private string					cleanState;
		
		[SerializeField]
		[AnimatorParameter(AnimatorControllerParameterType.Trigger)]
		private string					dirtTrigger;
		[SerializeField]
		[AnimatorParameter(AnimatorControllerParameterType.Trigger)]
		private string					cleanTrigger;

		[SerializeField]
		[VerifyNotNull]
		[HideInInspector]
		private Camerapoint				enclosureCamera;
		[SerializeField]
		[VerifyNotNull]
		[HideInInspector]
		private EnclosureSettings		settings;
		[SerializeField]
		[VerifyContiguous]
		[VerifyNotEmpty]
		[HideInInspector]
		private Spawnpoint[]			spawnpoints;
		
		/// <summary>
		/// Filled lazily in IsInteractable, so that property also works before Awake has run.
		/// </summary>
		private Collider				cachedCollider;
		private AbstractBuilding		building;
		private Animator				cachedAnimator;
		private InteractableObject[]	cachedInteractableObjects;
		
		private	bool					isDragging = false;
		private	Vector2					dragStart = Vector2.zero;
		#endregion



		#region Properties
		public Spawnpoint[]				Spawnpoints
		{
			get
			{
				return spawnpoints;
			}
		}
		
		public AbstractBuilding			Building
		{
			get
			{
				return building;
			}
		}

		public EnclosureController		Controller
		{
			get;

			set;
		}

		public EnclosureRecord			Record
		{
			get
			{
				return Controller != null ? Controller.Record : null;
			}
		}
		
		public Camerapoint				Camera
		{
			get
			{
				return enclosureCamera;
			}
		}
		
		public EnclosureSettings		Settings
		{
			get
			{
				return settings;
			}
		}
		
		public Bowl						FoodBowl
		{
			get
			{
				return foodBowl;
			}
		}
		
		public Bowl						WaterBowl
		{
			get
			{
				return waterBowl;
			}
		}
		
		public GameObject				Dirt
		{
			get
			{
				return dirt;
			}
		}
		
		public InteractableObject[]		InteractableObjects
		{
			get
			{
				return cachedInteractableObjects;
			}
		}

		public bool						IsInteractable
		{
			get
			{
				if (!cachedCollider)
				{
					cachedCollider = GetComponent<Collider>();
				}
				
				return cachedCollider && cachedCollider.enabled;
			}

			set
			{
				if (!cachedCollider)
				{
					cachedCollider = GetComponent<Collider>();
				}
				
				if (cachedCollider)
				{
					cachedCollider.enabled = value;
				}
			}
		}

		/// <summary>
		/// Searches this object and its active children on every read, returning a new array each
		/// time.
		/// </summary>
		public IEnclosureDragTarget[]	DragTargets
		{
			get
			{
				return cachedTransform.GetComponentsInChildren<IEnclosureDragTarget>();
			}
		}
		#endregion



		#region Unity
		protected override void			Awake()
		{
			base.Awake();
			
			building = GetComponentInParent<AbstractBuilding>();
			
			cachedAnimator = GetComponent<Animator>();

			cachedInteractableObjects = GetComponentsInChildren<InteractableObject>(true);

			// Enables the collider so that pointer events hitting it reach the handlers below.
			IsInteractable = true;
		}

		private void					OnDestroy()
		{
			// Building comes from the parent lookup in Awake; when the building has a controller,
			// this pen's controller is removed from it on destruction.
			if (Building.Controller)
			{
				Building.Controller.RemoveEnclosure(Controller);
			}
		}
		#endregion

		#region Functions
		/// <summary>
		/// Needs Controller to be set, since Record comes from it. Both bowls take the same
		/// unlocked flag from the record, and interactables without a controller are skipped.
		/// </summary>
		public void						UpdateUnlocked(bool immediately)
		{
			FoodBowl.UpdateState(Record.FoodBowlState, Record.IsUnlocked, immediately);
			WaterBowl.UpdateState(Record.WaterBowlState, Record.IsUnlocked, immediately);

			for (int i = 0; i < InteractableObjects.Length; i++)
			{
				if (InteractableObjects[i].Controller != null)
				{
					InteractableObjects[i].Controller.UpdateUnlocked(immediately);
				}
			}
		}

		public void						UpdateDirt(bool isDirty, bool immediately)
		{
			// The dirt object and its Animator are optional; without them the call does nothing.
			var dirtController = dirt ? dirt.GetComponent<Animator>() : null;

			if (!dirtController)
			{
				return;
			}

			// An immediate update jumps straight to the named state; otherwise a trigger lets the
			// animator's own transitions play.
			if (immediately)
			{
				dirtController.Play(isDirty ? dirtState : cleanState);
			}
			else
			{
				dirtController.SetTrigger(isDirty ? dirtTrigger : cleanTrigger);
			}
		}

		/// <summary>
		/// Uses the array cached in Awake, so interactables added later are not affected.
		/// </summary>
		public void						EnableInteractableObjects(bool enable)
		{
			for (int i = 0; i < cachedInteractableObjects.Length; i++)
			{
				cachedInteractableObjects[i].IsInteractable = enable;
			}
		}

		public Spawnpoint				GetSpawnpointByGuid(string spawnpointGuid)
		{
			// Returns the first spawnpoint whose Guid matches, or null.
			return FindFirst(delegate(Spawnpoint s)
			{
				return s.Guid == spawnpointGuid;
			});
		}

		public Spawnpoint				FindFirst(Predicate<Spawnpoint> predicate)
		{
			for (int i = 0; i < spawnpoints.Length; i++)
			{
				if (predicate(spawnpoints[i]))
				{
					return spawnpoints[i];
				}
			}
			
			return null;
		}
		#endregion



		#region Events
		public void						OnPointerClick(PointerEventData eventData)
		{
			// 100 is the squared distance, so a drag that moved 10 pixels or more blocks the
			// click. Example: a move of (6, 7) gives 85 and still counts as a click, while (8, 8)
			// gives 128 and is ignored.
			if (!MonoBehaviourSingleton<MenuManager>.Instance.IsPendingTransition && (!isDragging || (eventData.position - dragStart).sqrMagnitude < 100f))
			{
				if (Controller)
				{
					Controller.TryInteraction();
				}
			}
		}

		public void						OnBeginDrag(PointerEventData eventData)
		{
			dragStart = eventData.position;
			isDragging = true;
		}	

		/// <summary>
		/// Implementing the drag handler is what makes the event system deliver the begin and end
		/// drag events to this object.
		/// </summary>
		public void						OnDrag(PointerEventData eventData)
		{
		}

		public void						OnEndDrag(PointerEventData eventData)
		{
			isDragging = false;
		}
		#endregion
	}
}
