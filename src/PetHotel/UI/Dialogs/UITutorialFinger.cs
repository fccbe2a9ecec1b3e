/*
 * Points a tutorial finger at objects. Show places it over one target and plays a tap, and
 * ShowSwipe repeats a drag from one object to another. Both methods convert world positions into
 * points on this dialog's RectTransform and rotate the finger by the given angle. They then cancel
 * any running swipe and any pending timed hide before calling ShowInternal. The swipe runs as a
 * coroutine that moves the finger with a spline tween, and the coroutine and tween handles are
 * kept in fields so CancelSwipeAnimation and Hide can stop them. LateUpdate hides the dialog once
 * the current target is null or destroyed.
 */
using System.Collections;


using UnityEngine;

using elbeRo;
using elbeRo.Extensions;
using elbeRo.UI;
using elbeRo.UI.UGUI;

namespace PetHotel.UI.Dialogs
{
    [AddComponentMenu("PetHotel/UI/Dialogs/UI: Tutorial Finger")]
    public sealed class UITutorialFinger : AbstractDialog<UITutorialFinger>
    {
        [SerializeField]
        [VerifyNotNull]
        private GameObject finger;

        [SerializeField]
        [VerifyNotNull]
        private ParticleSystem effect;

        [SerializeField]
        [VerifyNotNull]
        private GameObject indicator;

        /// <summary>
        /// This is the object the finger points at. Once it is destroyed or set to null, LateUpdate
        /// starts hiding the dialog.
        /// </summary>
        private GameObject currentTarget;
        
        /// <summary>
        /// This is the timed hide started by Show. It is killed on every Show, ShowSwipe and Hide,
        /// so an old timer cannot close a newer hint.
        /// </summary>
        private Coroutine hideCoroutine;

        private Animator fingerAnimator;

        /// <summary>
        /// Fetches the Animator again whenever the cached field is null.
        /// </summary>
        private Animator FingerAnimator
        {
            get
            {
                if (fingerAnimator == null)
                {
                    fingerAnimator = finger.GetComponent<Animator>();
                }
                return fingerAnimator;
            }
        }
        private int tapHash;
        private int swipeStartHash;
        private int swipeEndHash;

        protected override void OnAwake()
        {
            base.OnAwake();
            
            // The trigger hashes are computed once. The swipe-end hash comes from the
            // "SwipeRelease" trigger name.
            tapHash = Animator.StringToHash("Tap");
            swipeStartHash = Animator.StringToHash("SwipeStart");
            swipeEndHash = Animator.StringToHash("SwipeRelease");

            fingerAnimator = finger.GetComponent<Animator>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // Every enable starts with the indicator and the effect hidden.
            indicator.SetActive(false);
            effect.gameObject.SetActive(false);
        }

        private void LateUpdate()
        {
            if (currentTarget)
            {
                
            }
            else if (!IsHiding)
            {
                // The IsHiding check prevents Hide from being called again on every frame while a
                // hide is already in progress.
                Hide();
            }
        }

        /// <summary>
        /// A time of zero or less (the default is -1) keeps the finger up until Hide is called or
        /// the target disappears. A null target is still stored and nothing is shown, so LateUpdate
        /// then hides any finger that is visible.
        /// </summary>
        public void Show(GameObject target, float angle = 34.0f, float time = -1)
        {
            currentTarget = target;

            if (target != null)
            {
                FingerAnimator.SetTrigger(tapHash);
                finger.transform.rotation = Quaternion.Euler(0, 0, angle);

                Vector3 newPos = target.GetWorldCenter().WorldToPointOnRectTransform(target.layer, cachedRectTransform);
                finger.transform.position = newPos;

                // A tap replaces any running swipe, so the swipe's coroutine and tween are stopped
                // first.
                CancelSwipeAnimation();

                if (hideCoroutine != null)
                {
                    hideCoroutine.KillCoroutine();
                    hideCoroutine = null;
                }

                if (time > 0)
                {
                    // For example, a time of 2 hides the finger two seconds later, unless another
                    // Show or Hide kills this timer first.
                    hideCoroutine = Coroutine.WaitForSeconds(time, () => Hide());
                }

                ShowInternal(null);
            }
        }

        /// <summary>
        /// An iterations value of -1 loops until the swipe is cancelled, and n &gt;= 0 plays n+1
        /// passes. When useTargetCenter is false, the end point is the target's transform position
        /// instead of its world center.
        /// </summary>
        public void ShowSwipe(GameObject start, GameObject target, float angle = 34.0f, float time = 1, int iterations = -1, bool useTargetCenter = true)
        {
            currentTarget = target;
            finger.transform.rotation = Quaternion.Euler(0, 0, angle);
            
            Vector3 startPosition = start.GetWorldCenter().WorldToPointOnRectTransform(start.layer, cachedRectTransform);
            Vector3 endPosition = Vector3.zero;

            if (useTargetCenter)
            {
                endPosition = target.GetWorldCenter().WorldToPointOnRectTransform(target.layer, cachedRectTransform);
            }
            else
            {
                endPosition = target.transform.position.WorldToPointOnRectTransform(target.layer, cachedRectTransform);
            }

            finger.transform.position = startPosition;

            CancelSwipeAnimation();

            if (hideCoroutine != null)
            {
                hideCoroutine.KillCoroutine();
                hideCoroutine = null;
            }

            ShowInternal(null);
            
            if (start && target)
            {
                // The handle is stored so CancelSwipeAnimation can kill the loop.
                swipeRoutine = Coroutine.Create(SwipeInternal(startPosition, endPosition, time, iterations));
            }
        }

        private IEnumerator SwipeInternal(Vector3 startPos, Vector3 endPos, float time, int iterations)
        {
            GoSpline spline = new GoSpline(new Vector3[]
            {
                startPos, endPos
            });

            // Counts down and loops while the counter is at least 0. For example, iterations 2
            // runs passes at 2, 1 and 0, which makes three passes. A value of -1 never decrements.
            int currentIteration = iterations;

            while (iterations == -1 || currentIteration >= 0)
            {
                if (iterations >= 0)
                {
                    currentIteration--;
                }
                // Initial Position
                finger.transform.position = startPos;
                // Each pass snaps the finger back to the start, fires release, waits 0.5 s, fires
                // press, waits 0.5 s, and then tweens to the end point.
                FingerAnimator.SetTrigger(swipeEndHash);

                yield return new WaitForSeconds(0.5f);
                FingerAnimator.SetTrigger(swipeStartHash);

                yield return new WaitForSeconds(0.5f);

                // Tween
                fingerTween = Go.to(finger.transform, time, new GoTweenConfig().positionPath(spline).onComplete(t =>
                {
                    FingerAnimator.SetTrigger(swipeEndHash);
                }));

                // Waits for the tween's duration plus one second, so one pass lasts time + 2
                // seconds. With the default time of 1, that is 3 seconds.
                yield return new WaitForSeconds(time + 1.0f);
            }
        }

        private Coroutine swipeRoutine;
        private GoTween fingerTween;

        /// <summary>
        /// Kills every tween on the finger's transform, not only fingerTween. It is public, so a
        /// caller can stop a swipe without hiding the finger.
        /// </summary>
        public void CancelSwipeAnimation()
        {
            if (swipeRoutine != null)
            {
                swipeRoutine.KillCoroutine();
                swipeRoutine = null;
            }
            if (fingerTween != null)
            {
                Go.killAllTweensWithTarget(finger.transform);
                fingerTween = null;
            }
        }

        protected override void UpdateDataInternal()
        {
            
        }

        /// <summary>
        /// Stops the timed hide and the swipe before the base hide, so neither one moves or
        /// re-hides the finger after it is closed.
        /// </summary>
        public override bool Hide(System.Action onComplete = null)
        {
            if (hideCoroutine != null)
            {
                hideCoroutine.KillCoroutine();
                hideCoroutine = null;
            }

            CancelSwipeAnimation();

            return base.Hide(onComplete);
        }

        protected override void PerformDefaultAction()
        {

        }
    }
}
