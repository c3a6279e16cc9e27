/*
 * Holds the investor's contact details and the investment address for a project. Every setter
 * raises PropertyChanged for its property name, so bound views update and the project is flagged
 * as changed. GetDataTable and GetInwestorFoWidokOgrodzenia flatten the fields into two-column
 * tables that pair a control id in idWarstwyJezykowej with the field's value in wartosc.
 */
using System;
using System.Data;
using System.Xml.Serialization;

namespace TelmeRo.ProjectClasses.Podstawowe
{
    public class DaneInwestycji : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// These fields are written only through the notifying setters below.
        /// </summary>
        private string nazwa;
        private string adres;
        private string telefon;
        private string mail;
        private string adresInwestycji;
        private string uwagii;

        public string Nazwa
        {
            get { return nazwa; }
            set
            {
                nazwa = value;
                NotifyPropertyChanged("Nazwa");
            }
        }

        public string Adres
        {
            get { return adres; }
            set
            {
                adres = value;
                NotifyPropertyChanged("Adres");
            }
        }

        public string Telefon
        {
            get { return telefon; }
            set
            {
                telefon = value;
                NotifyPropertyChanged("Telefon");
            }
        }

        public string Mail
        {
            get { return mail; }
            set
            {
                mail = value;
                NotifyPropertyChanged("Mail");
            }
        }

        public string AdresInwestycji
        {
            get { return adresInwestycji; }
            set
            {
                adresInwestycji = value;
                NotifyPropertyChanged("AdresInwestycji");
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

        #region INotify
        private void NotifyPropertyChanged(String propertyName)
        {
            // ZaszlyZmiany is set only when some handler is subscribed, so assignments made before
            // anything binds do not mark the project changed. Every setter calls this even when
            // the value is unchanged.
            if (PropertyChanged != null)
            {
                ProjektService.ZaszlyZmiany = true;
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion

        public DataTable GetDataTable()
        {
            // The rows follow a fixed order: Nazwa, Adres, Telefon, Mail, then AdresInwestycji.
            // Uwagii appears in neither table.
            DataTable daneInwestycji = new DataTable();
            daneInwestycji.Columns.Add("idWarstwyJezykowej");
            daneInwestycji.Columns.Add("wartosc");
            daneInwestycji.Rows.Add("CtrlKPNazwa", Nazwa);
            daneInwestycji.Rows.Add("CtrlKPAdres", Adres);
            daneInwestycji.Rows.Add("CtrlKPTelefon", Telefon);
            daneInwestycji.Rows.Add("CtrlKPMail", Mail);
            daneInwestycji.Rows.Add("CtrlKPAdresInwestycji", AdresInwestycji);
            return daneInwestycji;
        }

        public DataTable GetInwestorFoWidokOgrodzenia()
        {
            // Starts with a CtrlKPInwestor row holding an empty string and leaves out Adres.
            // Otherwise it keeps GetDataTable's order.
            DataTable daneInwestycji = new DataTable();
            daneInwestycji.Columns.Add("idWarstwyJezykowej");
            daneInwestycji.Columns.Add("wartosc");
            daneInwestycji.Rows.Add("CtrlKPInwestor", string.Empty);
            daneInwestycji.Rows.Add("CtrlKPNazwa", Nazwa);
            daneInwestycji.Rows.Add("CtrlKPTelefon", Telefon);
            daneInwestycji.Rows.Add("CtrlKPMail", Mail);
            daneInwestycji.Rows.Add("CtrlKPAdresInwestycji", AdresInwestycji);
            return daneInwestycji;
        }
    }
}
