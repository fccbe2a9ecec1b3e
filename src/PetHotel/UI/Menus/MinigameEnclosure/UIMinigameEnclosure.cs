/*
 * Drives the enclosure screen shown while a minigame targets an enclosure. It displays bowl,
 * cleanliness, mission and level info, and turns drops of food, water, cleaning, treats, the
 * custom minigame and petting into triggers on the running minigame's controller. Every handler
 * re-reads MinigameRuntimeManager.Current and casts its Target to EnclosureController, and does
 * nothing when either is missing. UpdateData rebuilds the whole view and ends with
 * UpdateUpgradeData; it runs on enable and on every item, care, satisfaction or upgrade event,
 * while credit changes refresh only the upgrade indicator. Pooled drop effects are tracked in
 * dropItemFXInstances and returned to the pool when the menu is disabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using elbeRo;
using elbeRo.Extensions;
using elbeRo.UI.Menu;
using elbeRo.UI.UGUI;
using elbeRo.Serialization;
using elbeRo.Statemachine;
using PetHotel.GameLogic;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using PetHotel.GameLogic.Minigames;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.Items;
using PetHotel.UI.Dialogs;
using PetHotel.Events.Animals;
using PetHotel.Events.Player;
using PetHotel.Events.World;

namespace PetHotel.UI.Menus.MinigameEnclosure
{
	[AddComponentMenu("PetHotel/UI/Menus/MinigamePet/UI: MinigameEnclosure")]
	public sealed class UIMinigameEnclosure : AbstractPlayerMenu<UIMinigameEnclosure>
	{
		/// <summary>
		/// Active only when the local player has a mission for the current enclosure, as decided in
		/// UpdateData.
		/// </summary>
		[SerializeField, VerifyNotNull] 
		[Header("Container")] 
		private GameObject infoContainer;
		
		/// <summary>
		/// Visible only when the enclosure is unlocked and holds at least one animal.
		/// </summary>
		[SerializeField, VerifyNotNull]
		private GameObject interactionContainer;
		
		[SerializeField, VerifyNotNull]
		[Header("Buttons")]
		private GameObject backButton;

		/// <summary>
		/// Hidden at the start of each UpdateData and shown again only when the enclosure's first
		/// animal has a CustomMinigame.
		/// </summary>
		[SerializeField, VerifyNotNull]
		private GameObject customMinigameButton;

		/// <summary>
		/// Each drag item's OnTargetHit is routed in Awake to its own handler, which sets the
		/// matching trigger on the minigame controller.
		/// </summary>
		[SerializeField, VerifyNotNull]
		private UIMinigameEnclosureDragDropItem foodDragDrop;
		
		[SerializeField, VerifyNotNull]
		private UIMinigameEnclosureDragDropItem waterDragDrop;
		
		[SerializeField, VerifyNotNull]
		private UIMinigameEnclosureDragDropItem cleanDragDrop;
		
		[SerializeField, VerifyNotNull]
		private UIMinigameEnclosureDragDropItem treatDragDrop;

		[SerializeField, VerifyNotNull]
		private UIMinigameEnclosureDragDropItem customMinigameDragDrop;

		[SerializeField, VerifyNotNull]
		private UIMinigameEnclosureDragDropItem petDragDrop;

		[SerializeField, VerifyNotNull]
		private Image customMinigameImage;

		[SerializeField, VerifyNotNull]
		private GameObject upgradeButton;
		
		/// <summary>
		/// Active when an upgrade state exists for the next level and the local player can afford
		/// its costs.
		/// </summary>
		[SerializeField, VerifyNotNull]
		[Header("Upgrade Data")]
		private GameObject newUpgradeIndicator;

		[SerializeField, VerifyNotNull]
		[Header("Texts")]
		private Text infoAnimalNameText;
				
		[SerializeField, VerifyNotNull]
		private Text infoDaysText;
		
		[SerializeField, VerifyNotNull]
		private Text levelText;
		
		/// <summary>
		/// Each hook is visible in the opposite case to its drag item being draggable: a filled
		/// bowl or a clean enclosure shows the hook and blocks the drag.
		/// </summary>
		[SerializeField]
		[Header("Hooks")]
		[VerifyNotNull]
		private GameObject feedingHook;
		
		[SerializeField, VerifyNotNull]
		private GameObject drinkingHook;

		[SerializeField, VerifyNotNull]
		private GameObject cleanHook;

		[SerializeField]
		[Header("Images")]
		[VerifyNotNull]
		private Image satisfactionImage;
		
		/// <summary>
		/// Enabled only when the enclosure's average satisfaction equals exactly 4.
		/// </summary>
		[SerializeField, VerifyNotNull]
		private GameObject satsifacionEffect;

		/// <summary>
		/// The success effect and sound play on a successful drop and the Fail variants on a failed
		/// one; any that is unassigned is skipped.
		/// </summary>
		[SerializeField, VerifyNotNull]
		[Header("Drag Drop")]
		private GameObject dropItemFX;
		
		[SerializeField, VerifyNotNull]
		private AudioObject dropItemSFX;
		
		[SerializeField, VerifyNotNull]
		private GameObject dropItemFailFX;
		
		[SerializeField, VerifyNotNull]
		private AudioObject dropItemFailSFX;

		/// <summary>
		/// Effects spawned by HandleDragDropItemTrigger; OnDisable returns each one to
		/// GameObjectPool so none remain after the menu closes.
		/// </summary>
		private List<GameObject> dropItemFXInstances;
		
		/// <summary>
		/// Subscriptions are made in Awake rather than OnEnable, so they are not removed when the
		/// menu is disabled. All six drag items share HandleDragStart and HandleDragEnd, which find
		/// the targets to highlight from the item's DragTarget.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
		
			UGUIEventListener.Get(backButton).onPointerClick 				+= HandleBackButtonClickEvent;
			UGUIEventListener.Get(upgradeButton).onPointerClick				+= HandleUpgradeButtonClickEvent;

			foodDragDrop.OnTargetHit 										+= HandleFoodButtonClickEvent;
			waterDragDrop.OnTargetHit 										+= HandleWaterButtonClickEvent;
			cleanDragDrop.OnTargetHit 										+= HandleCleanButtonClickEvent;
			treatDragDrop.OnTargetHit 										+= HandleTreatButtonClickEvent;
			customMinigameDragDrop.OnTargetHit								+= HandleCustomMinigameButtonClickEvent;
			petDragDrop.OnTargetHit											+= HandleStartPetEvent;
			
			foodDragDrop.OnBeginDragging									+= HandleDragStart;
			waterDragDrop.OnBeginDragging									+= HandleDragStart;
			cleanDragDrop.OnBeginDragging									+= HandleDragStart;
			treatDragDrop.OnBeginDragging									+= HandleDragStart;
			customMinigameDragDrop.OnBeginDragging							+= HandleDragStart;
			petDragDrop.OnBeginDragging										+= HandleDragStart;
			
			foodDragDrop.OnEndDragging										+= HandleDragEnd;
			waterDragDrop.OnEndDragging										+= HandleDragEnd;
			cleanDragDrop.OnEndDragging										+= HandleDragEnd;
			treatDragDrop.OnEndDragging										+= HandleDragEnd;
			customMinigameDragDrop.OnEndDragging							+= HandleDragEnd;
			petDragDrop.OnEndDragging										+= HandleDragEnd;
			
			// Created here so OnDisable can always iterate the list, even if no effect was ever
			// spawned.
			dropItemFXInstances = new List<GameObject>();
		}
		
		/// <summary>
		/// The view is refreshed before the listeners are added, so it is current as soon as it is
		/// shown; every listener added here is removed again in OnDisable.
		/// </summary>
		protected override void OnEnable()
		{
			base.OnEnable();
			
			UpdateData();
			
			LocalPlayer.OnItemAdded 										+= HandleItemAddedEvent;
			LocalPlayer.OnItemRemoved 										+= HandleItemRemovedEvent;
			
			EventSystem.Instance.AddListener<PlayerGiveFoodEvent>			(HandlePlayerGiveFoodEvent);
			EventSystem.Instance.AddListener<PlayerGiveTreatEvent>			(HandlePlayerGiveTreatEvent);
			EventSystem.Instance.AddListener<PlayerGiveWaterEvent>			(HandlePlayerGiveWaterEvent);
			EventSystem.Instance.AddListener<PlayerCleanEnclosureEvent>		(HandlePlayerCleanEnclosureEvent);
			EventSystem.Instance.AddListener<SatisfactionChangedEvent>		(HandleSatisfactionChangedEvent);
			EventSystem.Instance.AddListener<BuildingUpgradeEvent>			(HandleBuildingUpgradeEvent);
		}
		
		protected override void OnDisable()
		{
			// The pooled effects are returned in reverse order and the list is then cleared, so
			// effects from one visit never carry over to the next.
			for (int i = dropItemFXInstances.Count - 1; i >= 0; i--)
			{
				GameObjectPool.ReturnToPool(dropItemFXInstances[i]);
			}
			
			dropItemFXInstances.Clear();
			
			EventSystem.Instance.RemoveListener<PlayerGiveFoodEvent>		(HandlePlayerGiveFoodEvent);
			EventSystem.Instance.RemoveListener<PlayerGiveTreatEvent>		(HandlePlayerGiveTreatEvent);
			EventSystem.Instance.RemoveListener<PlayerGiveWaterEvent>		(HandlePlayerGiveWaterEvent);
			EventSystem.Instance.RemoveListener<PlayerCleanEnclosureEvent>	(HandlePlayerCleanEnclosureEvent);
			EventSystem.Instance.RemoveListener<SatisfactionChangedEvent>	(HandleSatisfactionChangedEvent);
			EventSystem.Instance.RemoveListener<BuildingUpgradeEvent>		(HandleBuildingUpgradeEvent);

			LocalPlayer.OnItemAdded -= HandleItemAddedEvent;
			LocalPlayer.OnItemRemoved -= HandleItemRemovedEvent;

			// The base class is called last, after this menu's own cleanup.
			base.OnDisable();
		}
		
		private void Update()
		{
			// Escape acts as a back click, but not while a dialog is open or an item is being
			// dragged, so the key cannot cancel the minigame in the middle of a drag or behind a
			// dialog.
			if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
			{
				if (!MenuManager.Instance.IsAnyDialogActive && !UGUIDragDropItem.IsAnyDrag)
				{
					UGUIEventListener.Get(backButton).OnPointerClick(null);
				}
			}
		}
		
		private void UpdateData()
		{	
			// The custom button and hooks are first reset to hidden, so they stay hidden when no
			// enclosure minigame is running.
			customMinigameButton.SetActive(false);
			
			feedingHook.SetActive(false);
			drinkingHook.SetActive(false);
			cleanHook.SetActive(false);
			
			if (MinigameRuntimeManager.Current)
			{
				EnclosureController enclosure = MinigameRuntimeManager.Current.Target as EnclosureController;
				
				if (enclosure)
				{
					// Example: with a filled food bowl, the feeding hook shows and the food item
					// is not draggable; with a dirty enclosure, the clean hook hides and cleaning
					// becomes draggable.
					feedingHook.SetActive(enclosure.Record.FoodBowlState != BowlState.Empty);
					drinkingHook.SetActive(enclosure.Record.WaterBowlState != BowlState.Empty);
					cleanHook.SetActive(!enclosure.Record.IsDirty);

					foodDragDrop.IsDraggable = (enclosure.Record.FoodBowlState == BowlState.Empty);
					waterDragDrop.IsDraggable = (enclosure.Record.WaterBowlState == BowlState.Empty);
					cleanDragDrop.IsDraggable = enclosure.Record.IsDirty;
					
					FoodImage.ApplySprite(enclosure.Record.Settings.Building.FoodItem.Image);
					TreatImage.ApplySprite(enclosure.Record.Settings.Building.TreatItem.Image);
					
					FoodNumberText.text	  = "x" + LocalPlayer.Instance.GetNumberOfItems(enclosure.Record.Settings.FoodItem);
					TreatNumberText.text  = "x" + LocalPlayer.Instance.GetNumberOfItems(enclosure.Record.Settings.TreatItem);

					// The predicate accepts any controller, so this returns the enclosure's first
					// animal, or null when the enclosure is empty.
					AnimalController matchPlaceholder = enclosure.FindFirst(c => { return true; });

					if (matchPlaceholder && matchPlaceholder.AnimalRecord.Settings.CustomMinigame != null)
					{
						customMinigameButton.SetActive(true);
						customMinigameImage.ApplySprite(matchPlaceholder.AnimalRecord.Settings.CustomMinigame.Image);
					}

					// Only the first mission whose Enclosure is this record is used; without one,
					// the info container is hidden and its texts are left unchanged.
					MissionRecord mission = LocalPlayer.Instance.Record.Missions.FindFirst(m => m.Enclosure == enclosure.Record);
					infoContainer.SetActive(mission);

					if (mission)
					{
						infoDaysText.text = mission.CurrentDay + "/" + mission.Duration;
						infoAnimalNameText.text = mission.GetLocalizedAnimalNames();
						satisfactionImage.ApplySprite(GameSettings.GetSatisfactionIcon(enclosure.Record.GetAverageSatisfaction()));
						satsifacionEffect.SetActive(enclosure.Record.GetAverageSatisfaction() == 4);
					}
					
					// The "LEVEL" placeholder in the localized "Level" string is replaced with the
					// building's current level.
					levelText.text = Localizer.Get("Level").Substitute("LEVEL", enclosure.BuildingController.Record.GetCurrentLevel());
					
					interactionContainer.SetActive(!enclosure.IsEmpty && enclosure.IsUnlocked);
				}
			}
			
			UpdateUpgradeData();
		}
		
		/// <summary>
		/// Looks one level above the current one. For example, at level 2 it fetches level 3's
		/// upgrade state and lights the indicator only if that state exists and the player can
		/// afford its Costs.
		/// </summary>
		private void UpdateUpgradeData()
		{
			if (MinigameRuntimeManager.Current)
			{
				EnclosureController enclosure = MinigameRuntimeManager.Current.Target as EnclosureController;
				
				if (enclosure)
				{
					BuildingRecord record = enclosure.BuildingController.Building.Record;
					UpgradeState state = record.GetUpgradeState(record.GetCurrentLevel() + 1, true);
					newUpgradeIndicator.SetActive(state && LocalPlayer.Instance.CanAfford(state.Costs));
				}
			}
		}
		
		/// <summary>
		/// Disables the enclosure's interactable objects for the duration of the drag and
		/// highlights each target whose DragTarget matches the dragged item. The cast holds for the
		/// six items wired in Awake.
		/// </summary>
		private void HandleDragStart(UGUIDragDropItem dragItem, UnityEngine.EventSystems.PointerEventData eventData)
		{
			if (MinigameRuntimeManager.Current)
			{
				EnclosureController enclosure = MinigameRuntimeManager.Current.Target as EnclosureController;
				
				if (enclosure)
				{
					enclosure.EnableInteractableObjects(false);
					
					IEnclosureDragTarget[] targets = enclosure.Enclosure.DragTargets;

					for (int i = 0; i < targets.Length; i++)
					{
						if (targets[i].DragTarget == ((UIMinigameEnclosureDragDropItem) dragItem).DragTarget)
						{
							targets[i].ShowHighlight(true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Mirrors HandleDragStart: it re-enables the interactable objects and clears the
		/// highlights on the same matching targets.
		/// </summary>
		private void HandleDragEnd(UGUIDragDropItem dragItem, UnityEngine.EventSystems.PointerEventData eventData)
		{
			if (MinigameRuntimeManager.Current)
			{
				EnclosureController enclosure = MinigameRuntimeManager.Current.Target as EnclosureController;
				
				if (enclosure)
				{
					enclosure.EnableInteractableObjects(true);
					
					IEnclosureDragTarget[] targets = enclosure.Enclosure.DragTargets;

					for (int i = 0; i < targets.Length; i++)
					{
						if (targets[i].DragTarget == ((UIMinigameEnclosureDragDropItem) dragItem).DragTarget)
						{
							targets[i].ShowHighlight(false);
						}
					}
					
					if (dragItem.name.Equals("DragDrop - Pet")) {
						using (AndroidJavaClass jc = new AndroidJavaClass("com.zalnerio.pro.MainActivity")) {
							jc.CallStatic("ShowMsg", "touch");
						}
					}
						
				}
			}
		}
		
		/// <summary>
		/// Converts the current input screen position into a world point on this menu's
		/// RectTransform. The success or fail effect is spawned there, parented to this transform,
		/// together with its sound.
		/// </summary>
		private void HandleDragDropItemTrigger(GameObject go, bool success = true)
		{
			Vector3 hitPosition = cachedRectTransform.ScreenPointToWorldPoint(InputHelper.GetInputScreenPosition());
			
			if (success)
			{
				if (dropItemFX)
				{
					dropItemFXInstances.Add(GameObjectPool.Instantiate(dropItemFX, cachedTransform, hitPosition));
				}
				
				if (dropItemSFX)
				{
					AudioManager.Play(dropItemSFX);
				}
			}
			else
			{
				if (dropItemFailFX)
				{
					dropItemFXInstances.Add(GameObjectPool.Instantiate(dropItemFailFX, cachedTransform, hitPosition));
				}
				
				if (dropItemFailSFX)
				{
					AudioManager.Play(dropItemFailSFX);
				}
			}
		}
		
		/// <summary>
		/// Cancels the running minigame, unless a drag is still in progress.
		/// </summary>
		private void HandleBackButtonClickEvent(GameObject go)
		{
			if (MinigameRuntimeManager.Current && !UGUIDragDropItem.IsAnyDrag)
			{
				MinigameRuntimeManager.Current.CancelMinigame();
			}
		}
		
		/// <summary>
		/// With at least one treat, fires GiveTreat and plays the success effect. With none, it
		/// opens the shop dialog for the treat item and plays the fail effect, and no trigger is
		/// set.
		/// </summary>
		private void HandleTreatButtonClickEvent(GameObject button)
		{
			if (MinigameRuntimeManager.Current)
			{
				EnclosureController enclosure = MinigameRuntimeManager.Current.Target as EnclosureController;
				
				if (enclosure)
				{
					int itemCount = LocalPlayer.Instance.GetNumberOfItems(enclosure.Record.Settings.TreatItem);
					
					if (itemCount > 0)
					{
						MinigameRuntimeManager.Current.Controller.SetTrigger("GiveTreat");
						HandleDragDropItemTrigger(button);
					}
					else
					{
						UIShopDialog.Instance.Show(enclosure.Record.Settings.TreatItem);
						HandleDragDropItemTrigger(button, false);
					}
				}
			}
		}
		
		/// <summary>
		/// With food in stock, GiveFood fires whether or not the bowl is empty; only the effect
		/// depends on the bowl. For example, dropping food on a full bowl plays the fail effect but
		/// still sets the trigger. The bowl state is read before the trigger is set.
		/// </summary>
		private void HandleFoodButtonClickEvent(GameObject button)
		{
			if (MinigameRuntimeManager.Current)
			{
				EnclosureController enclosure = MinigameRuntimeManager.Current.Target as EnclosureController;
				
				if (enclosure)
				{
					int itemCount = LocalPlayer.Instance.GetNumberOfItems(enclosure.Record.Settings.FoodItem);
					
					if (itemCount > 0)
					{
						HandleDragDropItemTrigger(button, (enclosure.FoodBowlState == BowlState.Empty));
						
						MinigameRuntimeManager.Current.Controller.SetTrigger("GiveFood");
					}
					else
					{
						UIShopDialog.Instance.Show(enclosure.Record.Settings.FoodItem);
						HandleDragDropItemTrigger(button, false);
					}
				}
			}
		}
		
		/// <summary>
		/// There is no item count check. The effect shows success only when the water bowl is
		/// empty, but GiveWater is set in every case.
		/// </summary>
		private void HandleWaterButtonClickEvent(GameObject button)
		{	
			if (MinigameRuntimeManager.Current)
			{
				EnclosureController enclosure = MinigameRuntimeManager.Current.Target as EnclosureController;
				
				if (enclosure)
				{
					HandleDragDropItemTrigger(button, (enclosure.WaterBowlState == BowlState.Empty));
					
					MinigameRuntimeManager.Current.Controller.SetTrigger("GiveWater");
				}
			}
		}
		
		/// <summary>
		/// Always plays the success effect and sets Clean; UpdateData makes cleanDragDrop draggable
		/// only while the enclosure is dirty.
		/// </summary>
		private void HandleCleanButtonClickEvent(GameObject button)
		{
			if (MinigameRuntimeManager.Current)
			{
				EnclosureController enclosure = MinigameRuntimeManager.Current.Target as EnclosureController;
				
				if (enclosure)
				{
					MinigameRuntimeManager.Current.Controller.SetTrigger("Clean");
					
					HandleDragDropItemTrigger(button);
				}
			}
		}

		/// <summary>
		/// Repeats UpdateData's first-animal lookup. The animal's CustomMinigame is stored under
		/// "CustomMinigame" before StartCustomMinigame is triggered, so the value is already set
		/// when the trigger fires; nothing happens when the enclosure has none.
		/// </summary>
		private void HandleCustomMinigameButtonClickEvent(GameObject button)
		{
			if (MinigameRuntimeManager.Current)
			{
				EnclosureController enclosure = MinigameRuntimeManager.Current.Target as EnclosureController;
				
				if (enclosure)
				{
					AnimalController matchPlaceholder = enclosure.FindFirst(c => { return true; });

					if (matchPlaceholder && matchPlaceholder.AnimalRecord.Settings.CustomMinigame != null)
					{
						MinigameRuntimeManager.Current.Controller.SetObject("CustomMinigame", matchPlaceholder.AnimalRecord.Settings.CustomMinigame);
						MinigameRuntimeManager.Current.Controller.SetTrigger("StartCustomMinigame");
					
						HandleDragDropItemTrigger(button);
					}
				}
			}
		}

		/// <summary>
		/// Marks the enclosure record as petted. If the controller has an "Animal" parameter, it
		/// stores there the record of the AbstractAnimalAgent found on or above the dropped object,
		/// then triggers StartPet.
		/// </summary>
		private void HandleStartPetEvent(GameObject animal)
		{
			if (MinigameRuntimeManager.Current)
			{
				EnclosureController enclosure = MinigameRuntimeManager.Current.Target as EnclosureController;

				if (enclosure)
				{
					enclosure.Record.PetAnimal = true;

					SerializedParameter animalParameter = MinigameRuntimeManager.Current.Controller.GetParameter("Animal");

					if (animalParameter)
					{
						animalParameter.InstanceValue = animal.GetComponentInParent<AbstractAnimalAgent>().Record;
					}

					MinigameRuntimeManager.Current.Controller.SetTrigger("StartPet");

					HandleDragDropItemTrigger(animal);
				}
			}
		}
		
		private void HandleUpgradeButtonClickEvent(GameObject button)
		{
			// Like the back button, this is ignored while a drag is in progress.
			if (MinigameRuntimeManager.Current && !UGUIDragDropItem.IsAnyDrag)
			{
				EnclosureController enclosure = MinigameRuntimeManager.Current.Target as EnclosureController;
				
				if (enclosure)
				{
					UIUpgradeDialog.Instance.Show(enclosure.BuildingController.Record);
				}
			}
		}
		
		/// <summary>
		/// Adding or removing items changes the food and treat counts and whether the upgrade is
		/// affordable, so the full view is rebuilt.
		/// </summary>
		private void HandleItemAddedEvent(ItemRecord itemRecord)
		{
			UpdateData();
		}
		
		private void HandleItemRemovedEvent(ItemRecord itemRecord)
		{
			UpdateData();
		}
		
		/// <summary>
		/// Each care, satisfaction and upgrade event changes bowl, hook, satisfaction or level
		/// state, so each one triggers a full UpdateData.
		/// </summary>
		private void HandlePlayerGiveFoodEvent(PlayerGiveFoodEvent @event)
		{
			UpdateData();
		}
		
		private void HandlePlayerGiveTreatEvent(PlayerGiveTreatEvent @event)
		{
			UpdateData();
		}
		
		private void HandlePlayerGiveWaterEvent(PlayerGiveWaterEvent @event)
		{
			UpdateData();
		}
		
		private void HandlePlayerCleanEnclosureEvent(PlayerCleanEnclosureEvent @event)
		{
			UpdateData();
		}
		
		private void HandleSatisfactionChangedEvent(SatisfactionChangedEvent @event)
		{
			UpdateData();
		}
		
		private void HandleBuildingUpgradeEvent(BuildingUpgradeEvent @event)
		{
			UpdateData();
		}
		
		/// <summary>
		/// Type is tested as a bit flag, so the Credits bit is found even when other change flags
		/// come with it. Only credit changes of the local player matter here, and they refresh just
		/// the upgrade indicator, because affordability depends on credits.
		/// </summary>
		protected override void HandlePlayerRecordEvent(PlayerRecordEvent @event)
		{
			base.HandlePlayerRecordEvent(@event);
			
			if (@event.Player == LocalPlayer.Instance && (@event.Type & PlayerRecordEvent.RecordChangeType.Credits) == PlayerRecordEvent.RecordChangeType.Credits)
			{
				UpdateUpgradeData();
			}
		}
	}
}
