// Stand-in for the SP_MD5 and SP_Des helpers that Main.CheckSignature uses, written for this game: .NET's MD5 and DES.
using System;
using System.Security.Cryptography;
using System.Text;

public static class SP_MD5
{
	// Lower-case hex MD5 of the UTF-8 text.
	public static string Hash(string text)
	{
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
	}
}

public static class SP_Des
{
	// DES (CBC, key and IV both the 8-byte key) of the UTF-8 text, as upper-case hex.
	public static string Encrypt(string text, string key)
	{
		using (DES des = DES.Create())
		{
			des.Key = Encoding.UTF8.GetBytes(key);
			des.IV = des.Key;
			return Convert.ToHexString(des.EncryptCbc(Encoding.UTF8.GetBytes(text), des.IV));
		}
	}
}
