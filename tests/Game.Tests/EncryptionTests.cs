/*
 * Checks that DESEncryption decrypts only with the same secret, and that empty input fails and
 * gives an empty string.
 */
using Xunit;

public class EncryptionTests
{
	[Fact]
	public void DesRoundTripsThroughIEncryptionAndRejectsWrongSecret()
	{
		IEncryption encryption = new DESEncryption();
		string cipher = encryption.Encrypt("{\"coins\":120}", "secret");
		Assert.NotEqual("{\"coins\":120}", cipher);

		string plain;
		Assert.True(encryption.TryDecrypt(cipher, "secret", out plain));
		Assert.Equal("{\"coins\":120}", plain);

		// A wrong secret may fail or give other text, but it must never give back the plain text.
		Assert.False(encryption.TryDecrypt(cipher, "other", out plain) && plain == "{\"coins\":120}");
		Assert.False(encryption.TryDecrypt("", "secret", out plain));
		Assert.Equal(string.Empty, plain);
	}
}
