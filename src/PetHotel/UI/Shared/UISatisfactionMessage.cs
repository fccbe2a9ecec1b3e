/*
 * Plays a short pooled satisfaction popup. It spawns an effect, sets the image and text, moves the
 * whole object 100 units along its up axis over one second, and fades its CanvasGroup during the
 * last quarter second. It plays the default sound and returns itself to the pool when the fade
 * completes. OnReturnedToPool kills both tweens and restores full alpha so the popup can be
 * reused.
 */
namespace PetHotel.UI.Shared {
    using elbeRo;
    using elbeRo.Extensions;
    using UnityEngine;
    using UnityEngine.UI;

    [AddComponentMenu("PetHotel/UI/Shared/UI: Satisfaction Message")]
    public sealed class UISatisfactionMessage : CachedMonoBehaviour {
        #region Fields
        [SerializeField, VerifyNotNull]
        private Image image;

        [SerializeField, VerifyNotNull]
        private Text messageText;

        [SerializeField, VerifyNotNull]
        private GameObject effect;

        [SerializeField, VerifyNotNull]
        private AudioObject defaultSound;

        /// <summary>
        /// Fetched in Awake from this same object, so the prefab needs a CanvasGroup; both the fade
        /// tween and the pool reset go through it.
        /// </summary>
        private CanvasGroup cachedCanvasGroup;
        #endregion Fields

        #region Unity Methods
        /// <summary>
        /// Caches references.
        /// </summary>
        protected override void Awake() {
            base.Awake();
            this.cachedCanvasGroup = this.GetComponent<CanvasGroup>();
        }
        #endregion Unity Methods

        #region Public Methods
        public void DropOut(Sprite sprite, string text) {
            GameObjectPool.Instantiate(this.effect, this.cachedTransform.parent, this.cachedTransform.position);
            this.image.gameObject.SetActive(this.image);
            this.image.ApplySprite(sprite);
            this.messageText.text = text;

            Go.to(this.cachedRectTransform, 1.0f, new GoTweenConfig()
                .anchoredPosition((this.cachedTransform.up * 100.0f), true)
                .setEaseType(GoEaseType.QuadIn));

            // The fade runs from 0.75 s to 1.0 s, ending together with the 1 s move; its
            // completion returns the object to the pool.
            Go.to(this.cachedCanvasGroup, 0.25f, new GoTweenConfig()
                .floatProp("alpha", 0, false)
                .setDelay(0.75f)
                .onComplete(t => {
                    GameObjectPool.ReturnToPool(this.cachedGameObject);
                }));

            AudioManager.Play(this.defaultSound);
        }
        #endregion Public Methods

        #region Pool Methods
        private void OnReturnedToPool() {
            Go.killAllTweensWithTarget(this.cachedTransform);
            Go.killAllTweensWithTarget(this.cachedCanvasGroup);
            this.cachedCanvasGroup.alpha = 1.0f;
        }
        #endregion Pool Methods
    }
}
