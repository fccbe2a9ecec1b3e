// Stands in for the Google Play Games plugin (not in the tree): the BasicApi types the plugin's interfaces in src/ name
// (status codes, player statistics, events). Nothing here calls their members.
namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes
	{
		Success = 0,
		SignInRequired = 4,
		NetworkError = 7,
		InternalError = 8,
		Timeout = 15
	}

	public enum ResponseStatus
	{
		Success = 1,
		SuccessWithStale = 2,
		LicenseCheckFailed = -1,
		InternalError = -2,
		NotAuthorized = -3,
		VersionUpdateRequired = -4,
		Timeout = -5
	}

	public class PlayerStats
	{
	}
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent
	{
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	internal abstract class PlatformConfiguration
	{
	}
}
