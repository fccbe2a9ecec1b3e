/*
 * Serializable social settings adding a toast placement, which defaults to Top as the first enum
 * value, and an offset of 50.
 */
using System;

namespace elbeRo.Social
{
    [Serializable]
    public class GameServicesSettings : SocialSettings
    {
		public enum ToastPlacement
		{
			Top,
			Bottom,
			Center
		}

		public GameServicesSettings.ToastPlacement toastPlacement;
		public int toastOffset = 50;
    }
}
