/*
 * Pointer event kinds: click, gazed at, press, up, down, enter and exit.
 */
namespace elbeRo.UI.UGUI
{
    public enum UGUIEventType
    {
        OnPointerClick,
        OnGazedAt,
        OnPointerPress,
        OnPointerUp,
        OnPointerDown,
        OnPointerEnter,
        OnPointerExit
    }
}
