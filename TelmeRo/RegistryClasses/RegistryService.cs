/*
 * Reads and writes string values under one fixed key in HKEY_CURRENT_USER, with each caller naming
 * a subkey path relative to it. Every helper opens its key with CreateSubKey, so even a read or a
 * count creates the key when it is missing, and each opened key is disposed before the method
 * returns.
 */
using System;
using System.Linq;

namespace TelmeRo.RegistryClasses
{
    public class RegistryService
    {
        #region paths

        static readonly string mainRegistryPath = "software" + "\\" + "EvsaVia" + "\\" + "VelvoVo";

        #endregion

        #region SaveValue Methods 

        /// <summary>
        /// Returns string.Empty when the value is absent, so callers cannot tell an absent value
        /// from an empty one; a value of any registry type is turned into text with ToString.
        /// </summary>
        public static string GetStringValue(string subkey, string key)
        {
            string registryPath = mainRegistryPath;
            if (!string.IsNullOrEmpty(subkey))
            {
                registryPath += @"\" + subkey;
            }

            using (var regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(registryPath))
            {
                if (regKey.GetValueNames().Contains(key))
                {
                    return regKey.GetValue(key).ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Passing a string to SetValue stores it as a registry string value, replacing any
        /// existing value of that name.
        /// </summary>
        public static void SaveValue(string subkey, string key, string value)
        {
            string registryPath = mainRegistryPath;
            if (!string.IsNullOrEmpty(subkey))
            {
                registryPath += @"\" + subkey;
            }

            using (var editKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(registryPath))
            {
                editKey.SetValue(key, value);
            }
        }

        #endregion

        #region DeleteSubKey

        /// <summary>
        /// Removes the subkey and everything below it; the false argument makes a missing subkey a
        /// no-op instead of an error.
        /// </summary>
        public static void DeleteSubKeyTree(string subKey)
        {
            using (var parentRegKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(mainRegistryPath))
            {
                parentRegKey.DeleteSubKeyTree(subKey, false);
            }
        }
        #endregion

        #region GetValueCount

        /// <summary>
        /// Counts only the values directly on the key, not its subkeys.
        /// </summary>
        protected static int GetValueCountForSubKey(string subKey)
        {
            using (var parentRegKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(GetFullSubKeyPath(subKey)))
            {
                return parentRegKey.ValueCount;
            }
        }

        #endregion

        #region HelperMethods

        private static string GetFullSubKeyPath(string subKey)
        {
            string registryPath = mainRegistryPath;
            if (!string.IsNullOrEmpty(subKey))
            {
                registryPath += @"\" + subKey;
            }
            return registryPath;
        }

        #endregion
    }
}
