/// <summary>
/// Encrypts text with a secret; TryDecrypt reports success through its bool result.
/// </summary>
public interface IEncryption
{
    string Encrypt(string plainText, string secret);
    bool TryDecrypt(string cipherText, string secret, out string plainText);
}
