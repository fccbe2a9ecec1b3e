/// <summary>
/// A receiver that is notified when a day ends and when a day starts.
/// </summary>
public interface IDayCycleReceiver
{
	void OnDayEnded();
	void OnDayStarted();
}
