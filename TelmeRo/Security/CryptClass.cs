/*
 * Encrypts a string to Base64 text and decrypts it back, using DES with a key and IV taken from
 * the ISO-8859-2 bytes of two static strings. Both methods return an empty string on any
 * exception, so a failure looks the same as empty output.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TelmeRo.Security
{
    public class CryptClass
    {
        /// <summary>
        /// DES needs an 8-byte key and an 8-byte IV, so each of these strings must encode to 8
        /// bytes; otherwise the Key or IV setter throws and both methods return "".
        /// </summary>
        static readonly string key = "KEY_HERE";
        static readonly string vector = "IV__HERE";

        public static string encrypt(string val)
        {
            try
            {
                SymmetricAlgorithm crypt = DES.Create();
                byte[] start;

                byte[] what = Encoding.GetEncoding("ISO-8859-2").GetBytes(val);

                crypt.Key = Encoding.GetEncoding("ISO-8859-2").GetBytes(key);
                crypt.IV = Encoding.GetEncoding("ISO-8859-2").GetBytes(vector);
                crypt.Mode = CipherMode.CBC;
                crypt.Padding = PaddingMode.PKCS7;

                MemoryStream target = new MemoryStream();
                CryptoStream encStream = new CryptoStream(target, crypt.CreateEncryptor(), CryptoStreamMode.Write);

                encStream.Write(what, 0, what.Length);
                // Closing the CryptoStream writes the final padded block into target, so ToArray
                // must come after this call.
                encStream.Close();
                start = target.ToArray();
                target.Close();
                return Convert.ToBase64String(start);
            }
            catch (Exception)
            {

                return "";
            }

        }


        public static string decrypt(string val)
        {
            if (val == "")
                return "";

            try
            {
                // Mode and Padding are left at their defaults, which in .NET are CBC and PKCS7,
                // the same settings encrypt uses.
                SymmetricAlgorithm crypt = DES.Create();
                crypt.Key = Encoding.GetEncoding("ISO-8859-2").GetBytes(key);
                crypt.IV = Encoding.GetEncoding("ISO-8859-2").GetBytes(vector);

                byte[] start = Convert.FromBase64String(val);
                MemoryStream target = new MemoryStream(start);
                CryptoStream encStream = new CryptoStream(target, crypt.CreateDecryptor(), CryptoStreamMode.Read);

                // Padded ciphertext is never shorter than its plaintext, so this buffer is large
                // enough. For example, 5 plaintext bytes give 8 cipher bytes, and the 3 unused
                // trailing zeros are stripped by the Replace below, along with any NUL that was in
                // the original text.
                byte[] what = new byte[start.Length];
                // CryptoStream.Read may return fewer bytes than asked, so it is read until it ends.
                int przeczytane = 0, n;
                while ((n = encStream.Read(what, przeczytane, start.Length - przeczytane)) > 0)
                    przeczytane += n;
                encStream.Close();
                target.Close();
                return Encoding.GetEncoding("ISO-8859-2").GetString(what).Replace("\0", "");
            }
            catch (Exception)
            {
                return "";
            }



        }
    }
}
