/*
 * Wraps one shared AES helper and key behind static calls that encrypt or decrypt strings and byte
 * arrays. Each call hands its input back unchanged while the process-wide IsEnabled flag is off.
 * Decryption never throws: inputs that fail or whose length doesn't fit come back unchanged.
 */
using System;

namespace BridaTix.Common.Encryption
{
    public static class Encryptor
    {
        // The appSettings entry "EncryptionKey" (16, 24 or 32 bytes) supplies the shared key.
        private static string KEY = System.Configuration.ConfigurationManager.AppSettings["EncryptionKey"] ?? "ENCRYPTION_KEY_PLACEHOLDER";
        private static AESEncryption _aes = new AESEncryption();

        public static bool IsEnabled { get; set; }

        /// <summary>
        /// Runs after the field initializers, so encryption starts enabled until someone sets
        /// IsEnabled to false.
        /// </summary>
        static Encryptor()
        {
            IsEnabled = true;
        }

        public static string EncryptMessage(string original)
        {
            string result = original;
            if (IsEnabled)
            {
                // Encryption errors aren't caught here and reach the caller.
                result = _aes.AES_encrypt(result, KEY);
            }

            return result;
        }

        public static string DecryptMessage(string encrypted)
        {
            string result = encrypted;
            try
            {
                // Only lengths divisible by 4 are tried, so 12 characters is attempted and 10
                // passes through. A null input throws here and comes back as null.
                if (IsEnabled && result.Length % 4 == 0)
                {
                    result = _aes.AES_decrypt(result, KEY);
                }
            }
            catch (Exception)
            {
                result = encrypted;
            }

            return result;
        }

        public static byte[] EncryptFile(byte[] original)
        {
            byte[] result = original;
            if (IsEnabled)
            {
                result = _aes.AES_encrypt(result, KEY);
            }

            return result;
        }

        public static byte[] DecryptFile(byte[] encrypted)
        {
            byte[] result = encrypted;
            try
            {
                // Same rule as for messages, counted in bytes.
                if (IsEnabled && result.Length % 4 == 0)
                {
                    result = _aes.AES_decrypt(result, KEY);
                }
            }
            catch (Exception)
            {
                result = encrypted;
            }

            return result;
        }



    }
}
