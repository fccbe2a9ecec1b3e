/*
 * A modal window that also reports whether it is hiding, whether it is active, and whether it uses
 * the back button.
 */
using elbeRo.UI.Menu;

namespace elbeRo.UI
{
  public interface IModalDialog:IWindow
  {
    bool IsHiding { get; }
    bool IsActive { get; }
    bool UseBackButton { get; }
  }
}
