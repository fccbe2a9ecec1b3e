/*
 * Shows a tutorial popup with an optional picture and a localized message, closed by the OK button
 * or by escape. Show stores the sprite and the message key before calling ShowInternal, so
 * UpdateDataInternal has both when it fills the image and text.
 */
using PetHotel.Extensions;

using UnityEngine;
using UnityEngine.UI;

using elbeRo.Extensions;
using elbeRo.UI;
using elbeRo.UI.UGUI;
using elbeRo;

namespace PetHotel.UI.Dialogs
{
    [AddComponentMenu("PetHotel/UI/Dialogs/UI: Tutorial Dialog")]
    public sealed class UITutorialDialog : AbstractDialog<UITutorialDialog>
    {
        [SerializeField]
        private Image image;

        [SerializeField]
        [VerifyNotNull]
        private Text message;

        [SerializeField]
        [VerifyNotNull]
        private GameObject okButton;

        private string messageLocaId;
        private Sprite sprite;

        protected override void OnAwake()
        {
            base.OnAwake();

            UGUIEventListener.Get(okButton).onPointerClick += HandleOKButtonClickEvent;
        }

        public void Show(Sprite sprite, string messageLocaId)
        {
            this.sprite = sprite;
            this.messageLocaId = messageLocaId;

            ShowInternal(null);
        }

        protected override void UpdateDataInternal()
        {
            if (image)
            {
                // The image is optional. When it is present, it is hidden whenever the sprite is
                // null, because a null Unity object converts to false.
                image.gameObject.SetActive(sprite);
                image.ApplySprite(sprite);
            }

            message.text = Localizer.Get(messageLocaId);
        }

        private void HandleOKButtonClickEvent(GameObject button)
        {
            Hide();
        }

        protected override void HandleEscapeEvent()
        {
            // Simulates an OK click, so escape runs HandleOKButtonClickEvent and hides the dialog
            // exactly as a tap does.
            UGUIEventListener.Get(okButton).OnPointerClick(null);
        }
    }
}
