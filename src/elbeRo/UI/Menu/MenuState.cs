/*
 * Menu lifecycle: deactivated or active, with pending states for moving between the two.
 */
namespace elbeRo.UI.Menu
{
  public enum MenuState
  {
    Deactivated,
    PendingDeactivation,
    Active,
    PendingActivation
  }
}
