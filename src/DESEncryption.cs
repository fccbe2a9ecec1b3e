/*
 * Encrypts strings with DES under a key derived from the password and a fresh random IV through
 * Rfc2898DeriveBytes, and reverses that in TryDecrypt. The output is Base64 of the 8-byte IV
 * followed by the ciphertext, so both methods must agree on that layout and on the iteration
 * count.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class DESEncryption : IEncryption
{
	/// <summary>
	/// Both methods derive the key with this count, so changing it makes earlier ciphertexts fail
	/// to decrypt.
	/// </summary>
	private const int iterations = 10;
	private DESCryptoServiceProvider des = new DESCryptoServiceProvider();

	public string Encrypt(string plainText, string password)
	{
		if (plainText == null)
			throw new ArgumentNullException("plainText");

		if (string.IsNullOrEmpty (password))
			throw new ArgumentNullException("password");

		// A new IV per call also serves as the derivation salt, so equal inputs give different
		// outputs.
		des.GenerateIV();
		Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(password, des.IV, iterations);
		byte[] key = pdb.GetBytes(8);
		using(MemoryStream ms = new MemoryStream()) 
		{
			using(CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(key, des.IV), CryptoStreamMode.Write)) 
			{
				// Written straight to ms before any ciphertext, so the IV forms the first 8 bytes.
				ms.Write(des.IV, 0, des.IV.Length);
				byte[] bytesToEncrypt = Encoding.UTF8.GetBytes(plainText);
				cs.Write(bytesToEncrypt, 0, bytesToEncrypt.Length);
				cs.FlushFinalBlock();
				return Convert.ToBase64String(ms.ToArray());
			}
		}
	}

	public bool TryDecrypt (string cipherText, string password, out string plainText)
	{
		if (string.IsNullOrEmpty(cipherText) || string.IsNullOrEmpty(password)) 
		{
			plainText = string.Empty;
			return false;
		}
		
		try 
		{
			byte[] cipherTextBytes = Convert.FromBase64String(cipherText);
			using(MemoryStream ms = new MemoryStream(cipherTextBytes)) 
			{
				byte[] iv = new byte[8];
				// Takes back the IV that Encrypt put first, then the stream continues at the
				// ciphertext.
				ms.Read(iv, 0, iv.Length);
				Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(password, iv, iterations);
				byte[] key = pdb.GetBytes(8);
				using(CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(key, iv), CryptoStreamMode.Read)) 
				{
					using(StreamReader sr = new StreamReader(cs)) 
					{
						plainText = sr.ReadToEnd();
						return true;
					}
				}
			}
		} 
		catch(Exception e) 
		{
			// Bad Base64, a wrong password or corrupt data all end here as false with an empty
			// result.
			Console.WriteLine(e);
			plainText = string.Empty;
			return false;
		}
	}
}
