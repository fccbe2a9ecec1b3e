/*
 * Links an AnimalRecord to its scene agent and converts animal events into inventory changes and
 * floating UI feedback. The constructor registers itself on both objects. Item drops add to the
 * local player's inventory and animate from the animal's on-screen position toward a target on the
 * canvas. Satisfaction changes show a signed number beside the icon for the current satisfaction
 * level.
 */
using elbeRo;
using PetHotel.GameLogic.Agent;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Minigames;
using PetHotel.GameLogic.Minigames.Statemachine;
using PetHotel.GameLogic.Player;
using PetHotel.UI;
using PetHotel.UI.Menus;
using PetHotel.UI.Menus.HUD;
using PetHotel.UI.Menus.MinigameEnclosure;
using UnityEngine;

namespace PetHotel.GameLogic.Animals
{
    /// <summary> 
    /// Contains necessary info for each animal
    /// </summary>
    public sealed class AnimalController : AbstractAgentController, IMinigameTarget
    {
        public AnimalController(AnimalRecord record, AbstractAnimalAgent agent) : base(record, agent)
        {
            record.Controller = this;
            // Assigning the agent's controller runs its setter, which reads this record's settings
            // and applies textures. The record therefore needs valid settings before construction.
            agent.Controller = this;
        }

        public AbstractAnimalAgent AnimalAgent
        {
            get
            {
                return (AbstractAnimalAgent)this.Agent;
            }
        }

        /// <summary>
        /// A cast property to the animal stuff on the record
        /// </summary>
        public AnimalRecord AnimalRecord
        {
            get { return (AnimalRecord)this.Record; }
        }

        public override MinigameRuntime CurrentMinigameRuntime { get; set; }
        
        /// <summary>
        /// User can interact with this animal
        /// </summary>
        public bool IsInteractable
        {
            get { return AnimalAgent.IsInteractable; }
            set
            {
                AnimalAgent.IsInteractable = value;
            }
        }
        #region Public functions
        public void DropItem(ItemSettings itemSettings)
        {
            //store the drop in the player inventory
            ItemRecord droppedItem = new ItemRecord(itemSettings);

            LocalPlayer.Instance.Record.AddItem(droppedItem);

            // Builds text such as "x3 " followed by the localized item name when Count is 3.
            string text = "x" + droppedItem.Count + " " + droppedItem.GetLocalizedName();

            // The animation starts at the agent's world position projected onto the UI canvas
            // rectangle.
            Vector3 initialPosition =
                GameObjectExtension.WorldToPointOnRectTransform(
                    AnimalAgent.cachedGameObject, MonoBehaviourSingleton<UICanvas>.Instance.cachedRectTransform);
            Vector3 targetPosition = UICanvas.GetTargetPosition(itemSettings);
            
            UICanvas.ShowItemCollectMessage(null, text, itemSettings.PickSound, null, initialPosition, targetPosition);
            // After the single message, a coroutine animates the item icons. Its callback
            // highlights the collected item in both the HUD and the minigame enclosure menu.
            Coroutine.Create(UICanvas.ShowItemsCollectMessage(itemSettings.SmallIcon, droppedItem.Count, null, droppedItem.ItemSettings.RewardSound, 
                initialPosition, targetPosition, 0.1f, delegate {
                    AbstractMenuSingleton<UIHUDMenu>.Instance.HighlightCollect(droppedItem);
                    AbstractMenuSingleton<UIMinigameEnclosure>.Instance.HighlightCollect(droppedItem);
                }
            ));
        }

        // Method for MonoBehaviours to call the drop item method with a random item
        public void DropRandomItem()
        {
            DropItem(GameSettings.GetRandomItem());
        }

        public void OnAddRemoveSatisfaction(int points, bool added)
        {
            Vector3 initialPosition = GameObjectExtension.WorldToPointOnRectTransform(AnimalAgent.cachedGameObject, MonoBehaviourSingleton<UICanvas>.Instance.cachedRectTransform);
            // The sign comes from points alone: 2 gives "+2", -3 gives "-3", and 0 gives "-0".
            string text = (points <= 0 ? "-" : "+") + Mathf.Abs(points);

            // The icon reflects the record's satisfaction at call time, which is expected to be
            // the level after the change.
            Sprite sprite = GameSettings.GetSatisfactionIcon(this.AnimalRecord.Satisfaction);
            UICanvas.ShowSatisfactionMessage(sprite, text, initialPosition);
        }

        /// <summary>
        /// Lets code write if (controller) as a null test, as the agent's Settings property does.
        /// The true and false operators below apply the same test.
        /// </summary>
        public static implicit operator bool(AnimalController obj)
        {
            return !(obj == null);
        }

        public static bool operator true(AnimalController obj)
        {
            return !(obj == null);
        }

        public static bool operator false(AnimalController obj)
        {
            return obj == null;
        }
        #endregion

        #region Animation functions
        public void GiveTreat(ItemRecord treatItem)
        {
            this.AnimalAgent.GiveTreat(treatItem);
        }

        public void React()
        {
            this.AnimalAgent.React();
        }
        #endregion
    }
}
