/*
 * Swaps a UISprite to a configured image on selected pointer events and otherwise restores the
 * sprite's original atlas, name and color. Awake captures the original look and, if no target is
 * set, uses the sprite on the same object. Each event handler maps to a trigger flag and calls
 * CheckAndApplySprite, which applies the image only when that flag is enabled in the mask.
 * Disabling the object and returning it to the pool both restore the original look.
 */
using UnityEngine;

namespace elbeRo
{
    [AddComponentMenu("ELBERO/UI/UISwitchSprite")]
    public class UISwitchSprite : CachedMonoBehaviour
	{
		/// <summary>
		/// Flag bits let several triggers be enabled at once; for example, OnPress|OnEnter = 5.
		/// </summary>
		[System.Flags]
		public enum Type
		{
            OnPress     = 1 << 0,
            OnRelease   = 1 << 1,
            OnEnter     = 1 << 2,
            OnLeave     = 1 << 3,
            OnDrag      = 1 << 4,
		}
		
		[SerializeField]
		UISprite target;
        [SerializeField]
        SerializedSprite image;
        [SerializeField]
        bool makePixelPerfect = false;
        [SerializeField]
        bool keepAspectRatio = false;
		[SerializeField][EnumFlagMask]
		Type type = Type.OnPress;
		
		UIAtlas initialAtlas = null;
		string initialSpriteName = string.Empty;
		Color initialColor = Color.white;
		
		protected override void Awake()
		{
			base.Awake();

            if (!target)
            {
				target = GetComponent<UISprite>();
			}

            if (target)
            {
                // Save back restore data
				initialAtlas = target.atlas;
                initialSpriteName = target.spriteName;
				initialColor = target.color;
			}
		}

		void OnDisable()
		{
            if (target)
            {
                target.atlas = initialAtlas;
				target.spriteName = initialSpriteName;
                target.color = initialColor;
			}
		}
		
        protected virtual void OnPress(bool pressed)
		{
            if (pressed)
            {
				CheckAndApplySprite(Type.OnPress);
            }
            else
            {
				// Both checks run on release and the second one decides the final look; with only
				// OnPress set, release restores the original sprite.
				CheckAndApplySprite(Type.OnRelease);
				CheckAndApplySprite(Type.OnEnter);
			}
		}

        protected virtual void OnHover(bool hover)
		{
            if (hover)
            {
				CheckAndApplySprite(Type.OnEnter);
            }
            else
            {
				CheckAndApplySprite(Type.OnLeave);
			}
		}

        protected virtual void OnDragOver()
		{
			CheckAndApplySprite(Type.OnEnter);
		}

        protected virtual void OnDrag()
		{
			CheckAndApplySprite(Type.OnDrag);
		}

        protected virtual void OnDragOut()
		{
			CheckAndApplySprite(Type.OnLeave);
		}
		
		void CheckAndApplySprite(Type type)
        {
            if (target)
            {
                // Every bit of the trigger must be set in the mask; for example, mask 5 matches
                // OnEnter (4) but not OnRelease (2).
                if ((this.type & type) == type)
                {
                    target.ApplySerializedSprite(image, makePixelPerfect, keepAspectRatio);
                }
                else
                {
					target.atlas = initialAtlas;
                    target.spriteName = initialSpriteName;
					target.color = initialColor;
				}
			}
		}
		
		void OnReturnedToPool()
		{
			// restore to default
            if (target)
            {
				target.atlas = initialAtlas;
                target.spriteName = initialSpriteName;
				target.color = initialColor;
			}
		}
	}
}
