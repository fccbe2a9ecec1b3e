/*
 * Scene component for one pooled collectible item. UpdateData binds it to a saved record. For an
 * auto-collect record, it also starts a three-second wait whose completion collects the item. A
 * pointer click collects at once. Collecting shows the pickup messages on the UI canvas, hands the
 * record to the local player and returns the object to the pool. OnReturnedToPool clears the
 * record and kills any pending wait.
 */
namespace PetHotel.GameLogic.World
{
    using System.Collections;
    using PetHotel.GameLogic.Items;
    using PetHotel.GameLogic.Player;
    using PetHotel.UI;
    using PetHotel.UI.Menus;
    using PetHotel.UI.Menus.HUD;
    using PetHotel.UI.Menus.MinigameEnclosure;
    using elbeRo;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using Coroutine = global::Coroutine;

    [AddComponentMenu("PetHotel/GameLogic/World/Collectible")]
    public sealed class Collectible : CachedMonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Non-null only while an auto-collect wait is pending; WaitAndCollect and OnReturnedToPool
        /// reset it.
        /// </summary>
        Coroutine collectCoroutine;

        public CollectibleRecord CollectibleRecord { get; private set; }

        public void UpdateData(CollectibleRecord collectibleRecord)
        {
            CollectibleRecord = collectibleRecord;
            if (collectibleRecord.AutoCollect)
            {
                collectCoroutine = Coroutine.Create(WaitAndCollect(3.0f));
                // The callback skips Collect when the pooled object's routine is killed.
                collectCoroutine.OnJobComplete += (wasKilled) => {
                    if (!wasKilled)
                    {
                        Collect();
                    }
                };
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Collect();
        }

        void Collect()
        {
            ItemRecord itemRecord = CollectibleRecord.ItemRecord;

            // The source is the object's world position mapped onto the canvas rect, and the
            // target comes from the item settings; both messages below use the same pair.
            var sourcePosition = cachedGameObject.WorldToPointOnRectTransform(UICanvas.Instance.cachedRectTransform);
            var targetPosition = UICanvas.GetTargetPosition(itemRecord.ItemSettings);

            // Example: a count of 3 and the name Bone give "x3 Bone".
            var description = "x" + itemRecord.Count + " " + itemRecord.GetLocalizedName();

            UICanvas.ShowItemCollectMessage(null, description, itemRecord.ItemSettings.PickSound, null, sourcePosition, targetPosition);

            Coroutine.Create(UICanvas.ShowItemsCollectMessage(itemRecord.ItemSettings.SmallIcon, itemRecord.Count, null, itemRecord.ItemSettings.RewardSound, sourcePosition, targetPosition, 0.1f, () => {
                AbstractMenuSingleton<UIHUDMenu>.Instance.HighlightCollect(itemRecord);
                AbstractMenuSingleton<UIMinigameEnclosure>.Instance.HighlightCollect(itemRecord);
            }));

            // The player is updated before pooling, which comes last because the pooled object may
            // be reused afterwards.
            LocalPlayer.Instance.Collect(CollectibleRecord);

            GameObjectPool.ReturnToPool(cachedGameObject);
        }

        IEnumerator WaitAndCollect(float time)
        {
            yield return new WaitForSeconds(time);
            // Cleared before completion fires, so the pooling that Collect triggers finds no
            // routine left to kill.
            collectCoroutine = null;
        }

        void OnReturnedToPool()
        {
            CollectibleRecord = null;
            if (collectCoroutine != null)
            {
                collectCoroutine.KillCoroutine();
                collectCoroutine = null;
            }
        }
    }
}
