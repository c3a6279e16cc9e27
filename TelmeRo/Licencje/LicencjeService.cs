/*
 * Produces a machine-bound key. It concatenates the first processor's ProcessorId from WMI with
 * the serial number of the c:\ volume, encrypts that text with DES in CBC mode under a fixed key
 * and IV, Base64-encodes it and truncates the result to 50 characters. The same hardware always
 * yields the same key, because the key, the IV and the inputs are all fixed.
 */
using TelmeRo.Extensions.String;
using System;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace TelmeRo.Licencje
{
    public class LicencjeService
    {
        [DllImport("kernel32.dll")]
        private static extern long GetVolumeInformation(
            string PathName,
            StringBuilder VolumeNameBuffer,
            UInt32 VolumeNameSize,
            ref UInt32 VolumeSerialNumber,
            ref UInt32 MaximumComponentLength,
            ref UInt32 FileSystemFlags,
            StringBuilder FileSystemNameBuffer,
            UInt32 FileSystemNameSize
            );

        public static string GenerujKluczDlaKomputera()
        {
            var klucz = GetCPUId() + GetVolumeSerial("c:\\");
            var zakodowanyKlucz = Encrypt(klucz);
            // PKCS7 always pads to the next 8-byte block, so a 26-character input gives 32 bytes,
            // which is 44 Base64 characters. Any input of 32 or more characters gives at least 40
            // bytes, which is 56 characters, and is cut to 50.
            return zakodowanyKlucz.WithMaxLength(50);
        }

        private static string GetCPUId()
        {
            string cpuInfo = string.Empty;
            ManagementClass mc = new ManagementClass("Win32_Processor");
            foreach (ManagementObject mo in mc.GetInstances())
            {
                // Only the first instance returned is used; later processors are skipped, and with
                // no instances the result is empty.
                if (cpuInfo == string.Empty)
                {
                    cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
                }
            }
            return cpuInfo;
        }

        private static string GetVolumeSerial(string strDriveLetter)
        {
            uint serNum = 0, maxCompLen = 0;
            var VolLabel = new StringBuilder(256);
            uint VolFlags = 0;

            var FSName = new StringBuilder(256);

            // The return value is not checked; if the call fails, serNum keeps its initial 0, so
            // "0" is used as the serial.
            GetVolumeInformation(strDriveLetter, VolLabel, (UInt32)VolLabel.Capacity, ref serNum, ref maxCompLen, ref VolFlags, FSName, (UInt32)FSName.Capacity);

            return Convert.ToString(serNum);
        }

        private static string Encrypt(string val)
        {
            SymmetricAlgorithm des = DES.Create();
            // The input is converted with ASCII, while the key and IV bytes come from ISO-8859-2.
            byte[] toEncryptArray = System.Text.Encoding.ASCII.GetBytes(val);
            des.Key = System.Text.Encoding.GetEncoding("ISO-8859-2").GetBytes("<DESKEY>");
            des.IV = System.Text.Encoding.GetEncoding("ISO-8859-2").GetBytes("<DES_IV>");
            des.Mode = CipherMode.CBC;
            des.Padding = PaddingMode.PKCS7;
            var ms = new MemoryStream();
            var encStream = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);

            encStream.Write(toEncryptArray, 0, toEncryptArray.Length);
            // Closing the CryptoStream flushes the final padded block into ms; ToArray has to come
            // after it, or the last block would be missing.
            encStream.Close();
            var arr = ms.ToArray();
            ms.Close();
            return Convert.ToBase64String(arr);
        }

    }
}
