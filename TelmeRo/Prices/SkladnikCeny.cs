/*
 * A single price component, serializable to XML as public fields, or filled from a database row.
 * The row constructor maps the property name, price list identifier, unit and price, while
 * cenaWyliczona is converted by GetCenaWyliczonaPoKursie.
 */
using TelmeRo.WlasciwosciClasses;
using System.Data;
using System.Xml.Serialization;

namespace TelmeRo.Prices
{
    public class SkladnikCeny
    {
        [XmlElement]
        public NazwaWlasciwosciEnum nazwaWlasciwosci;

        [XmlElement]
        public string identyfikatorCennika;

        [XmlElement]
        public TypDoplaty typDoplaty;

        [XmlElement]
        public double cenaCennik;

        [XmlElement]
        public double cenaWyliczona;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to recreate instances.
        /// </summary>
        public SkladnikCeny()
        {

        }

        public SkladnikCeny(DataRow row)
        {
            // Enum.Parse is case-sensitive here and throws if nazwa_aplikacyjna names no
            // NazwaWlasciwosciEnum member.
            nazwaWlasciwosci = (NazwaWlasciwosciEnum)System.Enum.Parse(
                typeof(NazwaWlasciwosciEnum)
                , row["nazwa_aplikacyjna"].ToString());
            identyfikatorCennika = row["identyfikator_aplikacyjny"].ToString();
            // Units must match exactly, including the trailing dot, so "szt" without a dot falls
            // through to brak.
            switch (row["jednostka"].ToString())
            {
                case "%":
                    typDoplaty = TypDoplaty.procent;
                    break;
                case "szt.":
                    typDoplaty = TypDoplaty.sztuka;
                    break;
                case "kpl.":
                    typDoplaty = TypDoplaty.komplet;
                    break;
                case "mb.":
                    typDoplaty = TypDoplaty.mb;
                    break;

                default:
                    typDoplaty = TypDoplaty.brak;
                    break;
            }
            double wartosc;
            // Parsed with the current culture; if parsing fails, cenaCennik keeps its default of 0
            // and no error is raised.
            if (double.TryParse(row["cena"].ToString(), out wartosc))
            {
                cenaCennik = wartosc;
            }
        }

        public override string ToString()
        {
            return nazwaWlasciwosci.ToString() + " - " + cenaCennik.ToString("N2");
        }

        /// <summary>
        /// Neither constructor sets cenaWyliczona, so it must be assigned before this call, or the
        /// conversion starts from 0.
        /// </summary>
        public double GetCenaWyliczonaPoKursie(WalutaAplikacji waluta, decimal kurs)
        {
            var cena = new Cena(waluta, kurs);
            return cena.GetCenaPoKursie(this.cenaWyliczona);
        }
    }
}
