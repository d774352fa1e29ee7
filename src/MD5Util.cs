using System;
using System.Windows.Forms;
using System.Text;

using System.Security.Cryptography;
using System.Security;

namespace JovialNotepad
{
    /**
     * This class is for converting a string into its MD5 hash and checking if its hash has a certain value
     */
    public static class MD5Util
    {
        /**
         * Returns the string's MD5 hash
         */
        public static string GetMD5Hash(MD5 md5Hash, string input)
        {
            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // "x2" gives two lowercase hex digits per byte, so a 16-byte MD5 is always 32
                // characters, with zero padding e.g. 0x0a gives "0a".
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        /**
         * Takes an input and checks if that input hashed has a certain MD5 hash value: 
         *   hash == MD5(input)
         */
        public static bool VerifyMD5Hash(MD5 md5Hash, string input, string hash)
        {
            // Hash the input.
            string hashOfInput = GetMD5Hash(md5Hash, input);

            // Create a StringComparer an compare the hashes.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            // Case is ignored so an uppercase stored hash still matches the lowercase one built
            // above.
            if (0 == comparer.Compare(hashOfInput, hash))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
