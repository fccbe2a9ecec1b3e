/// <summary>
/// Marks a UI element of the studio library (UIBase, PerformanceDisplay).
/// </summary>
public interface IUIBase
{
}
