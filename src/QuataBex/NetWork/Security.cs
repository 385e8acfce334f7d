using System;
using System.Security.Cryptography;
using System.Text;

namespace QuataBex.NetWork
{
    internal static class Security
    {
        /// <summary>
        /// Lowercase hex of SHA-512 over the UTF-8 password, always 128 characters (64 bytes times
        /// 2).
        /// </summary>
        internal static string PwdEncryptor(string password)
        {
            return GetHash(SHA512.Create(), password);
        }
        private static string GetHash(HashAlgorithm hashAlgorithm, string input)
        {
            // Convert the input string to a byte array and compute the hash.
            byte[] data = hashAlgorithm.ComputeHash(Encoding.UTF8.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        // Verify a hash against a string.
        private static bool VerifyHash(HashAlgorithm hashAlgorithm, string input, string hash)
        {
            // Hash the input.
            string hashOfInput = GetHash(hashAlgorithm, input);

            // Create a StringComparer an compare the hashes.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            // Compared ignoring case, so an uppercase hex hash still matches the lowercase output
            // of GetHash.
            return comparer.Compare(hashOfInput, hash) == 0;
        }
    }
}
