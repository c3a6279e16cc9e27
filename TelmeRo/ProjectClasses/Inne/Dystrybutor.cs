/*
 * Holds the distributor details printed on offers. Odczytaj fills the five text fields from one
 * registry subkey and builds the logo only when a file exists at ImageObject.SciezkaLogo. Zapisz
 * writes the same five text fields back. GetDataTable turns four of them into label-key/value
 * rows.
 */
using TelmeRo.RegistryClasses;
using System.Data;

namespace TelmeRo.ProjectClasses.Inne
{
    /// <summary>
    /// Dane dystrybutora drukowane na ofercie. Zapisywane w rejestrze obok ustawien aplikacji,
    /// logo w pliku w AppData (ImageObject.SciezkaLogo). Kopia trafia do projektu (XML).
    /// </summary>
    public class Dystrybutor
    {
        /// <summary>
        /// Subkey passed to every RegistryService call here, so all distributor fields are named
        /// values under one key.
        /// </summary>
        static readonly string subKeyDystrybutor = "Settings\\Dystrybutor";

        public string Nazwa { get; set; }
        public string Adres { get; set; }
        public string Telefon { get; set; }
        public string Mail { get; set; }
        public string Uwagi { get; set; }
        public ImageObject LogoDystrybutora { get; set; }

        public Dystrybutor()
        {
        }

        public void Odczytaj()
        {
            Nazwa = RegistryService.GetStringValue(subKeyDystrybutor, "Nazwa");
            Adres = RegistryService.GetStringValue(subKeyDystrybutor, "Adres");
            Telefon = RegistryService.GetStringValue(subKeyDystrybutor, "Telefon");
            Mail = RegistryService.GetStringValue(subKeyDystrybutor, "Mail");
            Uwagi = RegistryService.GetStringValue(subKeyDystrybutor, "Uwagi");
            // The logo is never read from the registry; it lives only as the file at SciezkaLogo,
            // and a missing file leaves LogoDystrybutora null.
            LogoDystrybutora = System.IO.File.Exists(ImageObject.SciezkaLogo) ? new ImageObject(ImageObject.SciezkaLogo) : null;
        }

        public void Zapisz()
        {
            // The ?? turns a null property into an empty string before saving, so an unset field
            // is stored as empty.
            RegistryService.SaveValue(subKeyDystrybutor, "Nazwa", Nazwa ?? "");
            RegistryService.SaveValue(subKeyDystrybutor, "Adres", Adres ?? "");
            RegistryService.SaveValue(subKeyDystrybutor, "Telefon", Telefon ?? "");
            RegistryService.SaveValue(subKeyDystrybutor, "Mail", Mail ?? "");
            RegistryService.SaveValue(subKeyDystrybutor, "Uwagi", Uwagi ?? "");
        }

        /// <summary>
        /// Wiersze: klucz warstwy jezykowej etykiety i wartosc, jak DaneInwestycji.GetDataTable.
        /// </summary>
        public DataTable GetDataTable()
        {
            // Both columns are untyped; four rows follow in the order name, address, phone, mail.
            DataTable dystrybutor = new DataTable();
            dystrybutor.Columns.Add("idWarstwyJezykowej");
            dystrybutor.Columns.Add("wartosc");
            dystrybutor.Rows.Add("CtrlKPNazwa", Nazwa);
            dystrybutor.Rows.Add("CtrlKPAdres", Adres);
            dystrybutor.Rows.Add("CtrlKPTelefon", Telefon);
            dystrybutor.Rows.Add("CtrlKPMail", Mail);
            return dystrybutor;
        }
    }
}
