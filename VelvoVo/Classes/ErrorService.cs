/*
 * Shows information, warning and question message boxes whose titles, and often bodies, are looked
 * up by resource key through LanguageService, so the dialogs follow the current language. The
 * overloads differ only in how the body is built: as passed, from a key, from a key with AAA/BBB
 * placeholders filled, or through string.Format. The question methods turn the pressed button into
 * a bool or a nullable bool.
 */
using System.Collections.Generic;
using System.Windows;

namespace VelvoVo.Classes
{
    /// <summary>
    /// Klasa pomagająca w wyświetlaniu komunikatów i zapytań użytkownikowi
    /// </summary>
    class ErrorService
    {
        /// <summary>
        /// Wyświetla komunikat
        /// </summary>
        public static void WyswietlKomunikat(string tresc)
        {
            // The body is shown exactly as passed and only the title is looked up, so a missing
            // title key makes FindResource throw before any box appears.
            MessageBox.Show(tresc, LanguageService.GetString("ErrMsgTytulOknaKomunikat"), MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Wyświetla komunikat niestandardowy z parametrami
        /// </summary>
        public static void WyswietlKomunikat(string identyfikator, string[] parameters)
        {
            // The resource text is a composite format string filled by position, e.g. "File {0} of
            // {1}" with ["3","7"] gives "File 3 of 7"; fewer parameters than placeholders throws
            // FormatException.
            MessageBox.Show(string.Format(LanguageService.GetString(identyfikator), parameters), LanguageService.GetString("ErrMsgTytulOknaKomunikat"), MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Wyświetla komunikat na podstawie id
        /// </summary>
        public static void WyswietlKomunikatPoIdentyfikatorze(string identyfikator)
        {
            MessageBox.Show(LanguageService.GetString(identyfikator), LanguageService.GetString("ErrMsgTytulOknaKomunikat"), MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Wyświetla komunikat na podstawie id uzupelniony o podstaw
        /// </summary>
        public static void WyswietlKomunikatPoIdentyfikatorze(string identyfikator, string podstaw)
        {
            // podstaw replaces every AAA in the resource text.
            MessageBox.Show(LanguageService.GetString(identyfikator, podstaw), LanguageService.GetString("ErrMsgTytulOknaKomunikat"), MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Wyświetla komunikat na podstawie id uzupelniony o podstaw
        /// </summary>
        public static void WyswietlKomunikatPoIdentyfikatorze(string identyfikator, string podstaw, string podstaw2)
        {
            // AAA is replaced first and BBB second, so a BBB inside podstaw is also replaced by
            // podstaw2.
            MessageBox.Show(LanguageService.GetString(identyfikator, podstaw, podstaw2), LanguageService.GetString("ErrMsgTytulOknaKomunikat"), MessageBoxButton.OK, MessageBoxImage.Information);
        }


        /// <summary>
        /// Zadaje pytanie użytkownikowi
        /// </summary>
        public static bool WyswietlPytanieTak(string tresc)
        {
            // Only Yes gives true; No gives false.
            if (MessageBox.Show(tresc, LanguageService.GetString("ErrMsgTytulOknaPytanie"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                return true;

            return false;
        }

        /// <summary>
        /// Wyświetla ostrzeżenie
        /// </summary>
        public static bool WyswietlOstrzezenie(string tresc)
        {
            // Uses the warning icon with the information title, and returns true whichever way the
            // box is dismissed.
            MessageBox.Show(tresc, LanguageService.GetString("ErrMsgTytulOknaKomunikat"), MessageBoxButton.OK, MessageBoxImage.Warning);
            return true;
        }

        /// <summary>
        /// Zadaje pytanie użytkownikowi
        /// </summary>
        public static bool? WyswietlPytanieTakNieAnuluj(string tresc)
        {
            MessageBoxResult rezultat = MessageBox.Show(tresc, LanguageService.GetString("ErrMsgTytulOknaPytanie"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

            // Yes maps to true and No to false, while Cancel or closing the window gives null, so
            // callers can tell declining from abandoning.
            if (rezultat == MessageBoxResult.Yes)
                return true;
            else if (rezultat == MessageBoxResult.No)
                return false;

            return null;
        }

        /// <summary>
        /// Wyswietla dialog czy chcemy usunac
        /// </summary>
        /// <param name="tresc"></param>
        /// <returns></returns>
        public static bool WyswietlPytanieTak(string tresc, string str1)
        {
            // Here str1 fills AAA in the question title text, while tresc is shown as the body
            // unchanged.
            if (MessageBox.Show(tresc, LanguageService.GetString("ErrMsgTytulOknaPytanie", str1), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                return true;

            return false;
        }

        /// <summary>
        /// Zadaje pytanie użytkownikowi
        /// </summary>
        public static bool WyswietlPytanieTakPoIdentyfikatorze(string id)
        {
            if (MessageBox.Show(LanguageService.GetString(id), LanguageService.GetString("ErrMsgTytulOknaPytanie"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                return true;

            return false;
        }

        /// <summary>
        /// Zadaje pytanie użytkownikowi poprzez id
        /// </summary>
        public static bool WyswietlPytanieTakPoIdentyfikatorze(string id, string str1)
        {
            // str1 replaces AAA in the question body looked up by id.
            if (MessageBox.Show(LanguageService.GetString(id, str1), LanguageService.GetString("ErrMsgTytulOknaPytanie"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                return true;

            return false;
        }

        /// <summary>
        /// Wyświetla komunikat poprzez podanie errorów w słowniku
        /// </summary>
        public static void WyswietlKomunikat(Dictionary<string, string> kolekcjaIdentyfikatorow)
        {
            // Keys are resource ids and values are optional AAA substitutions; one line is
            // collected per entry, in the dictionary's enumeration order.
            List<string> bledy = new List<string>();

            foreach (var key in kolekcjaIdentyfikatorow.Keys)
            {
                // A null or empty value means there is nothing to substitute, so the plain
                // resource text is used.
                if (string.IsNullOrEmpty(kolekcjaIdentyfikatorow[key]))
                {
                    bledy.Add(LanguageService.GetString(key));
                    continue;
                }

                bledy.Add(LanguageService.GetString(key, kolekcjaIdentyfikatorow[key]));
            }

            // E.g. {"KeyA": "", "KeyB": "x.txt"} gives two lines, KeyA's text and then KeyB's text
            // with AAA replaced by x.txt; an empty dictionary still shows a box with an empty
            // body.
            MessageBox.Show(string.Join(System.Environment.NewLine, bledy.ToArray()), LanguageService.GetString("ErrMsgTytulOknaKomunikat"), MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
