/*
 * Keeps the per-platform banner and interstitial ad unit ids set in the Inspector, and offers an
 * interstitial coroutine that waits one frame and then invokes its completion callback. A separate
 * coroutine clears interstitialTimerReady for interstitialDelay seconds and then sets it again,
 * which acts as a cooldown flag between interstitials.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PetHotel.Platform.Ads
{
	public class AdsManager : MonoBehaviourSingleton<AdsManager>
	{
		[Header("Banners")]
		[SerializeField] string iOSBannerAdUnitId;
		[SerializeField] string googleBannerAdUnitId;
		[SerializeField] string amazonBannerAdUnitId;

		[Header("Interstitials")]
		[SerializeField] string iOSInterstitialAdUnitId;
		[SerializeField] string googleInterstitialAdUnitId;
		[SerializeField] string amazonInterstitialAdUnitId;

		bool hasInterstitial = false;
		bool requestingInterstitial = false;
		bool displayingInterstitial = false;

		[SerializeField]
		[Tooltip("The minimum time between two interstitials in seconds")]
		float interstitialDelay = 120;
		bool interstitialTimerReady = true;

		public float InterstitialDelay { get { return interstitialDelay; } }

		public void PreloadInterstitial(bool test = false)
		{
			
		}
		
		public IEnumerator ShowInterstitial(Action onComplete, bool useDelayTimer = false, float waitForSeconds = 0)
		{
			// Yielding null puts off the callback by one frame, so onComplete never runs in the
			// same frame that the caller started the coroutine.
			yield return null;

			if (onComplete != null)
				onComplete();
		}

		IEnumerator WaitForNextInterstitial()
		{
			interstitialTimerReady = false;
			// WaitForSeconds counts scaled time, so with the default of 120 the flag stays false
			// for two minutes of game time.
			yield return new WaitForSeconds(interstitialDelay);
			interstitialTimerReady = true;
		}
	}
}
