using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using TelmeRo.Prices;
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.ProjectClasses.Inne;

namespace TelmeRo.ProjectClasses.Podstawowe
{
    /// <summary>
    /// Projekt ogrodzenia: obrys z odcinkami, dane inwestycji, ceny, akcesoria dodatkowe, informacje
    /// o pliku i dystrybutor. Zapisywany w pliku .pmo przez XmlSerializer (ProjektService).
    /// </summary>
    public class Projekt : INotifyPropertyChanged
    {
        public Obrys obrys = new Obrys();

        public DaneInwestycji daneInwestycji = new DaneInwestycji();

        public PricesGlobal pricesGlobal = new PricesGlobal { vat = 23 };

        public AkcesoriaDodatkowe akcesoriaDodatkowe = new AkcesoriaDodatkowe();

        public PlikInfo plikInfo = new PlikInfo();

        public Dystrybutor dystrybutor = new Dystrybutor();

        private string nazwa;
        private string uwagii;
        private SystemOgrodzen systemOgrodzen = SystemOgrodzen.WybierzSystem;
        private bool wyrownanieLiniiOgrodzenia = true;

        public Projekt()
        {
        }

        public string Nazwa
        {
            get { return nazwa; }
            set
            {
                nazwa = value;
                NotifyPropertyChanged("Nazwa");
            }
        }

        public string Uwagii
        {
            get { return uwagii; }
            set
            {
                uwagii = value;
                NotifyPropertyChanged("Uwagii");
            }
        }

        /// <summary>
        /// WybierzSystem oznacza, że system nie został jeszcze wybrany.
        /// </summary>
        public SystemOgrodzen SystemOgrodzen
        {
            get { return systemOgrodzen; }
            set
            {
                systemOgrodzen = value;
                NotifyPropertyChanged("SystemOgrodzen");
            }
        }

        /// <summary>
        /// true: elementy wyrównane w osi linii ogrodzenia, false: do ulicy.
        /// </summary>
        public bool WyrownanieLiniiOgrodzenia
        {
            get { return wyrownanieLiniiOgrodzenia; }
            set
            {
                wyrownanieLiniiOgrodzenia = value;
                NotifyPropertyChanged("WyrownanieLiniiOgrodzenia");
            }
        }

        /// <summary>
        /// Wylicza wartości odcinków (cena całości elementu razy ilość, w walucie bazowej).
        /// Słupy z sąsiedniej strony liczone są tylko raz, na odcinku, do którego należą.
        /// </summary>
        public void FillPricesGlobal()
        {
            pricesGlobal.cenyOdcinki = new System.Collections.Generic.Dictionary<string, double>();
            foreach (Odcinek odcinek in obrys.odcinki)
            {
                double wartosc = 0;
                var kolekcja = odcinek.GetKolekcjaUIDElementuIloscElementu(true);
                foreach (string uid in kolekcja.Keys)
                {
                    Element el = odcinek.GetElementUID(uid);
                    if (el != null && el.cena != null)
                        wartosc += el.cena.cenaCalosci * kolekcja[uid];
                }
                pricesGlobal.cenyOdcinki[odcinek.Symbol] = wartosc;
            }
        }

        /// <summary>
        /// Wiersze: klucz warstwy językowej etykiety i wartość, jak DaneInwestycji.GetDataTable.
        /// </summary>
        public DataTable GetDTStatystykaProjektu()
        {
            DataTable statystyka = new DataTable();
            statystyka.Columns.Add("idWarstwyJezykowej");
            statystyka.Columns.Add("wartosc");
            Cena cena = new Cena(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy);
            statystyka.Rows.Add("PMMenuStatystykaIloscOdcinkow", obrys.odcinki.Count.ToString());
            statystyka.Rows.Add("PMMenuStatystykaDlugoscOgrodzenia", obrys.odcinki.Sum(r => r.Dlugosc).ToString("N2") + " m");
            statystyka.Rows.Add("PMMenuStatystykaWartoscProjektu", cena.GetCenaPoKursie(pricesGlobal.GetWartoscCalkowita()).ToString("N2") + " " + ApplicationSettings.waluta);
            return statystyka;
        }

        #region INotify
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                ProjektService.ZaszlyZmiany = true;
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
