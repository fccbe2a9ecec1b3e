/*
 * Singleton canvas that spawns pooled message popups under its own transform. The static helpers
 * reach the object through Instance, so a UICanvas must exist before any of them is called.
 * ShowItemCollectMessage and ShowSatisfactionMessage take a prefab from the pool, force it active
 * and hand off to the popup's DropOut. ShowItemsCollectMessage is a coroutine that repeats the
 * single collect message at a fixed interval. GetTargetPosition picks the on-screen spot a
 * collected item flies to.
 */
namespace PetHotel.UI {
    using GameLogic.Items;
    using AssetBundles;
    using elbeRo.Extensions;
    using System.Collections;
    using UnityEngine;
    using elbeRo;
    using UI.Shared;
    using Menus;
    using Menus.MinigameEnclosure;
    using PetHotel.UI.Menus.HUD;

    /// <summary>
    /// Custom canvas that handles and shows all kind of
    /// important messages in particular to its current state.
    /// </summary>
    [AddComponentMenu("PetHotel/UI/UI: Canvas")]
    public sealed class UICanvas : MonoBehaviourSingleton<UICanvas> {
        /// <summary>
        /// Made inactive in OnAwake, so each pooled instance is activated explicitly after it is
        /// taken from the pool.
        /// </summary>
        [SerializeField, VerifyNotNull]
        private GameObject collectMessagePrefab;

        [SerializeField, VerifyNotNull]
        private GameObject satisfactionPrefab;

        /// <summary>
        /// Disables the prefab that is used
        /// to instantiate new collect messages.
        /// </summary>
        protected override void OnAwake() {
            base.OnAwake();
            this.collectMessagePrefab.SetActive(false);
        }

        /// <summary>
        /// Checks the item's components in the order coin, food, treat and uses the first match; an
        /// item with none of them flies to the canvas's top-left viewport corner (0,1).
        /// </summary>
        public static Vector3 GetTargetPosition(ItemSettings item) {
            if (item.GetComponent<CoinComponent>()) {
                return AbstractMenuSingleton<UIHUDMenu>.Instance.CoinsDisplay.transform.position;
            } else if (item.GetComponent<FoodComponent>()) {
                return AbstractMenuSingleton<UIMinigameEnclosure>.Instance.FoodImage.transform.position;
            } else if (item.GetComponent<TreatComponent>()) {
                return AbstractMenuSingleton<UIMinigameEnclosure>.Instance.TreatImage.transform.position;
            }

            return Instance.cachedRectTransform.ViewportPointToWorldPoint(new Vector2(0.0f, 1.0f));
        }

        public static void ShowItemCollectMessage(Sprite sprite, string text, AudioObject sound, AudioObject endSound, Vector3 from, Vector3 to, System.Action onCompleted = null) {
            var instance = GameObjectPool.Instantiate(
                Instance.collectMessagePrefab,
                Instance.cachedTransform,
                from,
                localScale: Instance.collectMessagePrefab.transform.localScale);

            // make sure the instance is enabled
            instance.SetActive(true);

            // Assumes the prefab carries a UIItemCollectMessage; DropOut then sets the text, the
            // sprite and the animation.
            var messageUI = instance.GetComponent<UIItemCollectMessage>();
            messageUI.DropOut(sprite, text, from, to, sound, endSound, onCompleted);
        }

        public static IEnumerator ShowItemsCollectMessage(Sprite sprite, int count, AudioObject sound, AudioObject endSound, Vector3 from, Vector3 to, float interval = 0.25f, System.Action onUpdate = null, System.Action onCompleted = null) {
            // The popup count grows with count to the power two thirds, rounded up: 1 gives 1, 8
            // gives 4, 27 gives 9, and 100 gives 22. A count of 0 gives 0, which skips the loop so
            // onCompleted runs at once.
            int numItems = Mathf.CeilToInt(Mathf.Pow(count, 0.6666667f));

            for (int i = 0; i < numItems; i++) {
                // Each popup shows no text. onUpdate fires once per popup when its animation ends,
                // so some calls can come after onCompleted, which runs right after the last wait.
                ShowItemCollectMessage(sprite, null, sound, endSound, from, to, () => {
                    if (onUpdate != null) {
                        onUpdate();
                    }
                });

                // The wait also follows the last spawn, so the coroutine lasts numItems times
                // interval.
                yield return new WaitForSeconds(interval);
            }

            if (onCompleted != null) {
                onCompleted();
            }
        }

        public static void ShowSatisfactionMessage(Sprite sprite, string text, Vector3 position) {
            var instance = GameObjectPool.Instantiate(Instance.satisfactionPrefab, Instance.cachedTransform, position,
                localScale: Instance.satisfactionPrefab.transform.localScale);

            // make sure the instance is enabled
            instance.SetActive(true);

            var messageUI = instance.GetComponent<UISatisfactionMessage>();
            // Sets the position again on the component's own transform; DropOut spawns its effect
            // at this position.
            messageUI.cachedTransform.position = position;
            messageUI.DropOut(sprite, text);
        }
    }
}
