/*
 * Encrypts and decrypts with Rijndael using fixed settings, and hashes strings with MD5 or SHA-1.
 * The string methods convert text to and from UTF-8 and hand off to the raw byte methods. Each raw
 * method builds its own cipher object, so calls share no state. Decryption reverses encryption
 * only because both raw methods set the same mode, padding and IV.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace SecurityLib_AES
{
	public class CryptoUtils
	{
		//note: the key is 16, 24 or 32 bytes; callers give the 16-byte MD5 of a password
		public static byte[] encryptAES (string plainDataStr, byte[] key)
		{
			byte[] originalPlainDataBytes = System.Text.Encoding.UTF8.GetBytes (plainDataStr);
			return encryptAES_raw (originalPlainDataBytes, key);
		}

		public static byte[] encryptAES_raw (byte[] plainData, byte[] key)
		{
			RijndaelManaged myRijndael = new RijndaelManaged ();
			myRijndael.Mode = CipherMode.CFB;
			myRijndael.Padding = PaddingMode.Zeros;
			myRijndael.Key = key;
			// decryptAES_raw sets this same IV, so changing it here alone makes decryption return
			// wrong bytes.
			myRijndael.IV = Encoding.UTF8.GetBytes ("1234567890123456");

			byte[] encryptedPlainData;

			using (ICryptoTransform encryptor = myRijndael.CreateEncryptor()) {
				encryptedPlainData = encryptor.TransformFinalBlock (plainData, 0, plainData.Length);
			}

			return encryptedPlainData;
		}

		public static string decryptAES (byte[] encryptedData, byte[] key)
		{
			byte[] plainRawBytesArr = decryptAES_raw (encryptedData, key);
			string decryptedPlainMessageStr = System.Text.Encoding.UTF8.GetString (plainRawBytesArr, 0, plainRawBytesArr.Length);
			// Removes the zero bytes that padding added to the last block, but also strips NUL
			// characters at either end of the original text.
			return decryptedPlainMessageStr.Trim('\0');
		}

		public static byte[] decryptAES_raw (byte[] encryptedData, byte[] key)
		{

			RijndaelManaged myRijndael = new RijndaelManaged ();
			myRijndael.Mode = CipherMode.CFB;
			myRijndael.Padding = PaddingMode.Zeros;
			myRijndael.Key = key;
			myRijndael.IV = Encoding.UTF8.GetBytes ("1234567890123456");
			byte[] decryptedData;

			using (ICryptoTransform decryptor = myRijndael.CreateDecryptor()) {
				decryptedData = decryptor.TransformFinalBlock (encryptedData, 0, encryptedData.Length);
			}
            
			return decryptedData;
		}

		public static byte[] getMD5Hash(string input)
		{
			var provider = MD5.Create();
			// Digest algorithm converts the byte array of a string into a specific 
			//sequence byte array
			byte[] bytes = provider.ComputeHash(System.Text.Encoding.Default.GetBytes(input));
			return bytes;
		}
        
		public static byte[] getSHA1Hash(string input){
			HashAlgorithm algorithm = new SHA1Managed();

			// Encoding.Default depends on the platform, so non-ASCII input can give different
			// digests on different systems.
			byte[] inputBytes = System.Text.Encoding.Default.GetBytes(input);
			byte[] hash = algorithm.ComputeHash(inputBytes);
			return hash;
		}
	}
}
