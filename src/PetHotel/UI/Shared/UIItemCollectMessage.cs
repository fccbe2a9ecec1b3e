/*
 * Animates a pooled item collect popup: the image flies along a curved spline from a start point
 * to a target point while the text drifts upward, then both fade out and the object returns itself
 * to the pool. Awake records the rest positions of the image and the text. OnReturnedToPool uses
 * them to reset the popup and kills any leftover tweens before reuse. DropOut starts every tween
 * at once. The text fade's completion plays the end sound, runs the caller's callback and hands
 * the object back to the pool. UICanvas.ShowItemCollectMessage spawns these popups and calls
 * DropOut right away.
 */
namespace PetHotel.UI.Shared
{
    using elbeRo;
    using elbeRo.Extensions;
    using UnityEngine;
    using UnityEngine.UI;

    [AddComponentMenu("PetHotel/UI/Shared/UI: Item Collect Message")]
    public sealed class UIItemCollectMessage : CachedMonoBehaviour
    {
        #region Editor
        [SerializeField, VerifyNotNull]
        private Image image;

        [SerializeField, VerifyNotNull]
        private Text messageText;

        [SerializeField, VerifyNotNull]
        private GameObject effect;
        #endregion Editor

        /// <summary>
        /// Captured once in Awake; the tweens move the image and text away from these local
        /// positions, and OnReturnedToPool puts them back.
        /// </summary>
        private Vector3 initialImagePosition;
        private Vector3 initialLabelPosition;

        /// <summary>
        /// Passed to RandomRange to scale how far the path's middle control point is pushed along
        /// the normal; the sign decides the side the path bends toward.
        /// </summary>
        [SerializeField]
        private MinMaxFloat curve = new MinMaxFloat(-1.0f, 0.0f);

        /// <summary>
        /// Distance the text moves along this object's up axis, applied relative to its current
        /// anchored position.
        /// </summary>
        [SerializeField]
        private float messageUpMovement = 100.0f;

        /// <summary>
        /// Seconds for the image path tween; both fades start at 75% of it and last 25%, so with
        /// 1.0 they run from 0.75 s to 1.0 s.
        /// </summary>
        [SerializeField]
        private float pathTime = 1.0f;

        [SerializeField]
        private GoEaseType pathEaseType = GoEaseType.QuadIn;

        #region Unity Methods
        protected override void Awake()
        {
            base.Awake();

            this.initialImagePosition = this.image.transform.localPosition;
            this.initialLabelPosition = this.messageText.transform.localPosition;
        }
        #endregion Unity Methods

        #region Public Methods
        public void DropOut(Sprite sprite, string text,
                            Vector3 from, Vector3 to,
                            AudioObject collectSound = null, AudioObject endSound = null,
                            System.Action onCompleted = null) {

            // The burst effect is spawned at the start point under the same parent and is not
            // tracked or returned by this component.
            GameObjectPool.Instantiate(this.effect, this.cachedTransform.parent, from);
            this.image.ApplySprite(sprite);
            // Hides the image when no sprite is given, so a text-only popup still works.
            this.image.gameObject.SetActive(sprite != null);
            this.messageText.text = text;
            this.cachedTransform.position = from;

            // Example: from (0,0,0) to (4,0,0) gives direction (1,0,0); crossed with forward this
            // gives normal (0,-1,0), perpendicular to the path in the screen plane. control2 is
            // then (0.5,0,0), half a unit along the path rather than at its midpoint.
            Vector3 direction = (to - from).normalized;
            Vector3 normal = Vector3.Cross(direction, Vector3.forward).normalized;
            Vector3 control2 = from + direction * 0.5f;

            // Start and end each appear twice around the single bent point; with a random value of
            // -1 in the example above, the middle point becomes (0.5,1,0).
            Vector3[] path = new Vector3[5] { from, from, control2 + normal * curve.RandomRange(), to, to };
            GoSpline line = new GoSpline(path);

            Go.to(this.image.transform, this.pathTime, new GoTweenConfig()
                .positionPath(line)
                .setEaseType(this.pathEaseType));

            Go.to(this.image, this.pathTime * 0.25f, new GoTweenConfig()
                .colorProp("color", new Color(this.image.color.r,
                                              this.image.color.g,
                                              this.image.color.b, 0.0f))
                .setDelay(this.pathTime * 0.75f));

            // The text move lasts a fixed 1 s whatever pathTime is and starts after a quarter of
            // pathTime.
            Go.to(this.messageText.rectTransform, 1.0f, new GoTweenConfig()
                .setDelay(this.pathTime * 0.25f)
                .anchoredPosition(this.cachedTransform.up * this.messageUpMovement, true));

            // This fade is the cleanup point: the end sound plays, onCompleted runs, and the popup
            // goes back to the pool.
            Go.to(this.messageText, this.pathTime * 0.25f, new GoTweenConfig()
                .setDelay(this.pathTime * 0.75f)
                .colorProp("color", new Color(this.messageText.color.r,
                                              this.messageText.color.g,
                                              this.messageText.color.b, 0.0f))
                .onComplete(t => {
                    if (endSound) AudioManager.Play(endSound);

                    if (onCompleted != null) onCompleted();

                    GameObjectPool.ReturnToPool(this.cachedGameObject);
                }));

            // The collect sound plays as soon as the tweens start; the end sound plays only when
            // the fade completes.
            if (collectSound) AudioManager.Play(collectSound);
        }
        #endregion Public Methods

        #region Pool Methods
        /// <summary>
        /// Kills the tweens on both the transforms and the components, because each was the target
        /// of a different tween. It then restores the positions and full alpha so the next DropOut
        /// starts from a visible, resting state.
        /// </summary>
        private void OnReturnedToPool() {
            Go.killAllTweensWithTarget(this.image.transform);
            Go.killAllTweensWithTarget(this.image);
            this.image.transform.localPosition = this.initialImagePosition;
            this.image.color = new Color(this.image.color.r, this.image.color.g, this.image.color.b, 1.0f);

            Go.killAllTweensWithTarget(this.messageText.transform);
            Go.killAllTweensWithTarget(this.messageText);
            this.messageText.transform.localPosition = this.initialLabelPosition;
            this.messageText.color = new Color(this.messageText.color.r, this.messageText.color.g, this.messageText.color.b, 1.0f);
        }
        #endregion Pool Methods
    }
}
