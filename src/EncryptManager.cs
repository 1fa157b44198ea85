/*
 * Wraps file streams in Triple DES readers and writers, using a key and IV decoded from base64
 * strings in static fields. ToDecryptorReader decrypts as it reads, and ToEncryptorWriter encrypts
 * as it writes. Both build their transform from the same fields and text encoding, so data written
 * by one can be read back by the other.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// 加密文件管理器。
/// </summary>
public class EncryptManager : ManagerBase
{
    /// <summary>
    /// 实例
    /// </summary>
    public static readonly EncryptManager Instance = new EncryptManager();

    /// <summary>
    /// 构造函数
    /// </summary>
    public EncryptManager()
    {
    }

    private static string desKey = "DES_KEY_BASE64_PLACEHOLDER";
    private static string desIV = "DES_IV_BASE64_PLACEHOLDER";
   /// <summary>
    /// 将文件流转换成解密阅读书写器
    /// </summary>
    /// <param name="pFileStream">文件流</param>
    /// <returns></returns>
    public static StreamReader ToDecryptorReader(FileStream pFileStream)
    {
        // The key must decode to a length Triple DES accepts (16 or 24 bytes) and the IV to 8
        // bytes, or creating the transform throws.
        byte[] keyByes = Convert.FromBase64String(desKey);
        byte[] ivByes = Convert.FromBase64String(desIV);
        TripleDES des = new TripleDESCryptoServiceProvider();
        CryptoStream cs = new CryptoStream(pFileStream, des.CreateDecryptor(keyByes, ivByes), CryptoStreamMode.Read);
        // Encoding.Default depends on the platform, so text written on one system may read back
        // differently on another.
        StreamReader sr = new StreamReader(cs, Encoding.Default);
        return sr;
    }


    /// <summary>
    /// 将文件流转换成加密写入器
    /// </summary>
    /// <param name="pFileStream">文件流</param>
    /// <returns></returns>
    public static StreamWriter ToEncryptorWriter(FileStream pFileStream)
    {
        byte[] keyByes = Convert.FromBase64String(desKey);
        byte[] ivByes = Convert.FromBase64String(desIV);
        TripleDES des = new TripleDESCryptoServiceProvider();
        // The final padded block is written only when the CryptoStream is closed, so callers must
        // dispose the returned writer.
        CryptoStream cs = new CryptoStream(pFileStream, des.CreateEncryptor(keyByes, ivByes), CryptoStreamMode.Write);
        StreamWriter sw = new StreamWriter(cs, Encoding.Default);
        return sw;
    }
}
