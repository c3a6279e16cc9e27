/*
 * Computes the MD5 hash of a file's bytes and returns it as lowercase hexadecimal text with no
 * separators.
 */
using System.Text;
using System.IO;
using System;
using System.Security.Cryptography;

namespace TelmeRo.Walidacje
{
    public class MD5Crypto
    {
        public static string CalculateMD5(string filename)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using(var sr = new StreamReader(stream, Encoding.Default))
                    {
                        var hash = md5.ComputeHash(sr.BaseStream);
                        // BitConverter gives dash-separated upper-case pairs, so bytes 0xAB,0x01
                        // become "AB-01", then "ab01"; a full digest gives 32 characters.
                        return BitConverter.ToString(hash).Replace("-", String.Empty).ToLowerInvariant();
                    }
                }
            }
        }
    }
}
