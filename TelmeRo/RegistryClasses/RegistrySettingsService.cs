/*
 * Stores application settings as strings in the Settings\Main subkey and turns three of them into
 * typed values, each falling back to a default when the setting is missing or does not parse.
 */
using System;

namespace TelmeRo.RegistryClasses
{
    public class RegistrySettingsService : RegistryService
    {
        public static void SaveSetting(string key, string value)
        {
            SaveValue("Settings\\Main", key, value);
        }
        public static string GetSetting(string key)
        {
            return GetStringValue("Settings\\Main", key);
        }
        public static JezykAplikacji GetLanguage()
        {
            // The stored text is upper-cased before parsing, so a stored pl parses as PL; an empty
            // setting fails and gives PL.
            if (!JezykAplikacji.TryParse(GetSetting("Lang").ToUpper(), out JezykAplikacji jezyk))
            {
                jezyk = JezykAplikacji.PL;
            }
            return jezyk;
        }

        public static WalutaAplikacji GetWaluta()
        {
            if (!WalutaAplikacji.TryParse(GetSetting("Waluta").ToUpper(), out WalutaAplikacji waluta))
            {
                waluta = WalutaAplikacji.PLN;
            }
            return waluta;
        }

        public static decimal GetKursWalutowy()
        {
            // Parsed with the current culture; a missing or unreadable rate gives 1.
            if (!Decimal.TryParse(GetSetting("KursWalutowy"), out decimal kurs))
            {
                kurs = 1m;
            }
            return kurs;
        }
    }
}
