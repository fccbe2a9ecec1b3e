/*
 * Shows a localized headline and message with a row of buttons built at runtime from label/action
 * pairs. Show stores the pairs and the localization ids, then calls ShowInternal. Its refresh
 * step, UpdateDataInternal, returns the previous buttons to the pool and clones one pooled button
 * per pair under the layout group. It also records each clone with its action, so a click hides
 * the dialog and then runs the action stored for the clicked clone.
 */
namespace PetHotel.UI.Dialogs
{
    using System;
    using System.Collections.Generic;
    using elbeRo;
    using UnityEngine;
    using UnityEngine.UI;
    using UGUI = elbeRo.UI.UGUI;

    [AddComponentMenu("PetHotel/UI/Dialogs/UI: MessageBox Dialog")]
    public class UIMessageBoxDialog : AbstractDialog<UIMessageBoxDialog>
    {
        [Header("Dynamic Data")]
        [SerializeField]
        [VerifyNotNull]
        private Text headlineText;

        [SerializeField]
        [VerifyNotNull]
        private Text messageText;

        // the button prefab
        [SerializeField]
        [Tooltip("The button prefab")]
        [VerifyNotNull]
        private GameObject buttonPrefab;

        // the grid which will be used to display all buttons
        [SerializeField]
        [Tooltip("the grid which will be used to display all buttons")]
        [VerifyNotNull]
        private LayoutGroup buttonLayoutGroup;

        /// <summary>
        /// Maps each live button clone to the action it runs. The click handler looks the action up
        /// by the clicked GameObject, and CleanUp empties the map.
        /// </summary>
        private Dictionary<GameObject, Action> buttonInstances = new Dictionary<GameObject, Action>();

        private ButtonCallback[] currentButtons; // Label | Action

        private string currentHeadlineLocaId;

        private string currentTextLocaId;

        #region AbstractDialog<UIMessageBoxDialog> Members
        protected override void OnAwake()
        {
            base.OnAwake();
            // The template is deactivated so it never shows among the buttons. Clones made from it
            // start inactive and are switched on one by one.
            this.buttonPrefab.SetActive(false);
        }

        public void Show(string headlineLocaId, string textLocaId, params ButtonCallback[] buttons)
        {
            this.currentButtons = buttons;
            this.currentHeadlineLocaId = headlineLocaId;
            this.currentTextLocaId = textLocaId;
            this.ShowInternal();
        }

        /// <summary>
        /// Rebuilds from scratch on every refresh, so refreshing twice does not double the buttons.
        /// An empty button list leaves no buttons.
        /// </summary>
        protected override void UpdateDataInternal()
        {
            // Clean up first
            this.CleanUp();

            // Create some buttons and deal with them
            if (this.buttonPrefab != null)
            {
                int numButtons = this.currentButtons.Length;
                for (int i = 0; i < numButtons; ++i)
                {
                    ButtonCallback currentButton = this.currentButtons[i];
                    // Falls back to the dialog's own transform when no layout group is assigned.
                    GameObject buttonInstance = GameObjectPool.Instantiate(this.buttonPrefab, this.buttonLayoutGroup == null ? this.transform : this.buttonLayoutGroup.transform);
                    buttonInstance.SetActive(true);

                    Text text = buttonInstance.GetComponentInChildren<Text>();
                    if (text != null)
                    {
                        text.text = Localizer.Get(currentButton.Label);
                    }

                    var eventListener = UGUI.UGUIEventListener.Get(buttonInstance);
                    eventListener.onPointerClick += this.HandleButtonClickedEvent;
                    eventListener.Interactable = true;

                    // Indexer assignment rather than Add, so a clone the pool hands back under an
                    // existing key simply gets its new action.
                    this.buttonInstances[buttonInstance] = currentButton.Callback;
                }
            }

            this.headlineText.text = Localizer.Get(this.currentHeadlineLocaId);
            this.messageText.text = Localizer.Get(this.currentTextLocaId);
        }
        #endregion

        /// <summary>
        /// Hides first and runs the action afterwards, so the action can open this dialog again. An
        /// unknown object or a null action only hides.
        /// </summary>
        private void HandleButtonClickedEvent(GameObject go)
        {
            this.Hide();

            Action buttonCallback;
            if (this.buttonInstances.TryGetValue(go, out buttonCallback) && buttonCallback != null)
            {
                buttonCallback();
            }
        }

        private void HandleCloseButtonClicked(GameObject go)
        {
            this.Hide();
        }

        /// <summary>
        /// Returns every clone to the pool before clearing. Clearing first would lose the
        /// references needed to return them.
        /// </summary>
        private void CleanUp()
        {
            foreach (KeyValuePair<GameObject, Action> instance in this.buttonInstances)
            {
                GameObjectPool.ReturnToPool(instance.Key);
            }

            this.buttonInstances.Clear();
        }

        #region Nested type: ButtonCallback
        /// <summary>
        /// Pairs a localization id, used as the button label, with the action run on click. Both
        /// are fixed once constructed.
        /// </summary>
        public class ButtonCallback
        {
            public string Label { get; private set; }

            public Action Callback { get; private set; }

            public ButtonCallback(string label, Action callback)
            {
                this.Label = label;
                this.Callback = callback;
            }
        }
        #endregion
    }
}
