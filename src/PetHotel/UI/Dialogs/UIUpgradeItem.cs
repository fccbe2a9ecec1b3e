/*
 * Fills one row of a building-upgrade list and turns a click on its upgrade button into the
 * level-up flow. UpdateData stores the record and state, then writes the cost, localized title and
 * icon. It tints the row and sets the locked and unlocked markers from the building's
 * upgrade-state records. It adds one reward row per line of the localized description and picks
 * the button sprite from CanUpgradeBuilding. The click handler reads the two properties UpdateData
 * sets, so UpdateData has to run first, and OnReturnedToPool clears them and drops the click
 * subscription.
 */
using PetHotel.Extensions;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using elbeRo.Extensions;
using elbeRo.UI.UGUI;
using elbeRo;

namespace PetHotel.UI.Dialogs
{  
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: UpgradeItem")]
	public sealed class UIUpgradeItem : CachedMonoBehaviour, IPointerClickHandler
    {
        [SerializeField, VerifyNotNull, Header("Buttons")]
		GameObject upgradeButton;
		[SerializeField, VerifyNotNull]
		GameObject purchaseButton;

        [SerializeField, VerifyNotNull, Header("Images")]
        Image iconImage;

        [SerializeField, VerifyNotNull, Header("Texts")]
        Text titleText;
        [SerializeField, VerifyNotNull]
        Text costsText;

        [SerializeField, Header("Unlocking")]
        Color unlockedColor;
        [SerializeField]
        Color lockedColor;
        [SerializeField]
        Color upgradeColor;
        [SerializeField, VerifyNotNull]
        Image backgroundImage;
        [SerializeField, VerifyNotNull]
        GameObject unlocked;
        [SerializeField, VerifyNotNull]
        GameObject locked;

        [SerializeField, VerifyNotNull, Header("Reward")]
        GameObject rewardItemPrefab;
        [SerializeField, VerifyNotNull]
        LayoutGroup rewardLayoutGroup;

        [SerializeField, VerifyNotNull, Header("Sound")]
        AudioObject purchaseSound;

        [SerializeField, VerifyNotNull, Header("Upgrade Button State")]
        Sprite defaultBackground;
        [SerializeField, VerifyNotNull]
        Sprite disabledBackground;

        public UpgradeState UpgradeState{get; private set;}
        public BuildingRecord BuildingRecord{get; private set;}

        public GameObject UpgradeButton
        {
            get{return upgradeButton;}
        }

		protected override void Awake ()
        {
            base.Awake();

            // Removing before adding keeps at most one subscription of this handler on the
            // button's listener.
            UGUIEventListener.Get(UpgradeButton).onPointerClick -= HandlePointerClickEvent;
            UGUIEventListener.Get(UpgradeButton).onPointerClick += HandlePointerClickEvent;

            // The prefab is the clone template and stays inactive; each clone is switched on
            // before its text is set.
            rewardItemPrefab.SetActive(false);

            // Nothing in this class shows the purchase button again.
            purchaseButton.SetActive(false);
        }

        public void UpdateData(BuildingRecord buildingRecord, UpgradeState upgradeState)
        {
            UpgradeState = upgradeState;
            BuildingRecord = buildingRecord;
            
            costsText.text = upgradeState.Costs.ToCredits();
            titleText.text = Localizer.Get(upgradeState.UpgradeName);
            
            // The button starts hidden and only the nested branch below can show it, so it stays
            // hidden when either record lookup fails.
            UpgradeButton.SetActive(false);

            BuildingSettings settings = buildingRecord.GetRuntimeSettings();
            
            UpgradeStateRecord currentUpgradeStateRecord;
            // With no record for this state, the markers and background colour are left as the
            // previous UpdateData call set them.
            if(buildingRecord.TryGetUpgradeStateRecord(upgradeState, out currentUpgradeStateRecord))
            {
                unlocked.SetActive(currentUpgradeStateRecord.Unlocked);
                locked.SetActive(!currentUpgradeStateRecord.Unlocked);

                backgroundImage.color = currentUpgradeStateRecord.Unlocked ? (currentUpgradeStateRecord.Unlocked ? unlockedColor : lockedColor) : lockedColor;

                // Searches the building settings for an UpgradeState other than this one; the cast
                // result is tested for truth before it is used.
                UpgradeState nextCostsUpgradeState = (UpgradeState)settings.BreadthFirstBottomUp(upgradeState, s => s is UpgradeState && (UpgradeState)s != upgradeState);
                
                if(nextCostsUpgradeState)
                {
                    UpgradeStateRecord nextCostsUpgradeStateRecord;
                    if(buildingRecord.TryGetUpgradeStateRecord(nextCostsUpgradeState, out nextCostsUpgradeStateRecord))
                    {
                        // Example: if the found state is unlocked and this one is locked, the
                        // button shows, the row gets upgradeColor and the locked marker hides. If
                        // both are locked, the button hides, lockedColor applies and the locked
                        // marker stays. If this one is unlocked, the button hides and
                        // unlockedColor applies.
                        UpgradeButton.SetActive(nextCostsUpgradeStateRecord.Unlocked && !currentUpgradeStateRecord.Unlocked);

                        backgroundImage.color = (nextCostsUpgradeStateRecord.Unlocked && !currentUpgradeStateRecord.Unlocked) ? upgradeColor : (currentUpgradeStateRecord.Unlocked ? unlockedColor : lockedColor);

                        locked.SetActive(!nextCostsUpgradeStateRecord.Unlocked && !currentUpgradeStateRecord.Unlocked);
                    }
                }
            }
            
            string description = Localizer.Get(upgradeState.UpgradeDescription);
            // Each newline starts a reward row, so "A\nB" gives two rows. An empty description
            // splits into one empty string and still gives one row.
            string[] rewardItems = description.Split('\n');
            
			iconImage.ApplySprite(upgradeState.Image, true, false);			
            
            // Old reward rows are cleared first so repeated UpdateData calls don't stack rows.
            rewardLayoutGroup.ClearItems<UIUpgradeRewardItem>(false);

            for(int i = 0; i < rewardItems.Length; i++)
            {
                GameObject currentItem = ((GameObject)GameObjectPool.Instantiate(rewardItemPrefab, rewardLayoutGroup.transform));
                currentItem.SetActive(true);
                currentItem.GetComponent<UIUpgradeRewardItem>().UpdateData(rewardItems[i]);
            }

            UpgradeError error = LocalPlayer.Instance.Record.CanUpgradeBuilding(BuildingRecord, UpgradeState);

			// Only the look of the button changes here; it stays clickable, and the click handler
			// repeats the check.
			upgradeButton.GetComponent<Image> ().ApplySprite (error == UpgradeError.None ? defaultBackground : disabledBackground, true, false);
        }

        void HandlePointerClickEvent(GameObject button)
        {
            // Re-checked at click time because the player's record can change after UpdateData
            // drew the row.
            UpgradeError error = LocalPlayer.Instance.Record.CanUpgradeBuilding(BuildingRecord, UpgradeState);

			if (error != UpgradeError.None)
            {
				return;
			}

			AudioManager.Play (purchaseSound);

            // The level-up dialog opens in the hide callback, so it appears only after the upgrade
            // dialog has finished hiding.
            MonoBehaviourSingleton<UIUpgradeDialog>.Instance.Hide(() => 
          	{
                MonoBehaviourSingleton<UILevelUpDialog>.Instance.Show(BuildingRecord, UpgradeState);
          	});
        }

		void OnReturnedToPool()
        {
            UGUIEventListener.Get(UpgradeButton).onPointerClick -= HandlePointerClickEvent;

            // Clearing the references means a click before the next UpdateData passes nulls to
            // CanUpgradeBuilding.
            UpgradeState = null;
            BuildingRecord = null;
        }

		public void OnPointerClick (PointerEventData eventData)
		{
		}
	}
}
