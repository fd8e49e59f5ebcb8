/*
 * Hashes strings with MD5 and encrypts or decrypts strings and byte arrays with Rijndael under a
 * password. Both directions derive the key and initialization vector the same way, so output from
 * Encrypt decrypts with Decrypt and the same key. The string forms use UTF-8 for text and Base64
 * for ciphertext. Bad input or a crypto failure is caught and returned as null rather than thrown.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Common.Infrastructure.Helpers;

namespace Common.Web.Helpers
{
    public static class CryptHelper
    {
        /// <summary>
        /// This one size, 16 bytes, serves as the salt length, the derived key length (a 128-bit
        /// key) and the IV length, which matches Rijndael's default 128-bit block.
        /// </summary>
        private const int _saltSize = 16;

        public static string GetMd5Hash(string input)
        {
            // Validate parameters
            if (string.IsNullOrEmpty(input))
            {
                // Null or empty input returns an empty string rather than the hash of an empty
                // byte array.
                return string.Empty;
            }

            byte[] inputAsArray = Encoding.UTF8.GetBytes(input);

            using (MD5 md5 = MD5.Create())
            {
                return EncodingHelper.ByteArrayToString(md5.ComputeHash(inputAsArray));
            }
        }

        public static string Encrypt(string value, string key)
        {
            // Validate parameters
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(key))
            {
                return null;
            }

            byte[] inputAsArray = Encoding.UTF8.GetBytes(value);
            byte[] result = InternalEncrypt(inputAsArray, key);

            // Returns the ciphertext as Base64, which the string Decrypt overload expects.
            return Convert.ToBase64String(result);
        }

        public static byte[] Encrypt(byte[] value, string key)
        {
            // Validate parameters
            if (value == null || value.Length == 0 || string.IsNullOrEmpty(key))
            {
                return null;
            }

            // Unlike the string overload, this one returns raw ciphertext bytes with no Base64
            // step.
            return InternalEncrypt(value, key);
        }

        private static byte[] InternalEncrypt(byte[] value, string key)
        {
            // Validate parameters
            if (value == null || value.Length == 0 || string.IsNullOrEmpty(key))
            {
                return null;
            }

            byte[] result;

            try
            {
                using (Rijndael rijndael = Rijndael.Create())
                {
                    // Initialize the encryption 
                    byte[] derivedKey = new Rfc2898DeriveBytes(key, new byte[_saltSize]).GetBytes(_saltSize);
                    ICryptoTransform cryptoTransform = rijndael.CreateEncryptor(derivedKey, new byte[_saltSize]);

                    using (MemoryStream memoryStream = new MemoryStream())
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(value, 0, value.Length);
                        // FlushFinalBlock pads and writes the last block; reading the memory
                        // stream before it would lose the tail of the ciphertext.
                        cryptoStream.FlushFinalBlock();

                        // Get encrypted array of bytes
                        result = memoryStream.ToArray();
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in key derivation or encryption is reported as null.
                return null;
            }

            return result;
        }

        public static string Decrypt(string value, string key)
        {
            // Validate parameters
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(key))
            {
                return null;
            }

            string result;

            try
            {
                // Invalid Base64, a wrong key or bad padding all throw inside this try and come
                // back as null.
                byte[] inputAsArray = Convert.FromBase64String(value);
                using (CryptoStream cryptoStream = InternalDecrypt(inputAsArray, key))
                using (StreamReader streamReader = new StreamReader(cryptoStream))
                {
                    // Decryption happens lazily here as the reader pulls bytes, and the result is
                    // read back as text.
                    result = streamReader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return null;
            }

            return result;
        }

        public static byte[] Decrypt(byte[] value, string key)
        {
            // Validate parameters
            if (value == null || value.Length == 0 || string.IsNullOrEmpty(key))
            {
                return null;
            }

            byte[] result;

            try
            {
                using (CryptoStream cryptoStream = InternalDecrypt(value, key))
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // Pulling the stream to its end runs the decryptor and its padding check, so a
                    // wrong key fails here and yields null.
                    cryptoStream.CopyTo(memoryStream);
                    result = memoryStream.ToArray();
                }
            }
            catch (Exception)
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Returns a read-mode stream that decrypts only as it is read; the caller owns and
        /// disposes it. Key and padding errors therefore appear during the caller's reads, not
        /// here.
        /// </summary>
        private static CryptoStream InternalDecrypt(byte[] value, string key)
        {
            // Validate parameters
            if (value == null || value.Length == 0 || string.IsNullOrEmpty(key))
            {
                return null;
            }

            CryptoStream result;

            try
            {
                // Initialize the decryption 
                byte[] derivedKey = new Rfc2898DeriveBytes(key, new byte[_saltSize]).GetBytes(_saltSize);
                // The decryptor uses the same derived key and IV as InternalEncrypt.
                ICryptoTransform cryptoTransform = Rijndael.Create().CreateDecryptor(derivedKey, new byte[_saltSize]);

                MemoryStream memoryStream = new MemoryStream(value);
                result = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Read);
            }
            catch (Exception)
            {
                return null;
            }

            return result;
        }
    }
}
