/*
 * In-game HUD built on AbstractPlayerMenu. It wires the home, options, day-cycle, daily-spin and
 * shop buttons. Every frame it updates the spin countdown, and it shows counts for collected food
 * and treats. The home button locks input, deactivates this menu and shows the shutter mask. In
 * the shutter callback it shuts down the local player, opens the main menu and hides the shutter.
 * The shop button is hidden in Awake.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World;
using PetHotel.Platform.Social;
using PetHotel.Platform.IAP;
using PetHotel.UI.Dialogs;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.Animals;
using elbeRo.Extensions;
using elbeRo.UI.UGUI;
using elbeRo.UI.Menu;
using elbeRo;


namespace PetHotel.UI.Menus.HUD 
{
	[AddComponentMenu("PetHotel/UI/Menus/HUD/UI: HUD Menu")]
    public sealed class UIHUDMenu : AbstractPlayerMenu<UIHUDMenu>
    {

        [SerializeField, VerifyNotNull, Header("Buttons")]
        GameObject homeButton;
        [SerializeField, VerifyNotNull]
        GameObject optionsButton;
        [SerializeField, VerifyNotNull]
        GameObject cycleDayButton;
        [SerializeField, VerifyNotNull]
        GameObject iapButton;
        
        [SerializeField, VerifyNotNull, Header("Daily Spin")]
        GameObject dailySpinButton;
		[SerializeField, VerifyNotNull]
		Text dailySpinTimerText;
		[SerializeField, VerifyNotNull]
		GameObject clock;
        [SerializeField, VerifyNotNull]
        GameObject dailySpinEffect;

        [SerializeField, VerifyNotNull]
		CanvasGroup food;
		[SerializeField, VerifyNotNull]
		CanvasGroup treat;

		GoTweenConfig tween = new GoTweenConfig().floatProp("alpha", 1, false).setIterations(1, GoLoopType.PingPong);

        protected override void Awake()
        {
            base.Awake();

            UGUIEventListener.Get(homeButton).onPointerClick += HandleHomeButtonClickEvent;
            UGUIEventListener.Get(optionsButton).onPointerClick += HandleOptionsButtonClickEvent;
            UGUIEventListener.Get(cycleDayButton).onPointerClick += HandleCycleDayButtonClickEvent;
            UGUIEventListener.Get(dailySpinButton).onPointerClick += HandleDailySpinButtonClickEvent;
            UGUIEventListener.Get(iapButton).onPointerClick += HandleIAPButtonClickEvent;

            iapButton.SetActive(false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            EventSystem.Instance.AddListener<NetworkReachabilityEvent>(HandleNetworkReachabilityEvent);

            // The purchase and reachability handlers are attached in OnEnable and detached in
            // OnDisable, so a disabled HUD gets neither.
            IAPManager.Instance.OnPurchaseFinished += HandlePurchaseFinishedEvent;
            
            UpdateIAP();
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            EventSystem.Instance.RemoveListener<NetworkReachabilityEvent>(HandleNetworkReachabilityEvent);

            IAPManager.Instance.OnPurchaseFinished -= HandlePurchaseFinishedEvent;
        }

        void Update()
        {
			// Without a player record, the countdown, clock and spin effect are left unchanged.
			if(LocalPlayer.Instance.Record == null)
				return;

			TimeSpan timeToNextSpin = LocalPlayer.Instance.Record.NextSpinTime - DateTime.Now;

			// The clock shows while at least one second remains, and the spin effect shows exactly
			// when the clock is hidden. Example: with 0.5 s left the effect is already visible,
			// but the click handler below waits until the remaining time reaches zero.
			clock.gameObject.SetActive(timeToNextSpin.TotalSeconds >= 1);
            dailySpinEffect.SetActive(!clock.gameObject.activeSelf);
            // The countdown text is only rewritten while it is visible in the hierarchy.
            if(dailySpinTimerText.gameObject.activeInHierarchy)
			    dailySpinTimerText.text = TimeSpanExtension.ToDynamicTimeString(timeToNextSpin, "D");
        }

        public void ShowItemCollect(ItemSettings item)
        {
            // Food is checked first and returns, so an item with both components only updates the
            // food display.
            if(item.GetComponent<FoodComponent>())
            {
                // Displays the player's current count with an "x" prefix, for example "x3".
                FoodNumberText.text = "x" + LocalPlayer.Instance.GetNumberOfItems(item);
                FoodImage.ApplySprite(item.Image, true, false);

                return;
            }
            if(item.GetComponent<TreatComponent>())
            {
                TreatNumberText.text = "x" + LocalPlayer.Instance.GetNumberOfItems(item);
                TreatImage.ApplySprite(item.Image, true, false);
            }
        }

        void UpdateIAP()
        {
        }

        void HandleHomeButtonClickEvent(GameObject button)
        {
            // Input is locked before the menu is deactivated so no further taps get through during
            // the transition.
            SetInteractable(false);

            MonoBehaviourSingleton<MenuManager>.Instance.DeactivateMenu(this, null);

            MonoBehaviourSingleton<UIShutterMask>.Instance.Show(null, () => {
                LocalPlayer.Instance.Shutdown();

                MonoBehaviourSingleton<MenuManager>.Instance.ActivateMenu("MainMenu", null, MenuDeactivationType.Deactivate);
                MonoBehaviourSingleton<UIShutterMask>.Instance.Hide(null);
            }, true);
        }

        void HandleCycleDayButtonClickEvent(GameObject button)
        {
			// A static Java call is made through AndroidJavaClass before the day cycle is
			// attempted; the result of TryCycleDay is not used.
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.zalnerio.pro.MainActivity");

			cls_UnityPlayer.CallStatic("ShowMsg", new object[] { "night"});

            LocalPlayer.Instance.TryCycleDay();
        }

        void HandleOptionsButtonClickEvent(GameObject button)
        {
            MonoBehaviourSingleton<UIOptionsDialog>.Instance.Show();
        }

        void HandleDailySpinButtonClickEvent(GameObject button)
        {
            if(((LocalPlayer.Instance.Record.NextSpinTime - DateTime.Now).TotalSeconds <= 0))
                MonoBehaviourSingleton<UIDailySpinDialog>.Instance.Show();
        }

        void HandleIAPButtonClickEvent(GameObject button)
        {
            // Any reachability above NotReachable, whether carrier data or local network, counts
            // as a connection.
            bool hasInternetConnection = Application.internetReachability > NetworkReachability.NotReachable;

            if(IAPManager.Instance.IsConnected && hasInternetConnection)
            {
                // After the shop closes, the queue of new animal types is drained. Each type that
                // maps to a building adds that building's first empty, unlocked enclosure.
                // Missions start only if at least one enclosure was found.
                MonoBehaviourSingleton<UIIAPShopDialog>.Instance.Show(null, () => {

					var newAnimalTypes = LocalPlayer.Instance.Record.NewAnimalTypes;
			
                    var destination = new List<EnclosureRecord>();

					while(newAnimalTypes.Count > 0)
					{
						BuildingController building;

						// Dequeue empties the queue as it runs, so later shop visits only see
						// types added after this one.
						if(BuildingManager.TryGetBuilding(newAnimalTypes.Dequeue(), out building))
                            destination.Add(building.Record.FindFirst(e => e.IsEmpty && e.IsUnlocked));
					}

                    if(destination.Count > 0)
                        Coroutine.Create(MissionManager.Instance.StartMissions(LocalPlayer.Instance, destination, null), true, null);
                });
            }
            else
            {
                // Choosing Yes in the no-connection box only retries the shop connection; the shop
                // is not opened.
                MonoBehaviourSingleton<UIMessageBoxYesNoDialog>.Instance.Show("NoConnection.TitleIAP", "NoConnection.Message", UIMessageBoxYesNoDialog.MessageBoxButtons.Yes, () => {
                    IAPManager.Instance.TryConnect();
                });
            }
        }

        void HandleNetworkReachabilityEvent(NetworkReachabilityEvent ev)
        {
            // A reachability change triggers a reconnect attempt only while the shop is
            // disconnected.
            if(!IAPManager.Instance.IsConnected)
            {
                IAPManager.Instance.TryConnect();
            }
        }

        void HandlePurchaseFinishedEvent(bool success, string sku, bool restored)
        {
            UpdateIAP();
        }
    }
}
