/// <summary>
/// An event that EventSystem dispatches by its runtime type.
/// </summary>
public interface IEvent
{
}
