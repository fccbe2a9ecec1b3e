/*
 * Builds the start screen: Awake attaches pointer-click handlers to five button objects,
 * subscribes to achievement authentication, sets the achievements icon and hides the IAP and
 * more-games buttons. A network reachability listener exists only while the menu is enabled. Play
 * locks the menu, then inside the shutter mask's callback swaps MainMenu for the HUD and loads the
 * local player. The achievements and IAP buttons call a static Android ShowMsg method with
 * different strings.
 */
using UnityEngine;
using UnityEngine.UI;

using PetHotel.UI.Dialogs;
using PetHotel.GameLogic;
using PetHotel.GameLogic.Player;
using PetHotel.Platform;
using PetHotel.Platform.Social.Achievements;

using elbeRo.UI.Menu;
using elbeRo.UI.UGUI;

using elbeRo;
using elbeRo.Attributes;
using elbeRo.Extensions;

namespace PetHotel.UI.Menus.MainMenu
{
	[AddComponentMenu("PetHotel/UI/Menus/MainMenu/UI: MainMenu")]
	public sealed class UIMainMenu : AbstractMenuSingleton<UIMainMenu>
	{
		#region variables
			
		[HeaderAttribute("Buttons")]
		[SerializeField, VerifyNotNull]
		private GameObject playButton;
		[SerializeField, VerifyNotNull]
		private GameObject optionsButton;
		[SerializeField, VerifyNotNull]
		private GameObject achievementsButton;
		[SerializeField, VerifyNotNull]
		private GameObject iapButton;
		[SerializeField, VerifyNotNull]
		private GameObject moreGameButton;
		
		[HeaderAttribute("Achievements")]
		[SerializeField, VerifyNotNull]
		private Image achievementsButtonIcon;
		[SerializeField, VerifyNotNull, Preview(typeof(Sprite))]
		private Sprite gameServicesIcon;
		[SerializeField, VerifyNotNull, Preview(typeof(Sprite))]
		private Sprite gameCenterIcon;
		[SerializeField, VerifyNotNull, Preview(typeof(Sprite))]
		private Sprite gameCircleIcon;
		[SerializeField, VerifyNotNull, Preview(typeof(Sprite))]
		private Sprite defaultAchievementsIcon;
		
		[HeaderAttribute("CorssPromo")]
		[SerializeField, VerifyNotNull]
		private Font fontNormal;
		[SerializeField, VerifyNotNull]
		private Font fontBold;
		[SerializeField, VerifyNotNull]
		private Font fontCounter;
			
		#endregion
	
	
		#region Unity
		
		protected override void Awake()
		{
			base.Awake();
			
			// Added in Awake rather than OnEnable, so toggling the menu does not stack duplicate
			// handlers.
			UGUIEventListener.Get(playButton).onPointerClick += HandlePlayButtonClickEvent;
			UGUIEventListener.Get(achievementsButton).onPointerClick += HandleAchievementsButtonClickEvent;
			UGUIEventListener.Get(optionsButton).onPointerClick += HandleOptionsButtonClickEvent;
			UGUIEventListener.Get(iapButton).onPointerClick += HandleIAPButtonClickEvent;
			UGUIEventListener.Get(moreGameButton).onPointerClick += HandleMoreGamesButtonClickEvent;
			
	        AchievementsManager.OnAuthenticated += HandleAchievementsAuthenticationEvent;
	        
			achievementsButtonIcon.ApplySprite(gameServicesIcon);
			// Both buttons start inactive, so their click handlers cannot fire until something
			// reactivates them.
			moreGameButton.gameObject.SetActive(false);
			iapButton.gameObject.SetActive(false);
		}
		
		protected override void OnEnable()
		{
			base.OnEnable();
			// Paired with the RemoveListener in OnDisable, so the menu only hears reachability
			// events while enabled.
			EventSystem.Instance.AddListener<NetworkReachabilityEvent>(HandleNetworkReachabilityEvent);
		}
		
		private void OnDisable()
		{
			EventSystem.Instance.RemoveListener<NetworkReachabilityEvent>(HandleNetworkReachabilityEvent);
		}
		
		private void Update()
		{
		}
			
		#endregion
			
			
		#region MainMenu
		
		private void HandlePlayButtonClickEvent(GameObject button)
		{
			Tracking.LogStartscreenButtonEvent("Play");
			
			// Locked first so a second press cannot start another transition while the shutter
			// callback is pending.
			SetInteractable(false);
			
			UIShutterMask.Instance.Show(null, () => {
					// MainMenu is removed without animation and HUD activated before the shutter
					// hides; LocalPlayer.Load runs last.
					MonoBehaviourSingleton<MenuManager>.Instance.DeactivateMenuImmediately("MainMenu");
					MonoBehaviourSingleton<MenuManager>.Instance.ActivateMenu("HUD");
					MonoBehaviourSingleton<UIShutterMask>.Instance.Hide();
					LocalPlayer.Instance.Load();
				}, true
			);
		}
		
		private void HandleAchievementsButtonClickEvent(GameObject button)
		{
		  {
		    //调用Activity中的静态函数  
		    AndroidJavaClass jc = new AndroidJavaClass("com.zalnerio.pro.MainActivity"); 
		    // Passes "exit" to the Android activity's static ShowMsg, creating a new
		    // AndroidJavaClass on each click.
		    jc.CallStatic("ShowMsg","exit");
		  }
		}
		
		private void HandleOptionsButtonClickEvent(GameObject button)
		{
			Tracking.LogStartscreenButtonEvent("Options");
			UIOptionsDialog.Instance.Show();
		}
		
		private void HandleIAPButtonClickEvent(GameObject button)
		{
			{
			  //调用Activity中的静态函数  
			  AndroidJavaClass jc = new AndroidJavaClass("com.zalnerio.pro.MainActivity"); 
			  // Same bridge as the achievements handler, but with "more" as the argument.
			  jc.CallStatic("ShowMsg","more");
			}
		}
		
		private void HandleMoreGamesButtonClickEvent(GameObject button)
		{
		}
		
		#endregion
		
		
		#region UI Events
		
		private void HandleNetworkReachabilityEvent(NetworkReachabilityEvent ev)
		{
		}
		
		#endregion
		
		
		#region Achievements & Leaderboards
		
		/// <summary>
		/// The body is empty, so authentication leaves the icon set in Awake unchanged.
		/// </summary>
		private void HandleAchievementsAuthenticationEvent()
		{
		}
		
		#endregion
		
		
		private void InitCrossPromo()
		{

		}
	}
}
