/*
 * Encrypts and decrypts with Rijndael using a 128-bit block in CBC mode with PKCS7 padding. The
 * key comes from the UTF-8 bytes of a caller-supplied string, and every call uses the same IV, so
 * only the key has to be shared. The string overloads UTF-8 encode the plaintext and return
 * Base64, and their decrypt counterparts reverse both steps. The byte overloads work on raw bytes
 * with neither conversion.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BridaTix.Common.Encryption
{
    public class AESEncryption
    {
        /// <summary>
        /// Its UTF-8 encoding must be exactly 16 bytes to match the 128-bit block; otherwise
        /// assigning aes.IV throws CryptographicException.
        /// </summary>
        private static string IV = "IV_PLACEHOLDER__";

        public String AES_encrypt(String Input, string key)
        {
            var aes = new RijndaelManaged();
            aes.KeySize = 0x100;
            aes.BlockSize = 0x80;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            // Assigning Key replaces the 0x100 KeySize with the key's own length. The key must
            // therefore encode to 16, 24 or 32 UTF-8 bytes, or this line throws; multi-byte
            // characters count at their encoded length.
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = Encoding.UTF8.GetBytes(IV);
            var encrypt = aes.CreateEncryptor(aes.Key, aes.IV);
            byte[] xBuff = null;
            // Output is the input rounded up to the next multiple of 16 bytes, with a full extra
            // block when the input is already aligned. So 5 bytes become 16 (24 Base64
            // characters), and 16 bytes become 32.
            using (var ms = new MemoryStream())
            {
                using (var cs = new CryptoStream(ms, encrypt, CryptoStreamMode.Write))
                {
                    var inputBytes = Encoding.UTF8.GetBytes(Input);
                    cs.Write(inputBytes, 0, inputBytes.Length);
                }
                // Disposing the CryptoStream writes the final padded block, so ms is read only
                // after the inner using ends. ToArray still works after the stream has been
                // closed.
                xBuff = ms.ToArray();
            }
            return Convert.ToBase64String(xBuff);
        }

        public String AES_decrypt(String Input, string key)
        {
            var aes = new RijndaelManaged();
            aes.KeySize = 0x100;
            aes.BlockSize = 0x80;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = Encoding.UTF8.GetBytes(IV);
            // CreateDecryptor without arguments uses the Key and IV just assigned.
            var decrypt = aes.CreateDecryptor();
            byte[] xBuff = null;
            using (var ms = new MemoryStream())
            {
                // Padding is checked when this stream is disposed. A wrong key or altered
                // ciphertext therefore usually throws CryptographicException at the end of this
                // block rather than at Write.
                using (var cs = new CryptoStream(ms, decrypt, CryptoStreamMode.Write))
                {
                    // Invalid Base64 throws FormatException before any decryption happens.
                    var inputBytes = Convert.FromBase64String(Input);
                    cs.Write(inputBytes, 0, inputBytes.Length);
                }

                xBuff = ms.ToArray();
            }
            return Encoding.UTF8.GetString(xBuff);
        }

        public Byte[] AES_encrypt(Byte[] Input, string key)
        {
            var aes = new RijndaelManaged();
            aes.KeySize = 0x100;
            aes.BlockSize = 0x80;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = Encoding.UTF8.GetBytes(IV);
            var encrypt = aes.CreateEncryptor(aes.Key, aes.IV);
            byte[] xBuff = null;
            using (var ms = new MemoryStream())
            {
                using (var cs = new CryptoStream(ms, encrypt, CryptoStreamMode.Write))
                {
                    cs.Write(Input, 0, Input.Length);
                }
                xBuff = ms.ToArray();
            }
            return xBuff;
        }

        public Byte[] AES_decrypt(Byte[] Input, string key)
        {
            var aes = new RijndaelManaged();
            aes.KeySize = 0x100;
            aes.BlockSize = 0x80;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = Encoding.UTF8.GetBytes(IV);
            var decrypt = aes.CreateDecryptor();
            byte[] xBuff = null;
            using (var ms = new MemoryStream())
            {
                using (var cs = new CryptoStream(ms, decrypt, CryptoStreamMode.Write))
                {
                    cs.Write(Input, 0, Input.Length);
                }

                xBuff = ms.ToArray();
            }
            return xBuff;
        }
    }
}
