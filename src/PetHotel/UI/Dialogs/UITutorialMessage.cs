/*
 * Shows tutorial texts one at a time from a queue. Show fills a pooled Message, optionally clears
 * everything pending, enqueues the message and starts UpdateQueue if it is not already running.
 * UpdateQueue dequeues the next message whenever the dialog's GameObject is inactive, shows it,
 * and starts WaitAndHide for that message's duration. A tap on the background, or escape, runs the
 * current message's callback and hides it, which lets the queue advance. The queue coroutine's
 * handle is cleared when it completes, so a later Show starts the loop again.
 */
using System;
using System.Collections;

using PetHotel.Extensions;

using UnityEngine;
using UnityEngine.UI;

using elbeRo;
using elbeRo.UI;
using elbeRo.UI.UGUI;
using elbeRo.Extensions;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Tutorial;

namespace PetHotel.UI.Dialogs
{
    [AddComponentMenu("DogHotel3D/UI/Tutorial Message")]
    public class UITutorialMessage : AbstractDialog<UITutorialMessage>
    {
        [SerializeField]
        [VerifyNotNull]
        private Text messageText;

        [SerializeField]
        [VerifyNotNull]
        private GameObject background;

        [SerializeField]
        [VerifyNotNull]
        [Header("Sound")]
        private AudioObject sound;

        /// <summary>
        /// A pooled message record. OnReturnedToPool resets every field, so a reused instance
        /// carries no old text or callback.
        /// </summary>
        private class Message : IPoolObject
        {
            public string Text { get; set; }

            public float Time { get; set; }

            public bool Localize { get; set; }

            public bool PlaySound { get; set; }

			public Action Callback { get; set; }

            public void OnReturnedToPool()
            {
                PlaySound = false;
                Time = -1f;
                Text = null;
                Localize = false;
				Callback = null;
            }
        }

        /// <summary>
        /// Counts only the waiting messages, because the message on screen has already been
        /// dequeued.
        /// </summary>
        public bool QueueIsEmpty
        {
            get
            {
                return messageQueue.Count == 0;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // The handler is added here and removed in OnDisable, so taps are only handled while
            // the dialog is enabled.
            UGUIEventListener.Get(background).onPointerClick += HandleBackgroundClicked;
        }
        
        private void OnDisable()
        {
            currentMessage = null;

            UGUIEventListener.Get(background).onPointerClick -= HandleBackgroundClicked;
        }

        private ListQueue<Message> messageQueue = new ListQueue<Message>();
        private Message currentMessage;
		
        private Coroutine updateQueueCoroutine;
        private Coroutine waitCoroutine;

        /// <summary>
        /// The time defaults to 3 seconds, and zero or less keeps the message up until it is
        /// tapped. When cancelAll is set, the queue loop is killed, the current message is hidden
        /// and the queue is emptied before the new message is enqueued.
        /// </summary>
        public void Show(string messageText, bool localize, float time = 3.0f, bool playSound = false, bool cancelAll = false, Action callback = null)
        {
            // Create new Messages
            Message newMessage = ObjectPoolManager.CreateObject<Message>(message =>
            {
                message.Text = messageText;
                message.Time = time;
                message.Localize = localize;
                message.PlaySound = playSound;
				message.Callback = callback;
            });

            // Delete all Messages.
            if (cancelAll)
            {
                if (updateQueueCoroutine != null)
                {
                    updateQueueCoroutine.KillCoroutine();
                }

                Hide();

                messageQueue.Clear();
            }

            messageQueue.Enqueue(newMessage);
			
            // Only one queue loop runs at a time. Further messages simply join the queue it is
            // already draining.
            if (updateQueueCoroutine == null)
            {
                updateQueueCoroutine = Coroutine.Create(UpdateQueue());

                updateQueueCoroutine.OnJobComplete += (wasKilled) =>
                {
                    updateQueueCoroutine = null;
                };
            }
        }

        public override bool Hide(Action onComplete = null)
        {
            if (waitCoroutine != null)
            {
                waitCoroutine.KillCoroutine();
                waitCoroutine = null;
            }

            return base.Hide(onComplete);
        }

        public void CancelAllMessages()
        {
            if (!isHiding)
            {
                Hide();
            }
            messageQueue.Clear();
        }

        protected override void UpdateDataInternal()
        {
            messageText.text = currentMessage.Localize ? Localizer.Get(currentMessage.Text) : currentMessage.Text;
        }

        private IEnumerator UpdateQueue()
        {
            // The loop ends once the queue is empty, and the last message shown keeps running on
            // its own timer.
            while (messageQueue.Count > 0)
            {
                // A message is shown only while the dialog's GameObject is inactive. Otherwise the
                // loop checks again on the next frame.
                if (!cachedGameObject.activeSelf)
                {
                    currentMessage = messageQueue.Dequeue();
                    
                    ShowInternal();
                    // The handle is kept so Hide can cancel this timer when the message is
                    // dismissed early.
                    waitCoroutine = Coroutine.Create(WaitAndHide(currentMessage.Time));
                }

                yield return null;
            }
        }

        private IEnumerator WaitAndHide(float time)
        {
            // Non-positive times keep the message up until it is tapped or hidden.
            if (time <= 0)
            {
                waitCoroutine = null;
                yield break;
            }

            yield return new WaitForSeconds(time);

            // The field is cleared before Hide, so Hide does not kill the coroutine that is
            // calling it.
            waitCoroutine = null;
            Hide();
        }

        private void HandleBackgroundClicked(GameObject go)
        {
            // Taps during a hide are ignored, so one message's callback cannot fire twice.
            if (!isHiding)
            {
                if (currentMessage.Callback != null)
                {
                    currentMessage.Callback();
                }

                Hide();
            }
        }

        protected override void HandleEscapeEvent()
        {
            // Escape simulates a background tap, so it also runs the callback.
            UGUIEventListener.Get(background).OnPointerClick(null);
        }
    }
}
