/*
 * How a menu is deactivated: not at all, by deactivation, or by hiding.
 */
namespace elbeRo.UI.Menu
{
  public enum MenuDeactivationType
  {
    None,
    Deactivate,
    Hide
  }
}
