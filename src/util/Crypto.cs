/*
 * Encrypts and decrypts strings with AES-256 in CBC mode. The key is derived from a pass phrase
 * using PBKDF2 with a fixed salt, and both methods use the same fixed IV. Cipher text travels as
 * Base64. Encrypt pads the UTF-8 bytes with zero bytes up to the block size, and Decrypt removes
 * no padding, instead trimming trailing NUL characters from the decoded text. The two methods must
 * keep the same salt, IV, key length and padding handling, or earlier output can no longer be
 * decrypted.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JovialNotepad.util
{
    public static class Crypto
    {
        private static readonly string saltKey = "SALT_PLACEHOLDER";
        private static readonly string viKey = "IV_PLACEHOLDER16";

        /// <summary>
        /// Encrypt a string. Return a encrypted cipher Text
        /// </summary>
        /// <param name="plainText">Text to be encrypted</param>
        /// <param name="passPhrase">Pass Phrase</param>
        public static string Encrypt(string plainText, string passPhrase)
        {
            //Converting to bytes            
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);

            //getting the bytes of Password
            var keyBytes = new Rfc2898DeriveBytes(passPhrase, Encoding.ASCII.GetBytes(saltKey)).GetBytes(32);
            // Zero padding adds nothing to input that already fills whole 16-byte blocks. A 5-byte
            // input becomes one 16-byte block, and a 16-byte input stays 16 bytes.
            var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.Zeros };

            var encryptor = symmetricKey.CreateEncryptor(keyBytes, Encoding.ASCII.GetBytes(viKey));
            byte[] cipherTextBytes;

            using (var memoryStream = new MemoryStream())
            {
                using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                    // The final block must be flushed before ToArray, or the last block would be
                    // missing from memoryStream.
                    cryptoStream.FlushFinalBlock();
                    cipherTextBytes = memoryStream.ToArray();
                    cryptoStream.Close();
                }

                memoryStream.Close();
            }

            return Convert.ToBase64String(cipherTextBytes);
        }


        /// <summary>
        /// Decrypt a text. Return a Decrypted clear text
        /// </summary>
        /// <param name="encryptedText">encrypted text</param>
        /// <param name="passPhrase">pass phrase</param>
        public static string Decrypt(string encryptedText, string passPhrase)
        {
            byte[] plainTextBytes = null;
            int decryptedByteCount = 0;
            try
            {
                byte[] cipherTextBytes = Convert.FromBase64String(encryptedText);
                byte[] keyBytes = new Rfc2898DeriveBytes(passPhrase, Encoding.ASCII.GetBytes(saltKey)).GetBytes(32);
                // No padding is stripped here, so the decrypted bytes still end with the zero fill
                // that Encrypt added.
                RijndaelManaged symmetricKey = new RijndaelManaged { Mode = CipherMode.CBC, Padding = PaddingMode.None };

                ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, Encoding.ASCII.GetBytes(viKey));

                MemoryStream memoryStream = new MemoryStream(cipherTextBytes);

                CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor,
                    CryptoStreamMode.Read);
                // Without padding removal the plain text is never longer than the cipher text, so
                // a buffer of the cipher text's length is large enough.
                plainTextBytes = new byte[cipherTextBytes.Length];

                decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);

                memoryStream.Close();
                cryptoStream.Close();
            }
            catch (Exception exc)
            {
                throw exc;
            }

            // Only decryptedByteCount bytes are decoded. The trailing NULs left by zero padding
            // are then trimmed, so "hello" padded to 16 bytes comes back as "hello".
            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());
        }
    }
}
