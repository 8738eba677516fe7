/*
 * Offers static helpers for AES (Rijndael) in CFB mode with zero padding and a fixed
 * initialization vector, plus MD5 and SHA-1 digests of strings. encryptAES takes its key from the
 * caller and writes progress lines to the given MainPanel. decryptAESs always uses
 * AppContext.InstanceAC.PasswdCrypt, so data round-trips only when those same key bytes were
 * passed to encryptAES.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Security;
using app2.contextContr;

namespace app2.dataManipulation
{
    class CryptoUtils
    {
        static CryptoUtils instance;

        /// <summary>
        /// Creates one shared instance lazily on first access; the helpers below are static and do
        /// not use it.
        /// </summary>
        public static CryptoUtils InstanceCU
        {
            get
            {
                if (instance == null)
                    instance = new CryptoUtils();

                return instance;
            }
        }


        public static byte[] encryptAES(string plainDataStr, byte[] pass, MainPanel mp)
        {

            mp.infoWindowAdd("go for store 2.5");
            RijndaelManaged aes =
                new RijndaelManaged();


            aes.Mode = CipherMode.CFB;
            // Zero padding fills the last block with zero bytes, which decryptAESs trims off; a
            // plaintext that itself ends in '\0' characters loses them too.
            aes.Padding = PaddingMode.Zeros;
            mp.infoWindowAdd("go for store 2.6: "
                + System.Text.Encoding.UTF8.GetBytes("koma_jede").Length + ", " + pass.Length);
            // The key must be a valid AES length of 16, 24 or 32 bytes, or this assignment throws.
            aes.Key = pass;
            mp.infoWindowAdd("go for store 2.7");

            // The 16-character literal gives exactly the 16 bytes the IV needs, and decryptAESs
            // uses the same one.
            aes.IV = System.Text.Encoding.UTF8.GetBytes("1234567890123456");
            mp.infoWindowAdd("go for store 3");
            byte[] plainData =
                System.Text.Encoding.UTF8.GetBytes(plainDataStr);
            mp.infoWindowAdd("go for store 4");
            byte[] encryptedData;
            using (ICryptoTransform encryptor =
                aes.CreateEncryptor())
            {
                mp.infoWindowAdd("go for store 5");
                encryptedData =
                    encryptor.TransformFinalBlock(
                        plainData,
                        0,
                        plainData.Length);
                mp.infoWindowAdd("go for store 6");
            }
            return encryptedData;
        }

        public static string decryptAESs(byte[] encryptedData)
        {

            RijndaelManaged aes =
                new RijndaelManaged();

            aes.Mode = CipherMode.CFB;
            aes.Padding = PaddingMode.Zeros;
            aes.Key = AppContext.InstanceAC.PasswdCrypt;
            aes.IV = System.Text.Encoding.UTF8.GetBytes("1234567890123456");
            byte[] decryptedData;
            using (ICryptoTransform decryptor =
                aes.CreateDecryptor())
            {
                decryptedData =
                    decryptor.TransformFinalBlock(
                        encryptedData,
                        0,
                        encryptedData.Length);

            }
            return System.Text.Encoding.UTF8.GetString(decryptedData, 0, decryptedData.Length).TrimEnd('\0');
        }

        public static byte[] getMD5Hash(string input)
        {
            // Create a new instance of the MD5 object.
            MD5 md5Hasher = MD5.Create();

            // Convert the input string to a byte array and compute the hash.
            byte[] hash = md5Hasher.ComputeHash(Encoding.Default.GetBytes(input));
            // Returns the 16-byte MD5 digest.
            return hash;
        }

        public static byte[] getSHA1Hash(string input)
        {
            byte[] hash;
            // Encoding.Default is the system's ANSI code page, so strings with non-ASCII
            // characters can hash differently under another code page; getMD5Hash does the same.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(input);
            SHA1 sha = new SHA1Managed();
            hash = sha.ComputeHash(bytes);
            
            return hash;

        }
    }
}
