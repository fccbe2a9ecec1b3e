/// <summary>
/// General interface to restoring state
/// </summary>
public interface IReset
{

	/// <summary>
	/// Reset this instance.
	/// </summary>
	void DoReset();
}
