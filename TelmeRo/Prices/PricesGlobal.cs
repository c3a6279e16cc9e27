/*
 * Holds project-wide pricing inputs (per-segment prices, VAT rate, discount percentage and service
 * costs) and turns them into the cost summary rows of an offer. GetDataTableForKosztorys takes the
 * material total from GetWartoscCalkowita and converts it with a Cena built from the application
 * currency. It applies the discount, gives some accessories back their share, adds assembly,
 * transport, packing and design costs, and emits net and gross totals plus the nonzero components
 * as key/value rows. Packing and design costs are recalculated and stored in their properties on
 * every call. Several members read the current project through ProjektService.projekt.
 */
using TelmeRo.Extensions.Double;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Podstawowe;
using TelmeRo.WlasciwosciClasses;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace TelmeRo.Prices
{
    public class PricesGlobal
    {
        /// <summary>
        /// Keyed by segment symbol. It is not written to XML, so a deserialized instance starts
        /// with it empty.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, double> cenyOdcinki = new Dictionary<string, double>();
        /// <summary>
        /// A percentage: 23 means net amounts are multiplied by 1.23.
        /// </summary>
        public double vat;

        public double rabatProcent { get; set; }

        public double kosztMontazu { get; set; }

        public double kosztTransportu { get; set; }
        public double kosztPakowania { get; set; }
        public double uslugaProjektowa { get; set; }

        public DataTable GetDataTableForKosztorys(bool pokazCenyJakoBrutto)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("idWarstwyJezykowej");
            dt.Columns.Add("wartosc");

            // This Cena is used only to convert amounts with the application's currency and rate.
            Cena cena = new Cena(ApplicationSettings.waluta, ApplicationSettings.kursWalutowy);
            double calkowitaWartoscInwestycji = cena.GetCenaPoKursie(GetWartoscCalkowita());

            // The discount is rounded to cents. For example, material worth 10000 with
            // rabatProcent 10 gives 1000 off and 9000 left; an excluded accessory worth 500 then
            // adds back 50, giving 9050.
            double wartoscRabatu = Math.Round(calkowitaWartoscInwestycji * rabatProcent / 100, 2);
            double wartoscMaterialuPoRabacie = calkowitaWartoscInwestycji - wartoscRabatu;
            DoliczWartoscRabatu(ref wartoscMaterialuPoRabacie);
            // Assembly and transport are added as stored, with no currency conversion here.
            // w1Brutto is taken before packing and design are set, so those two are added to both
            // totals separately below.
            double w1 = wartoscMaterialuPoRabacie + kosztMontazu + kosztTransportu;
            double w1Brutto = w1 * (1 + vat / 100);

            PricesService cennik = new PricesService();
            Zamowienie.ZamowienieService zamService = new Zamowienie.ZamowienieService();
            // Packing cost is the package count times the unit price from the price list,
            // converted afterwards; the property is overwritten on every call.
            kosztPakowania = zamService.ObliczLiczbePakowan() * cennik.GetCenaFromDoplatyPozostale("UslugaPakowania");
            kosztPakowania = cena.GetCenaPoKursie(kosztPakowania);
            if (CzyDoliczacUslugeProjektowania())
                uslugaProjektowa = cena.GetCenaPoKursie(cennik.GetCenaFromDoplatyPozostale("UslugaProjektowa"));
            else
                uslugaProjektowa = 0;

            w1 += kosztPakowania;
            w1Brutto += kosztPakowania.WithVat(vat);
            w1 += uslugaProjektowa;
            w1Brutto += uslugaProjektowa.WithVat(vat);

            double pakowanie = kosztPakowania;
            double montaz = kosztMontazu;
            double transport = kosztTransportu;
            double projektowanie = uslugaProjektowa;
            // Only the displayed component values switch to gross here; w1 and w1Brutto are
            // already final.
            if (pokazCenyJakoBrutto)
            {
                calkowitaWartoscInwestycji = calkowitaWartoscInwestycji.WithVat(vat);
                wartoscMaterialuPoRabacie = wartoscMaterialuPoRabacie.WithVat(vat);
                montaz = kosztMontazu.WithVat(vat);
                transport = kosztTransportu.WithVat(vat);
                pakowanie = pakowanie.WithVat(vat);
                projektowanie = projektowanie.WithVat(vat);
            }
            // Both totals are always emitted, with the gross total first when prices are shown as
            // gross.
            if (pokazCenyJakoBrutto)
            {
                dt.Rows.Add("OfertaKosztorysCalkowitaWartoscInwestycjiBrutto", w1Brutto.ToString("N2"));
                dt.Rows.Add("OfertaKosztorysCalkowitaWartoscInwestycji", w1.ToString("N2"));
            }
            else
            {
                dt.Rows.Add("OfertaKosztorysCalkowitaWartoscInwestycji", w1.ToString("N2"));
                dt.Rows.Add("OfertaKosztorysCalkowitaWartoscInwestycjiBrutto", w1Brutto.ToString("N2"));
            }

            // Material and discount rows appear only with a nonzero discount, and each following
            // row appears only when its net cost is nonzero.
            if (rabatProcent != 0)
            {
                dt.Rows.Add("OfertaKosztorysMaterial", calkowitaWartoscInwestycji.ToString("N2"));
                dt.Rows.Add("OfertaRabat", rabatProcent.ToString("N2") + "%");
                dt.Rows.Add("OfertaKosztorysMaterialPoRabacie", wartoscMaterialuPoRabacie.ToString("N2"));
            }
            if (kosztMontazu != 0)
                dt.Rows.Add("OfertaKosztorysMontaz", montaz.ToString("N2"));

            if (kosztTransportu != 0)
                dt.Rows.Add("OfertaKosztorysTransport", transport.ToString("N2"));

            if (kosztPakowania != 0)
                dt.Rows.Add("OfertaKosztorysPakowania", pakowanie.ToString("N2"));
            // The design row also rechecks the project condition, which walks all segments again.
            if (uslugaProjektowa != 0 && CzyDoliczacUslugeProjektowania())
                dt.Rows.Add("OfertaUslugaProjektowa", projektowanie.ToString("N2"));
            return dt;

        }

        public void GetCenaPakowania()
        {

        }

        public double GetWartoscCalkowita()
        {
            // An empty dictionary contributes 0, leaving only the accessories value.
            return cenyOdcinki.Sum(r => r.Value) + ProjektService.projekt.akcesoriaDodatkowe.GetWartosc();
        }

        public double GetCenaOdcinka(string symbol)
        {
            // An unknown symbol is priced at 0.
            if (cenyOdcinki.ContainsKey(symbol))
                return cenyOdcinki[symbol];
            else
                return 0;
        }

        /// <summary>
        /// Adds back the rounded discount share of each listed accessory, so these items end up at
        /// full price. It uses CenaRazemPoKursie so the amount is in the same currency as the
        /// converted total. Each occurrence of a listed accessory adds its own share.
        /// </summary>
        private void DoliczWartoscRabatu(ref double wartoscMaterialuPoRabacie)
        {
            var wlasciwosciPodlegajacPeknymRabatom = new List<NazwaAkcesoriumEnum>() { NazwaAkcesoriumEnum.UbezpieczenieNOF, NazwaAkcesoriumEnum.PaletaDrewnianaNOF, NazwaAkcesoriumEnum.AkcesoriumUzytkownika };
            foreach (var akc in ProjektService.projekt.akcesoriaDodatkowe.akcesoria)
            {
                if (wlasciwosciPodlegajacPeknymRabatom.Contains(akc.Nazwa))
                {
                    wartoscMaterialuPoRabacie += Math.Round(akc.CenaRazemPoKursie * rabatProcent / 100, 2);
                }
            }
        }

        private void DoliczWartoscRabatuDlaHikvision(ref double wartoscMaterialuPoRabacie)
        {
            List<string> wlasciwosciPodlegajacPeknymRabatom = new List<string>() { "ZestHikv_1P_BM", "ZestHikv_2P_BM", "ZestHikv_1P_CM", "ZestHikv_2P_CM", "ZestHikv_1P_KK_BM", "ZestHikv_1P_KK_CM" };
            foreach (Odcinek o in ProjektService.projekt.obrys.odcinki.FindAll(x => x.elementy.Any(r => r is ProjectClasses.Elementy.CenterBox)))
            {
                foreach (ProjectClasses.Elementy.CenterBox cb in o.elementy.FindAll(x => x is ProjectClasses.Elementy.CenterBox))
                {
                    foreach (string identyfikator in wlasciwosciPodlegajacPeknymRabatom)
                    {
                        SkladnikCeny result = cb.cena.skladniki.Find(x => x.identyfikatorCennika == identyfikator);
                        if (result != null)
                            wartoscMaterialuPoRabacie += Math.Round(result.cenaWyliczona * rabatProcent / 100, 2);
                    }

                }
            }

        }

        /// <summary>
        /// Returns true when any element of any segment has a Wzor value whose lowercase text
        /// contains "malachit" and SprawdzCzyWartoscnmNiestandardowa also returns true for that
        /// element. It returns false for a project with no segments.
        /// </summary>
        public static bool CzyDoliczacUslugeProjektowania()
        {
            if (ProjektService.projekt.obrys.odcinki.Any(r => r.elementy.Any(q => q.GetWartoscWybrana(NazwaWlasciwosciEnum.Wzor).ToString().ToLower().Contains("malachit")
            && Controls.WlasciwosciCtrl.SprawdzCzyWartoscnmNiestandardowa(q))))
                return true;
            else
                return false;
        }
    }
}
