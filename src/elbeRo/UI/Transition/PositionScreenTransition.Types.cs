/*
 * The four screen directions a screen transition can slide toward.
 */
namespace elbeRo.UI.Transition 
{
	public partial class PositionScreenTransition : AbstractTransformTransition
	{
		#region Types

		public enum ScreenDirection
		{
			Left,
			Right,
			Up,
			Down
		}

		#endregion
	}
}
