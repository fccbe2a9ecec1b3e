/*
 * Runs the end-of-mission summary. It counts the reward up while satisfaction icons pop in one by
 * one, and lets the player take a bonus by watching a rewarded video. Finally it flies coins to
 * the HUD before closing. Show resets the reward text, starts ScoreRoutine and only then calls
 * ShowInternal; rewardCoroutine stays set until the routine ends, and PerformDefaultAction returns
 * at once while it is set. Every tween started by PopInGameObject is tracked in tweenInstances, so
 * OnDisable can destroy the ones still running. OnDisable also stops the coroutine and removes the
 * video-availability subscription that OnEnable added.
 */
namespace PetHotel.UI.Dialogs
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Extensions;
    using GameLogic.Missions;
    using GameLogic.Player;
    using elbeRo;
    using elbeRo.Extensions;
    using PetHotel.UI.Menus.HUD;
    using PetHotel.UI.Menus.MinigameEnclosure;
    using Platform;
    using Platform.Ads;
    using UI.Menus;
    using UnityEngine;
    using UGUI = elbeRo.UI.UGUI;
    using Coroutine = global::Coroutine;

    [AddComponentMenu("PetHotel/UI/Dialogs/UI: MissionFinish Dialog")]
    public sealed class UIMissionFinishDialog : AbstractDialog<UIMissionFinishDialog>
    {
        [SerializeField]
        [VerifyNotNull]
        private GameObject bonusButton;

        [Header("Dynamic Data")]
        [SerializeField]
        [VerifyNotNull]
        private UnityEngine.UI.Image animalPortrait;

        [SerializeField]
        [VerifyNotNull]
        private UnityEngine.UI.Text debriefingTextLabel;

        [SerializeField]
        [VerifyNotNull]
        private UnityEngine.UI.Image ownerPortrait;

        [SerializeField]
        [VerifyNotNull]
        private UnityEngine.UI.Text rewardCreditsText;

        [SerializeField]
        [VerifyNotNull]
        private UnityEngine.UI.Image coinImage;

        [SerializeField]
        [VerifyNotNull]
        [Header("Sound")]
        private AudioObject rewardSound;

        [SerializeField]
        [VerifyNotNull]
        private AudioObject singleRewardSound;

        [SerializeField]
        [VerifyNotNull]
        private AudioObject missionFinishedSound;

        [SerializeField]
        [VerifyNotNull]
        private AudioObject popinSound;

        [SerializeField]
        [VerifyNotNull]
        private GameObject[] satisfactionIcons;

        [SerializeField]
        [VerifyNotNull]
        private GameObject effect;

        [SerializeField]
        [VerifyNotNull]
        private AudioObject coinSound;

        // tween instances, which we need to destroy later on
        private readonly List<AbstractGoTween> tweenInstances = new List<AbstractGoTween>();
        /// <summary>
        /// The mission being summarized. Its reward, satisfaction and bonus multiplier drive the
        /// texts, icons and coin flight.
        /// </summary>
        private MissionRecord currentMission;
        /// <summary>
        /// Non-null while ScoreRoutine is still counting; cleared when the routine ends or in
        /// OnDisable.
        /// </summary>
        private Coroutine rewardCoroutine;

        #region AbstractDialog<UIDialog> Members

        protected override void OnAwake()
        {
            base.OnAwake();
            UGUI.UGUIEventListener.Get(this.bonusButton).onPointerClick += this.HandleBonusButtonClickEvent;
        }

        /// <summary>
        /// Each enable hides every satisfaction icon, so the pop-in sequence starts from none. The
        /// subscription is made only when the manager instance exists, and OnDisable removes it
        /// under the same check.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            if (SupersonicManager.Instance)
            {
                SupersonicManager.Instance.OnRewardedVideoAvailabilityChanged += this.HandleRewardedVideoAvailableChangedEvent;
            }

            for (int i = 0; i < this.satisfactionIcons.Length; ++i)
            {
                this.satisfactionIcons[i].SetActive(false);
            }
        }

        /// <summary>
        /// Stops the score routine and destroys the tracked tweens, so nothing keeps animating or
        /// writing to the labels once the dialog is disabled.
        /// </summary>
        private void OnDisable()
        {
            if (SupersonicManager.Instance)
            {
                SupersonicManager.Instance.OnRewardedVideoAvailabilityChanged -= this.HandleRewardedVideoAvailableChangedEvent;
            }

            if (this.rewardCoroutine != null)
            {
                this.rewardCoroutine.KillCoroutine();
                this.rewardCoroutine = null;
            }

            for (int i = 0; i < this.tweenInstances.Count; ++i)
            {
                this.tweenInstances[i].destroy();
            }

            this.tweenInstances.Clear();
        }

        public void Show(MissionRecord missionRecord, Action onHide)
        {
            AudioManager.Play(this.missionFinishedSound);

            this.currentMission = missionRecord;
            // Starts at zero so the count-up in ScoreRoutine is visible from the first frame.
            this.rewardCreditsText.text = 0.ToCredits();

            this.rewardCoroutine = Coroutine.Create(this.ScoreRoutine(missionRecord));

            // Show AFTER referencing the coroutine - otherwise the score rountine might trigger an immediate EndAndHide!
            this.ShowInternal(onHide);
        }

        protected override void UpdateDataInternal()
        {
            // The bonus button appears only when the manager exists and reports a video ready. The
            // availability event keeps it in sync afterwards.
            this.bonusButton.SetActive(SupersonicManager.Instance && SupersonicManager.Instance.RewardedVideoAvailable);

            this.debriefingTextLabel.text = this.currentMission.GetLocalizedDebriefing();

            // Only the first animal's portrait is shown.
            this.animalPortrait.ApplySprite(this.currentMission.Animals[0].Record.Settings.PortraitImage);
            this.ownerPortrait.ApplySprite(this.currentMission.Owner.Settings.Portrait);
        }

        protected override void PerformDefaultAction()
        {
            // Ignore incoming OKs while still counting up
            if (this.rewardCoroutine != null)
            {
                return;
            }

            // Blocks further clicks while the coins fly, because the dialog closes only when the
            // flight ends.
            this.SetInteractable(false);

            Vector3 fromPosition = this.coinImage.transform.position;
            Vector3 toPosition = UIHUDMenu.Instance.CoinsDisplay.position;

            // Coins fly from the reward coin image to the HUD coin display. The first callback
            // highlights the coin displays on the HUD and on the enclosure. The second closes the
            // dialog through the base default action.
            Coroutine.Create(UICanvas.ShowItemsCollectMessage(this.coinImage.sprite, this.currentMission.GetReward(), null, this.singleRewardSound, fromPosition, toPosition, 0.1f, () =>
            {
                UIHUDMenu.Instance.HighlightCoinDisplay();
                UIMinigameEnclosure.Instance.HighlightCoinDisplay();
            }, () =>
            {
                base.PerformDefaultAction();
            }));

            AudioManager.Play(this.rewardSound);
            // Logs whether the bonus was taken (multiplier above 1) together with the average
            // satisfaction.
            Platform.Tracking.LogMissionFinished(this.currentMission.BonusMultiplier > 1f, this.currentMission.AverageSatisfaction);
        }

        #endregion

        /// <summary>
        /// When the video returns, the multiplier is set to 2 if the video was shown and to 1 if
        /// not. The reward text is then refreshed from the recomputed reward, and the default
        /// action proceeds to the coin flight.
        /// </summary>
        private void HandleBonusButtonClickEvent(GameObject button)
        {
            SupersonicManager.Instance.ShowRewardedVideo("DefaultRewardedVideo", (bool videoShown) =>
                                                                                 {
                                                                                     this.currentMission.BonusMultiplier = videoShown ? 2 : 1;
                                                                                     LocalPlayer.Instance.WatchedRewardedVideo = videoShown;
                                                                                     this.rewardCreditsText.text = this.currentMission.GetReward().ToCredits();
                                                                                     this.PerformDefaultAction();
                                                                                 });
        }


        /// <summary>
        /// Ignores the passed flag and reads the manager's current state instead.
        /// </summary>
        private void HandleRewardedVideoAvailableChangedEvent(bool available)
        {
            this.bonusButton.SetActive(SupersonicManager.Instance.RewardedVideoAvailable);
        }

        /// <summary>
        /// Timing example: with satisfaction 3, the routine first pauses 0.5 seconds. The reward
        /// then counts up over 1.5 seconds while three icons pop in 0.5 seconds apart, so both end
        /// together. Clearing rewardCoroutine at the end is what unlocks PerformDefaultAction.
        /// </summary>
        private IEnumerator ScoreRoutine(MissionRecord mission)
        {
            yield return new WaitForSeconds(0.5f);

            int satisfaction = mission.AverageSatisfaction;
            // Each tick writes the current count and plays the coin sound.
            CounterTools.StartCountUpTime(0, mission.GetReward(), satisfaction * 0.5f, 0, (i) =>
            {
                this.rewardCreditsText.text = i.ToCredits();
                AudioManager.Play(this.coinSound);
            });

            for (int i = 1; i <= satisfaction; ++i)
            {
                GameObject go = this.satisfactionIcons[i - 1];
                // Only the fourth icon keeps wobbling after it lands; the others stay still.
                this.PopInGameObject(go, i == 4, null, this.popinSound);
                yield return new WaitForSeconds(0.5f);
            }

            // Clearing this lets the next default action start the coin flight.
            this.rewardCoroutine = null;
        }

        /// <summary>
        /// Kills the target's running transform tweens and fades its CanvasGroup in if it has one.
        /// It scales the object down from five times its size over 0.5 seconds, then plays the
        /// sound and spawns the optional effect at its position. The object then shakes for 0.1
        /// seconds and, when animated is true, starts an endless ping-pong tilt. Each finite tween
        /// removes itself from tweenInstances on completion, while the endless tilt stays there
        /// until OnDisable destroys it. The scale, shake and tilt ignore time scale.
        /// </summary>
        private void PopInGameObject(GameObject go, bool animated = true, GameObject effectPrefab = null, AudioObject sound = null, Action onComplete = null)
        {
            // Keeps a second pop-in from stacking on a tween still running on the same transform.
            Go.killAllTweensWithTarget(go.transform);
            go.SetActive(true);

            var goCanvasGroup = go.GetComponent<CanvasGroup>();
            if (goCanvasGroup)
            {
                goCanvasGroup.alpha = 0;
                this.tweenInstances.Add(Go.to(goCanvasGroup,
                                    0.5f,
                                    new GoTweenConfig().floatProp("alpha", 1, false).onComplete((t) => { this.tweenInstances.Remove(t); })));
            }

            // Go.from animates from the given scale back to the current local scale.
            this.tweenInstances.Add(Go.from(go.transform,
                    0.5f,
                    new GoTweenConfig().scale(go.transform.localScale * 5f, false)
                                       .setEaseType(GoEaseType.QuadIn)
                                       .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
                                       .onComplete(delegate(AbstractGoTween goTween)
                                                   {
                                                       this.tweenInstances.Remove(goTween);

                                                       AudioManager.Play(sound);

                                                       if (effectPrefab)
                                                       {
                                                           GameObject effectInstance = GameObjectPool.Instantiate(effectPrefab, this.transform);
                                                           effectInstance.transform.position = go.transform.position;
                                                           effectInstance.transform.rotation = go.transform.rotation;
                                                       }

                                                       this.tweenInstances.Add(Go.to(go.transform,
                                                                      0.1f,
                                                                      new GoTweenConfig().shake(Vector3.forward * 15, GoShakeType.Eulers)
                                                                                         .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
                                                                                         .onComplete((shakeTween) =>
                                                                                                     {
                                                                                                         this.tweenInstances.Remove(shakeTween);

                                                                                                         if (animated)
                                                                                                         {
                                                                                                             // The random start delay of up to one second keeps
                                                                                                             // several wobbling objects out of step.
                                                                                                             this.tweenInstances.Add(Go.to(go.transform,
                                                                                                                                           1f,
                                                                                                                                           new
                                                                                                                                           GoTweenConfig().localRotation(Vector3.forward * 15)
                                                                                                                                                          .setDelay(UnityEngine.Random.Range(0.0f,
                                                                                                                                                                                             1.0f))
                                                                                                                                                          .setIterations(-1, GoLoopType.PingPong)
                                                                                                                                                          .setUpdateType(GoUpdateType
                                                                                                                                                              .TimeScaleIndependentUpdate)
                                                                                                                                                          .setEaseType(GoEaseType.QuadInOut)));
                                                                                                         }
                                                                                                     })));

                                                       // Runs when the scale-in ends, without waiting for
                                                       // the shake.
                                                       if (onComplete != null)
                                                       {
                                                           onComplete();
                                                       }
                                                   })));
        }
    }
}
