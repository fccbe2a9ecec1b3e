/*
 * Checks that RuntimePlayerSettings reads the names from its resource asset and that Get returns
 * the given default for an absent key.
 */
using elbeRo;
using Xunit;

public class RuntimePlayerSettingsTests
{
	[Fact]
	public void ReadsThePlayerSettingsAssetFromResources()
	{
		Assert.Equal("Game", RuntimePlayerSettings.ProductName);
		Assert.Equal("elbeRo", RuntimePlayerSettings.CompanyName);
		Assert.False(RuntimePlayerSettings.HasKey("googleLicenseKey"));
		Assert.Equal("none", RuntimePlayerSettings.Get("googleLicenseKey", "none"));
	}
}
