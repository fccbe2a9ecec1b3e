/*
 * Lists a building's upgrade levels as pooled UIUpgradeItem rows inside a horizontally scrolling
 * layout. Show stores the BuildingRecord. UpdateDataInternal clears the rows, sorts the runtime's
 * upgrade states by level and spawns one row per state. At the end of the frame it scrolls toward
 * the last level that is unlocked or can be upgraded. While the dialog is enabled, a
 * BuildingUpgradeEvent for the shown building rebuilds the list.
 */
using PetHotel.Events.World;
using PetHotel.GameLogic;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World;

using UnityEngine;
using UnityEngine.UI;

using elbeRo;
using elbeRo.UI;
using elbeRo.UI.UGUI;
using elbeRo.Extensions;
using System;
using System.Collections.Generic;

namespace PetHotel.UI.Dialogs
{
    [AddComponentMenu("PetHotel/UI/Dialogs/UI: Upgrade Dialog")]
    public sealed class UIUpgradeDialog : AbstractDialog<UIUpgradeDialog>
    {
        [SerializeField]
        [VerifyNotNull]
        private GameObject upgradeItemPrefab;

        [SerializeField]
        [VerifyNotNull]
        private LayoutGroup layoutGroup;

        private BuildingRecord currentBuilding;

        protected override void OnAwake()
        {
            base.OnAwake();

            // The prefab is a disabled template, and each spawned row is activated on its own.
            upgradeItemPrefab.SetActive(false);
        }
        
        protected override void OnEnable()
        {
            base.OnEnable();

            EventSystem.Instance.AddListener<BuildingUpgradeEvent>(HandleBuildingUpgradeEvent);
        }
        
        private void OnDisable()
        {
            EventSystem.Instance.RemoveListener<BuildingUpgradeEvent>(HandleBuildingUpgradeEvent);
        }
        
        /// <summary>
        /// Returns the upgrade button of the index-th row in child order, or null when there are
        /// not enough rows. For example, index 0 returns null when the list is empty.
        /// </summary>
        public GameObject GetUpgradeButton(int index)
        {
            var items = GetComponentsInChildren<UIUpgradeItem>();

            return items.Length <= index ? null : items[index].UpgradeButton;
        }

        public void Show(BuildingRecord buildingRecord)
        {
            currentBuilding = buildingRecord;
            
            ShowInternal();
        }

        protected override void UpdateDataInternal()
        {
            layoutGroup.ClearItems<UIUpgradeItem>(false);

            BuildingRuntime runtime = currentBuilding.GetRuntime();

            // Without a runtime, the cleared list stays empty.
            if (runtime)
            {
                List<UpgradeState> upgradeStates = runtime.BuildingStatemachine.UpgradeStates;

                // Sorts the state machine's own list in place, so its order changes for everything
                // else that uses that list.
                upgradeStates.Sort((a, b) =>
                {
                    return a.Level.CompareTo(b.Level);
                });

                Transform scrollTo = null;

                for (int i = 0; i < upgradeStates.Count; i++)
                {
                    UpgradeState upgradeState = upgradeStates[i];
                    
                    GameObject itemGO = GameObjectPool.Instantiate(upgradeItemPrefab, layoutGroup.transform);
                    itemGO.SetActive(true);

                    var upgradeItem = itemGO.GetComponent<UIUpgradeItem>();
                    upgradeItem.UpdateData(currentBuilding, upgradeState);

                    // Keeps the last row, in level order, that is unlocked or upgradeable. For
                    // example, with levels 1 and 2 unlocked and level 3 upgradeable, the list
                    // scrolls to level 3.
                    scrollTo = currentBuilding.IsUpgradeUnlocked(upgradeState) || currentBuilding.CanBeUpgraded(upgradeState) ? itemGO.transform : scrollTo;
                }

                // The scroll is deferred to the end of the frame, after the new rows are in the
                // hierarchy.
                Coroutine.WaitForEndOfFrame(() =>
                {
                    if (scrollTo)
                    {
                        var scrollRect = layoutGroup.GetComponentInParent<ScrollRect>();
                        // The fraction of children that come before the target. For example, the
                        // last of 10 rows (index 9) gives 0.9, not 1.0.
                        float percentage = (float)scrollTo.GetSiblingIndex() / layoutGroup.transform.childCount;
                        scrollRect.horizontalNormalizedPosition = percentage;
                    }
                });
            }
        }

        private void HandleBuildingUpgradeEvent(BuildingUpgradeEvent @event)
        {
            // Events for other buildings are ignored.
            if (@event.Building == currentBuilding)
            {
                UpdateData();
            }
        }
    }
}
