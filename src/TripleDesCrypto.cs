/*
 * Encrypts and decrypts UTF-16 text with TripleDES using a key derived from a passphrase.
 * CreateTripleDes hashes the passphrase bytes with MD5 to get a 16-byte key and sets an IV of zero
 * bytes. Encrypt returns raw cipher bytes, while Decrypt expects Base64 text, so output must be
 * Base64-encoded before decrypting.
 */
using System;
using System.Security.Cryptography;
using System.Text;

internal class TripleDesCrypto
{

    public static TripleDES CreateTripleDes(string key)
    {
        MD5 md5 = new MD5CryptoServiceProvider();

        TripleDES tripleDes = new TripleDESCryptoServiceProvider();
        tripleDes.Key = md5.ComputeHash(Encoding.Unicode.GetBytes(key));

        // BlockSize is in bits, so 64 / 8 gives an 8-byte IV.
        tripleDes.IV = new byte[tripleDes.BlockSize / 8];

        return tripleDes;
    }
    public static byte[] Encrypt(string plainText, string key)
    {
        TripleDES tripleDes = CreateTripleDes(key);

        ICryptoTransform encryptor = tripleDes.CreateEncryptor();

        byte[] plainBytes = Encoding.Unicode.GetBytes(plainText);

        return encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
    }
    public static string Decrypt(string cypherText, string key)
    {
        byte[] cypherBytes = Convert.FromBase64String(cypherText);

        TripleDES tripleDes = CreateTripleDes(key);

        ICryptoTransform decryptor = tripleDes.CreateDecryptor();

        byte[] plainBytes = decryptor.TransformFinalBlock(cypherBytes, 0, cypherBytes.Length);

        return Encoding.Unicode.GetString(plainBytes);
    }
}
