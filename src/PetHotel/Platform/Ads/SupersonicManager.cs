using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PetHotel.Platform.Ads
{
	public class SupersonicManager : MonoBehaviourSingleton<SupersonicManager>
	{
	    public event Action<bool> OnRewardedVideoAvailabilityChanged;
	    Action<bool> OnCustomReward;
	    Action<bool> OnInterstitialClosed;

		[SerializeField] string appKeyGoogle;
		[SerializeField] string appKeyAmazon;
		[SerializeField] string appKeyIOS;

		[SerializeField] bool useRewardedVideos;
		[SerializeField] bool useInterstitials;
		[SerializeField] bool useOfferwall;

		bool rewardedVideoAvailable = false;
		bool interstitialAvailable = false;
		bool offerWallAvailable = false;
	    
		public bool RewardedVideoAvailable
		{
			get
			{
				if (Application.isEditor)
					return debugVideoAvailable;

				return rewardedVideoAvailable && IronSource.Agent.isRewardedVideoAvailable();
			}

			private set
			{
				rewardedVideoAvailable = value;
			}
		}

		public bool OfferwallAvailable
		{
			get
			{
				if (Application.isEditor)
					return debugOfferwallAvailable;

				return offerWallAvailable && IronSource.Agent.isOfferwallAvailable();
			}

			private set
			{
				offerWallAvailable = value;
			}
		}

		public bool InterstitialAvailable
		{
			get
			{
				if (Application.isEditor)
					return debugInterstitialAvailable;

				return interstitialAvailable && IronSource.Agent.isInterstitialReady();
			}

			private set
			{
				interstitialAvailable = value;
			}
		}

		public bool IsPreloadingInterstitial
		{
			get; private set;
		}

		[Header("Debugging (Editor only)")]
		[SerializeField] bool debugVideoAvailable = true;
		[SerializeField] bool debugOfferwallAvailable = true;
		[SerializeField] bool debugInterstitialAvailable = true;

		protected override void OnAwake ()
		{
			base.OnAwake ();

			// Add a component that will listen to IronSource events
		    GameObject g = this.cachedGameObject;
		    g.AddComponent<IronSourceEvents>();
		}

        protected override void OnEnable()
        {
	        base.OnEnable();

	        InitSupersonic();
        }

        private void OnDisable()
        {
	        if (useRewardedVideos)
	        {
		        IronSourceEvents.onRewardedVideoAdOpenedEvent -= HandleRewardedVideoAdOpenedEvent;
		        IronSourceEvents.onRewardedVideoAdClosedEvent -= HandleRewardedVideoAdClosedEvent;
		        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= HandleVideoAvailabilityChangedEvent;
		        IronSourceEvents.onRewardedVideoAdStartedEvent -= HandleRewardedVideoStartEvent;
		        IronSourceEvents.onRewardedVideoAdEndedEvent -= HandleRewardedVideoEndEvent;
		        IronSourceEvents.onRewardedVideoAdRewardedEvent -= HandleRewardedVideoAdRewardedEvent;
		        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= HandleRewardedVideoShowFailEvent;		        
	        }
	        
	        if (useInterstitials)
	        {
		        IronSourceEvents.onInterstitialAdReadyEvent -= HandleInterstitialReadyEvent;
		        IronSourceEvents.onInterstitialAdLoadFailedEvent -= HandleInterstitialLoadFailedEvent;
		        IronSourceEvents.onInterstitialAdShowSucceededEvent -= HandleInterstitialShowSuccessEvent;
		        IronSourceEvents.onInterstitialAdShowFailedEvent -= HandleInterstitialShowFailedEvent;
		        IronSourceEvents.onInterstitialAdClickedEvent -= HandleInterstitialClickedEvent;
		        IronSourceEvents.onInterstitialAdOpenedEvent -= HandleInterstitialOpenEvent;
		        IronSourceEvents.onInterstitialAdClosedEvent -= HandleInterstitialClosedEvent;
	        }

	        if (useOfferwall)
	        {
		        IronSourceEvents.onOfferwallClosedEvent -= HandleOfferwallClosedEvent;
		        IronSourceEvents.onOfferwallOpenedEvent -= HandleOfferwallOpenedEvent;
		        IronSourceEvents.onOfferwallShowFailedEvent -= HandleOfferwallShowFailEvent;
		        IronSourceEvents.onOfferwallAdCreditedEvent -= HandleOfferwallAdCreditedEvent;
		        IronSourceEvents.onGetOfferwallCreditsFailedEvent -= HandleGetOfferwallCreditsFailEvent;
		        IronSourceEvents.onOfferwallAvailableEvent -= HandleOfferwallAvailableEvent;
	        }
        }

        void OnApplicationPause(bool isPaused) 
		{
			IronSource.Agent.onApplicationPause(isPaused);
		}

		void InitSupersonic()
		{
			RewardedVideoAvailable = false;
			InterstitialAvailable = false;
			OfferwallAvailable = false;

			string key = string.Empty;
#if UNITY_ANDROID
			key = appKeyGoogle;
#endif
			if (useRewardedVideos)
			{
				IronSourceEvents.onRewardedVideoAdOpenedEvent += HandleRewardedVideoAdOpenedEvent;
				IronSourceEvents.onRewardedVideoAdClosedEvent += HandleRewardedVideoAdClosedEvent;
				IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += HandleVideoAvailabilityChangedEvent;
				IronSourceEvents.onRewardedVideoAdStartedEvent += HandleRewardedVideoStartEvent;
				IronSourceEvents.onRewardedVideoAdEndedEvent += HandleRewardedVideoEndEvent;
				IronSourceEvents.onRewardedVideoAdRewardedEvent += HandleRewardedVideoAdRewardedEvent;
				IronSourceEvents.onRewardedVideoAdShowFailedEvent += HandleRewardedVideoShowFailEvent;
			}

			if (useInterstitials)
			{
				IronSourceEvents.onInterstitialAdReadyEvent += HandleInterstitialReadyEvent;
				IronSourceEvents.onInterstitialAdLoadFailedEvent += HandleInterstitialLoadFailedEvent;
				IronSourceEvents.onInterstitialAdShowSucceededEvent += HandleInterstitialShowSuccessEvent;
				IronSourceEvents.onInterstitialAdShowFailedEvent += HandleInterstitialShowFailedEvent;
				IronSourceEvents.onInterstitialAdClickedEvent += HandleInterstitialClickedEvent;
				IronSourceEvents.onInterstitialAdOpenedEvent += HandleInterstitialOpenEvent;
				IronSourceEvents.onInterstitialAdClosedEvent += HandleInterstitialClosedEvent;
			}

			if (useOfferwall)
			{
				IronSourceEvents.onOfferwallClosedEvent += HandleOfferwallClosedEvent;
				IronSourceEvents.onOfferwallOpenedEvent += HandleOfferwallOpenedEvent;
				IronSourceEvents.onOfferwallShowFailedEvent += HandleOfferwallShowFailEvent;
				IronSourceEvents.onOfferwallAdCreditedEvent += HandleOfferwallAdCreditedEvent;
				IronSourceEvents.onGetOfferwallCreditsFailedEvent += HandleGetOfferwallCreditsFailEvent;
				IronSourceEvents.onOfferwallAvailableEvent += HandleOfferwallAvailableEvent;
			}

			Debug.Log(string.Format("Calling IronSource Init (appKey: {0}, videos: {1}, interstitials: {2}, offerwall: {3})", key, useRewardedVideos, useInterstitials, useOfferwall));
		    IronSource.Agent.init(key,
			    useRewardedVideos ? IronSourceAdUnits.REWARDED_VIDEO : null,
			    useInterstitials ? IronSourceAdUnits.INTERSTITIAL : null,
			    useOfferwall ? IronSourceAdUnits.OFFERWALL : null);
		}

		public void ValidateIntegration()
		{
			IronSource.Agent.validateIntegration();
		}

		/// <summary>
		/// Shows the rewarded video ad. The Action onComplete receives a boolean that is True if the user has 
		/// watched the full movie, and false if they have exited the video prematurely, or an error has ocurred
		/// (if it was not available, for instance, or the player had no internet connection
		/// </summary>
		public void ShowRewardedVideo(string placementName = null, Action<bool> onComplete = null)
		{
			if (Application.isEditor)
			{
				if (onComplete != null)
					onComplete(debugVideoAvailable);
			}
			else
			{
				if (RewardedVideoAvailable)
				{
					OnCustomReward = onComplete;

					if (placementName != null)
						IronSource.Agent.showRewardedVideo(placementName);
					else
						IronSource.Agent.showRewardedVideo();
				}
				else if (onComplete != null)
				{
					onComplete(false);
				}
			}
		}

		public void ShowOfferwall()
		{
			if (!Application.isEditor && OfferwallAvailable)
			{
				IronSource.Agent.showOfferwall();
			}
		}

		public void PreloadInterstitial()
		{
			if (!Application.isEditor && !IsPreloadingInterstitial && !InterstitialAvailable)
			{
				IsPreloadingInterstitial = true;
				IronSource.Agent.loadInterstitial();
			}
		}

		public IEnumerator PreloadAndShowInterstitial(string placement, Action<bool> onComplete, float waitForSeconds = 0)
		{
			float timer = 0;

			if (!InterstitialAvailable)
				PreloadInterstitial();

			while (timer < waitForSeconds)
			{
				if (InterstitialAvailable)
				{
					ShowInterstitial(placement, onComplete);
					yield break;
				}

				timer += Time.deltaTime;

				yield return null;

			}

			if (InterstitialAvailable)
			{
				ShowInterstitial(placement, onComplete);
				yield break;
			}

			if (onComplete != null)
				onComplete(false);

		}

		/// <summary>
		/// Shows the interstitial ad if it is available. The Action onComplete receives a boolean that is True if the user has 
		/// watched the full movie, and false if they have exited the video prematurely, or an error has ocurred
		/// (if it was not available, for instance, or the player had no internet connection)
		/// </summary>
		public void ShowInterstitial(string placementName = null, Action<bool> onComplete = null)
		{
			if (Application.isEditor)
			{
				if (onComplete != null)
					onComplete(debugInterstitialAvailable);
			}
			else
			{
				if (InterstitialAvailable)
				{
					OnInterstitialClosed = onComplete;

					if (placementName != null)
						IronSource.Agent.showInterstitial(placementName);
					else
						IronSource.Agent.showInterstitial();
				}
				else if (onComplete != null)
				{
					onComplete(false);
				}
			}
		}







		/*
		 * Delegates
		*/

		void HandleRewardedVideoAdOpenedEvent()
		{
			Debug.Log("IronSource.HandleRewardedVideoAdOpenedEvent ()");
			GoogleAnalytics.LogEvent("Rewarded Video", "IronSource Rewarded Video Ad Opened", null, 0);
		}
	    
		void HandleRewardedVideoAdClosedEvent()
		{
			Debug.Log("IronSource.HandleRewardedVideoAdClosedEvent ()");

			// Closed before the rewarded event: the video was not watched to the end.
			if (OnCustomReward != null)
			{
				OnCustomReward(false);
				OnCustomReward = null;
			}

		}

		void HandleRewardedVideoAdRewardedEvent(IronSourcePlacement supersonicPlacement)
		{
			if (supersonicPlacement != null)
			{
				Debug.Log("IronSource.HandleRewardedVideoAdRewardedEvent (" + supersonicPlacement.ToString() + ")");
				Debug.Log(String.Format("{0} rewarding {1}{2}", supersonicPlacement.getPlacementName(),
					supersonicPlacement.getRewardAmount(), supersonicPlacement.getRewardName()));
			}

			GoogleAnalytics.LogEvent("Rewarded Video", "IronSource Rewarded Video Ad Rewarded", null, 0);

			if (OnCustomReward != null)
			{
				OnCustomReward(true);
				OnCustomReward = null;
			}
		}

		void HandleVideoAvailabilityChangedEvent(bool available)
		{
			available &= IronSource.Agent.isRewardedVideoAvailable();
			Debug.Log("IronSource.HandleVideoAvailabilityChangedEvent (" + available + ")");
			RewardedVideoAvailable = available;

			if (OnRewardedVideoAvailabilityChanged != null)
				OnRewardedVideoAvailabilityChanged(available);

		}

		void HandleRewardedVideoStartEvent()
		{
			Debug.Log("IronSource.HandleVideoStartEvent ()");
			AudioManager.Instance.DuckCategory(AudioManager.sfxCategoryId, 0);
			AudioManager.Instance.DuckCategory(AudioManager.musicCategoryId, 0);
		}

		void HandleRewardedVideoEndEvent()
		{
			Debug.Log("IronSource.HandleVideoEndEvent ()");
			AudioManager.Instance.DuckCategory(AudioManager.sfxCategoryId, 1);
			AudioManager.Instance.DuckCategory(AudioManager.musicCategoryId, 1);
		}

		void HandleRewardedVideoShowFailEvent(IronSourceError e)
		{
			Debug.Log("IronSource.HandleRewardedVideoShowFailEvent (" + e.ToString() + ")");

			if (OnCustomReward != null)
			{
				OnCustomReward(false);
				OnCustomReward = null;
			}
		}

		void HandleOfferwallAvailableEvent(bool available)
		{
			Debug.Log("IronSource.HandleOfferwallAvailableEvent (" + available + ")");
			OfferwallAvailable = available;
		}

		void HandleOfferwallOpenedEvent()
		{
			Debug.Log("IronSource.HandleOfferwallOpenedEvent ()");
		}

		void HandleOfferwallAdCreditedEvent(Dictionary<string, object> dict)
		{
			int credits = 0;
			if (int.TryParse((string)dict["credits"], out credits) && credits > 0)
			{
				
			}

		}

		void HandleOfferwallClosedEvent()
		{
			Debug.Log("IronSource.HandleOfferwallClosedEvent ()");

			IronSource.Agent.getOfferwallCredits();
		}

		void HandleOfferwallShowFailEvent(IronSourceError e)
		{
			Debug.Log("IronSource.HandleOfferwallShowFailEvent (" + e.ToString() + ")");
		}

		void HandleGetOfferwallCreditsFailEvent(IronSourceError e)
		{
			Debug.Log("IronSource.HandleGetOfferwallCreditsFailEvent (" + e.ToString() + ")");
		}

		void HandleInterstitialClickedEvent()
		{
			Debug.Log("IronSource.HandleInterstitialClickedEvent ()");
			GoogleAnalytics.LogEvent("Interstitials", "IronSource Interstitial Clicked", null, 0);
		}

		void HandleInterstitialClosedEvent()
		{
			Debug.Log("IronSource.HandleInterstitialClosedEvent ()");
			AudioManager.Instance.DuckCategory(AudioManager.sfxCategoryId, 1);
			AudioManager.Instance.DuckCategory(AudioManager.musicCategoryId, 1);

			if (OnInterstitialClosed != null)
			{
				OnInterstitialClosed(true);
				OnInterstitialClosed = null;
			}
		}

		void HandleInterstitialLoadFailedEvent(IronSourceError e)
		{
			Debug.Log("IronSource.HandleInterstitialLoadFailedEvent (" + e.ToString() + ")");

			// Update flags
			IsPreloadingInterstitial = false;
			InterstitialAvailable = IronSource.Agent.isInterstitialReady();
		}

		void HandleInterstitialOpenEvent()
		{
			Debug.Log("IronSource.HandleInterstitialOpenEvent ()");
			GoogleAnalytics.LogEvent("Interstitials", "IronSource Interstitial Opened", null, 0);
			AudioManager.Instance.DuckCategory(AudioManager.sfxCategoryId, 0);
			AudioManager.Instance.DuckCategory(AudioManager.musicCategoryId, 0);
		}

		void HandleInterstitialReadyEvent()
		{
			Debug.Log("IronSource.HandleInterstitialReadyEvent ()");

			// Update flags
			IsPreloadingInterstitial = false;
			InterstitialAvailable = IronSource.Agent.isInterstitialReady();
		}

		void HandleInterstitialShowFailedEvent(IronSourceError e)
		{
			Debug.Log("IronSource.HandleInterstitialShowFailedEvent (" + e.ToString() + ")");
			AudioManager.Instance.DuckCategory(AudioManager.sfxCategoryId, 1);
			AudioManager.Instance.DuckCategory(AudioManager.musicCategoryId, 1);

			if (OnInterstitialClosed != null)
			{
				OnInterstitialClosed(false);
				OnInterstitialClosed = null;
			}
		}

		void HandleInterstitialShowSuccessEvent()
		{
			Debug.Log("IronSource.HandleInterstitialShowSuccessEvent ()");
		}
	}
}
