/*
 * Encrypts and decrypts strings with AES in ECB mode with PKCS7 padding, taking the key as Base64.
 * Plain text is handled as UTF-8 and cipher text as Base64, so AESDecryptor reverses AESEncryptor
 * when given the same key. On any exception, such as a key that is not valid Base64 or has an
 * unsupported length, both methods log the message and return null.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace QuataBex.NetWork
{
    internal static class AES
    {
        internal static string AESEncryptor(string EncryptStr, string Key)
        {
            try
            {
                byte[] keyArray = Convert.FromBase64String(Key);
                byte[] toEncryptArray = Encoding.UTF8.GetBytes(EncryptStr);
                // No IV is set because ECB does not use one; the decoded key length of 16, 24 or
                // 32 bytes selects AES-128, 192 or 256.
                RijndaelManaged rDel = new()
                {
                    Key = keyArray,
                    Mode = CipherMode.ECB,
                    Padding = PaddingMode.PKCS7
                };
                ICryptoTransform cTransform = rDel.CreateEncryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                return Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return null;
            }
        }
        internal static string AESDecryptor(string DecryptStr, string Key)
        {
            try
            {
                byte[] keyArray = Convert.FromBase64String(Key);
                // The decoded cipher text must be a multiple of 16 bytes, or the final-block
                // transform throws and the method returns null.
                byte[] toEncryptArray = Convert.FromBase64String(DecryptStr);
                RijndaelManaged rDel = new()
                {
                    Key = keyArray,
                    Mode = CipherMode.ECB,
                    Padding = PaddingMode.PKCS7
                };
                ICryptoTransform cTransform = rDel.CreateDecryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                return Encoding.UTF8.GetString(resultArray);
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return null;
            }
        }
    }
}
