/*
 * Represents one accessory line on an order. The DataRow constructor fills the enum name,
 * language-layer id, Excel name, surcharge unit and unit price; callers set the quantity and the
 * exchange-rate price afterwards. Totals are stored rather than computed, so SetCenaRazem, called
 * directly or through ZwiekszIlosc, has to run after the price, quantity or rate price changes.
 * GetKodForZamowienie and GetOpisForZamowienie2 each map Nazwa through an if/else chain to a fixed
 * template and then fill the lowercase token kolor from the Kolor property of the given
 * WlasciwosciDomyslne. The order code gets a five-character colour segment built by GetKolor and
 * GetKolor2; the description gets a readable Kolor:[...] label.
 */
using TelmeRo.Prices;
using TelmeRo.WlasciwosciClasses;
using System;
using System.Data;
using System.Xml.Serialization;

namespace TelmeRo.ProjectClasses.ElementyInne
{
    /// <summary>
    /// One priced accessory. Its name enum selects both the order code and the Polish description,
    /// and its price and quantity fields feed the stored totals.
    /// </summary>
    public class Akcesorium
    {
        /// <summary>
        /// Every branch of both template chains compares against this value. The DataRow
        /// constructor sets it from the NazwaAplikacyjna column, and a value no branch matches
        /// gives an empty code and an empty description.
        /// </summary>
        public NazwaAkcesoriumEnum Nazwa
        {
            get { return nazwa; }
            set { nazwa = value; }
        }

        [XmlElement]
        private NazwaAkcesoriumEnum nazwa;

        /// <summary>
        /// Copied as text from the row's IdWarstwyJezykowej column. A DBNull cell becomes an empty
        /// string, because DBNull.ToString returns "".
        /// </summary>
        [XmlElement]
        public string IdWarstwyJezykowej;

        /// <summary>
        /// Used by GetOpisForZamowienie only when NazwaExcel is null or empty. The DataRow
        /// constructor never assigns it, so it stays null unless a caller sets it.
        /// </summary>
        public string NazwaWarstwaJezykowa
        {
            get { return nazwaWarstwaJezynkowa; }
            set { nazwaWarstwaJezynkowa = value; }
        }

        [XmlElement]
        private string nazwaWarstwaJezynkowa;

        /// <summary>
        /// Filled from the nazwa_excel column. Because it is marked XmlIgnore, an instance built by
        /// the XML serializer has it null, and GetOpisForZamowienie then falls back to
        /// NazwaWarstwaJezykowa.
        /// </summary>
        [XmlIgnore]
        public string NazwaExcel { get; set; }

        /// <summary>
        /// Derived from the jednostka column by the DataRow constructor. Nothing in this class
        /// reads it; the price arithmetic here treats every unit the same way.
        /// </summary>
        [XmlElement]
        public TypDoplaty typDoplaty;

        /// <summary>
        /// Unit price. SetCenaRazem multiplies it by the quantity. The setter does not refresh
        /// CenaRazem, so the total is stale until SetCenaRazem runs.
        /// </summary>
        public double Cena
        {
            get { return cena; }
            set { cena = value; }
        }

        [XmlElement]
        private double cena;

        /// <summary>
        /// Plain setter with no recalculation. Assigning it leaves CenaRazem and CenaRazemPoKursie
        /// unchanged; ZwiekszIlosc is the path that updates quantity and totals together.
        /// </summary>
        public int Ilosc
        {
            get { return ilosc; }
            set { ilosc = value; }
        }

        [XmlElement]
        private int ilosc;

        /// <summary>
        /// A stored value, not computed on read. It holds whatever SetCenaRazem last wrote, or
        /// whatever a caller assigned directly.
        /// </summary>
        public double CenaRazem
        {
            get { return cenaRazem; }
            set { cenaRazem = value; }
        }

        [XmlElement]
        private double cenaRazem;

        /// <summary>
        /// Price after the exchange rate. This class never calculates it; a caller must assign
        /// CenaPoKursie before SetCenaRazem, otherwise CenaRazemPoKursie comes out 0.
        /// </summary>
        [XmlIgnore]
        private double cenaPoKursie;

        public double CenaPoKursie
        {
            get { return cenaPoKursie; }
            set { cenaPoKursie = value; }
        }

        /// <summary>
        /// Exchange-rate total. It is written only by SetCenaRazem or a direct assignment.
        /// </summary>
        [XmlIgnore]
        private double cenaRazemPoKursie;

        public double CenaRazemPoKursie
        {
            get { return cenaRazemPoKursie; }
            set { cenaRazemPoKursie = value; }
        }

        /// <summary>
        /// Parameterless constructor. XmlSerializer needs one to create instances; all numbers
        /// start at 0 and all strings at null.
        /// </summary>
        public Akcesorium()
        {
        }

        /// <summary>
        /// MemberwiseClone gives a shallow copy. Changing the price or quantity on the copy leaves
        /// the original's values as they were, which lets an accessory be duplicated and then
        /// adjusted.
        /// </summary>
        public Akcesorium Copy()
        {
            return (Akcesorium)this.MemberwiseClone();
        }

        /// <summary>
        /// Builds an accessory from a price-list row. Enum.Parse is case-sensitive and throws
        /// ArgumentException when NazwaAplikacyjna matches no NazwaAkcesoriumEnum member. A missing
        /// column throws when the row is indexed. Quantity and both totals stay 0 here.
        /// </summary>
        public Akcesorium(DataRow row)
        {
            Nazwa = (NazwaAkcesoriumEnum)Enum.Parse(typeof(NazwaAkcesoriumEnum), row["NazwaAplikacyjna"].ToString());
            IdWarstwyJezykowej = row["IdWarstwyJezykowej"].ToString();
            NazwaExcel = row["nazwa_excel"].ToString();
            // Only the exact strings "%", "szt." and "kpl." are recognised. For example "szt"
            // without the dot, "SZT." or an empty cell all fall to TypDoplaty.brak.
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

                default:
                    typDoplaty = TypDoplaty.brak;
                    break;
            }

            // TryParse uses the current culture's separators. If parsing fails, including for an
            // empty or DBNull cell, Cena keeps its default 0 and no exception is raised.
            if (double.TryParse(row["Cena"].ToString(), out double cena))
            {
                this.Cena = cena;
            }
        }

        /// <summary>
        /// Text summary built from the name, unit price, quantity field and stored total, each
        /// formatted with the current culture. For example Cena 12.5, ilosc 2 and CenaRazem 25 give
        /// "X, cena: 12.5, ilosc: 2, razem: 25" in an invariant-like culture.
        /// </summary>
        public override string ToString()
        {
            return $"{Nazwa.ToString()}, cena: {Cena.ToString()}, ilosc: {ilosc.ToString()}, razem: {CenaRazem.ToString()}";
        }

        /// <summary>
        /// Recomputes both totals from the current unit prices and quantity. Example: Cena 25.5,
        /// ilosc 4, cenaPoKursie 6 gives CenaRazem 102 and CenaRazemPoKursie 24. With quantity 0
        /// both totals become 0.
        /// </summary>
        public void SetCenaRazem()
        {
            CenaRazem = Cena * ilosc;
            CenaRazemPoKursie = cenaPoKursie * ilosc;
        }

        /// <summary>
        /// Adds to the quantity and then refreshes the totals, so repeated additions accumulate.
        /// Example: ilosc 2 plus 3 gives 5 and CenaRazem = 5 * Cena. A negative argument lowers the
        /// quantity, and nothing stops it going below zero.
        /// </summary>
        public void ZwiekszIlosc(int iloscToAdd)
        {
            ilosc += iloscToAdd;
            SetCenaRazem();
        }

        /// <summary>
        /// Builds the order code. The chain picks a template by enum value, and a name with no
        /// branch keeps string.Empty. Every lowercase kolor token is then replaced by GetKolor plus
        /// GetKolor2 of the Kolor property, and wysokosc by the height padded right to four
        /// characters with ^. Both replacements run, and the Kolor property is read, even when the
        /// template has no token.
        /// </summary>
        public string GetKodForZamowienie(WlasciwosciDomyslne wlasciwosciDomyslne)
        {
            string s = string.Empty;

            if (nazwa == NazwaAkcesoriumEnum.BrelokZblizeniowyACO)
            {
                // Most templates are underscore-separated four-character segments, with ^ filling
                // short ones (ACO^, LED^, M16^), so every segment keeps a fixed width.
                s = @"MAUE_ACO^_BREL_ZBLI";
            }
            else if (nazwa == NazwaAkcesoriumEnum.CenterboxFGLBezWyciecia)
            {
                // The three CenterBox FGL codes differ only in BOXB, BOXN and BOXW. The FPR group
                // below repeats the same pattern with FPR.
                s = @"NAKD_CENT_BOXB_FGL^_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.CenterboxFGLNiestandardoweWyciecie)
            {
                s = @"NAKD_CENT_BOXN_FGL^_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.CenterboxFGLZWycieciem)
            {
                s = @"NAKD_CENT_BOXW_FGL^_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.CenterboxFPRBezWyciecia)
            {
                s = @"NAKD_CENT_BOXB_FPR^_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.CenterboxFPRNiestandardoweWyciecie)
            {
                s = @"NAKD_CENT_BOXN_FPR^_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.CenterboxFPRZWycieciem)
            {
                s = @"NAKD_CENT_BOXW_FPR^_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.CentralaSterujaca)
            {
                s = @"NAKE_CENT_STER_CENT";
            }
            else if (nazwa == NazwaAkcesoriumEnum.FotokomorkaFAACbezprzewodowa)
            {
                s = @"MAKE_FOTO_BEZP_FAAC_XP^^_20WD";
            }
            else if (nazwa == NazwaAkcesoriumEnum.FotokomorkaFAACprzewodowa)
            {
                s = @"MAKE_FOTO_PRZE_FAAC_XP20";
            }
            else if (nazwa == NazwaAkcesoriumEnum.FotokomorkaMARANTECprzewodowa)
            {
                s = @"MAKE_FOTO_PRZE_MARA_SPEC_633^";
            }
            else if (nazwa == NazwaAkcesoriumEnum.GateBox)
            {
                s = @"NAKE_BLEB_MODU_WIFI_GATE_BOX^_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.KatownikMaskujacyZawiasy)
            {
                // The trailing kolor token becomes the five-character colour segment. Example:
                // with RAL7016MAT the code is NAKD_LIST_MASK_7016M_SZ; with Ocynk it is
                // NAKD_LIST_MASK_ZN^^^_SZ.
                s = @"NAKD_LIST_MASK_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.KotwaChemicznaNiskieTemperatury)
            {
                s = @"MAKC_KOTW_CHEM_ZIMO_410M";
            }
            else if (nazwa == NazwaAkcesoriumEnum.KotwaChemicznaStandard)
            {
                s = @"MAKC_KOTW_CHEM_STAN_300M";
            }
            else if (nazwa == NazwaAkcesoriumEnum.KotwaWklejanaM16)
            {
                s = @"MAKC_KOTW_WKLE_M16^";
            }
            else if (nazwa == NazwaAkcesoriumEnum.KotwaWklejanaM20)
            {
                s = @"MAKC_KOTW_WKLE_M20^";
            }
            else if (nazwa == NazwaAkcesoriumEnum.KotwaZiemnaH600)
            {
                s = @"MAKO_KOTW_ZIEM_0600_ZN^^_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaBOSSPIO1000)
            {
                // In the lamp codes kolor is the last segment, with no _SZ after it. For example
                // the RAL9005POLYSK colour gives a code ending BIAL_9005P.
                s = @"NAKD_LAMP_LED^_BOSS_1000_0080_BIAL_kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaBOSSPIO500)
            {
                s = @"NAKD_LAMP_LED^_BOSS_0500_0080_BIAL_kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaLED100Biala)
            {
                s = @"NAKD_LAMP_LED^_1010_W^^^_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaLED60x40Biala)
            {
                s = @"NAKD_LAMP_LED^_6040_W^^^_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaLED80Biala)
            {
                s = @"NAKD_LAMP_LED^_8080_W^^^_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaMINISIMPIO1000)
            {
                s = @"NAKD_LAMP_LED^_SIMP_1000_6040_BIAL_kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaMINISIMPIO500)
            {
                s = @"NAKD_LAMP_LED^_SIMP_0500_6040_BIAL_kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaSIMPIO1000)
            {
                s = @"NAKD_LAMP_LED^_SIMP_1000_0080_BIAL_kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaSIMPIO500)
            {
                s = @"NAKD_LAMP_LED^_SIMP_0500_0080_BIAL_kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ModulZasilajacyCzujnikZmierzchu)
            {
                s = @"NSLD_MODU_ZMIE_0500_0080_D0_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ModulZasilajacyWiFi)
            {
                s = @"NSLD_MODU_WIFI_0500_0080_D0_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.MonitorACO35)
            {
                s = @"MAUE_ACO^_MONI_INSP_3,5C";
            }
            else if (nazwa == NazwaAkcesoriumEnum.MonitorACO7)
            {
                // This code is character-for-character the same as the one returned for
                // WideomonitorBialyINSMP7 further down.
                s = @"MAUE_ACO^_MONI_INSP_7CAL_BIAŁ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PilotMarantec)
            {
                s = @"MAKE_NADA_2KAN_MARA_392";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaGladka200x2500x40)
            {
                // For the plinth-plate codes the numbers are length, width and thickness in
                // four-digit, zero-padded form, matching the 2500, 200 and 40 in the enum name.
                s = @"MAKB_PLYT_COKO_GLAD_2500_0200_0040_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaGladka250x2500x40)
            {
                s = @"MAKB_PLYT_COKO_GLAD_2500_0250_0040_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaPlukana200x2500x60)
            {
                s = @"MAKB_PLYT_COKO_PLUB_2500_0200_0060_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaPlukana200x2980x60)
            {
                s = @"MAKB_PLYT_COKO_PLUB_2980_0200_0060_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaPlukana300x2500x60)
            {
                s = @"MAKB_PLYT_COKO_PLUB_2500_0300_0060_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaPlukana300x2980x60)
            {
                s = @"MAKB_PLYT_COKO_PLUB_2980_0300_0060_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaWibroprasowana200x2500x40)
            {
                s = @"MAKB_PLYT_COKO_WIBR_2500_0200_0040_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaWibroprasowana250x2500x40)
            {
                s = @"MAKB_PLYT_COKO_WIBR_2500_0250_0040_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.RozdzielaczWideoAco)
            {
                s = @"MAUE_ACO^_ROZD_WIDE_CDNV_RAU^";
            }
            else if (nazwa == NazwaAkcesoriumEnum.SamozamykaczLocinoxMammoth)
            {
                // The two Locinox entries are free text with spaces rather than segmented codes.
                // They contain no token, so they are returned unchanged.
                s = @"SAMOZAMYKACZ LOCINOX MAMMOTH ZILV";
            }
            else if (nazwa == NazwaAkcesoriumEnum.SamozamykaczLocinoxTiger)
            {
                s = @"SAMOZAMYKACZ LOCINOX TIGER ZILV";
            }
            else if (nazwa == NazwaAkcesoriumEnum.SkrzynkaNaListyTyp3)
            {
                s = @"NAKD_SKRZ_LIST_DWUS_TYP3_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.SkrzynkaNaListyTyp8)
            {
                s = @"NAKD_SKRZ_LIST_DUZA_TYP8_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.SkrzynkaNaListyTyp7)
            {
                s = @"NAKD_SKRZ_LIST_MALA_TYP7_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytKatowy25x25)
            {
                s = @"NAKD_ELEM_MONT_2525_NIES_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytKatowy50x30)
            {
                s = @"NAKD_ELEM_MONT_5030_NIES_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytKatowy60x40)
            {
                s = @"NAKD_ELEM_MONT_6040_NIES_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytKatowyCokol)
            {
                // This code and the UchwytyDoPlyty codes end in KPL rather than SZ, while the
                // surrounding mounting-element codes end in SZ.
                s = @"MAKD_UCHW_STAL_NIES_kolor_KPL";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytU1)
            {
                s = @"NAKD_ELEM_MONT_2525_1515_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytU2)
            {
                s = @"NAKM_ELEM_MONT_2525_1515_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytU3)
            {
                s = @"NAKD_ELEM_MONT_5030_2020_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytU5)
            {
                s = @"NAKD_ELEM_MONT_6040_6035_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytU6)
            {
                s = @"NAKD_ELEM_MONT_6020_^^^^_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytU7)
            {
                s = @"NAKD_ELEM_MONT_5035_^^^^_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytU8)
            {
                s = @"UAKM_ELEM_MONT_3535_1515_kolor_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytyDoPlyty40x200x35)
            {
                s = @"MAKD_UCHW_STAL_6040_4020_kolor_KPL";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytyDoPlyty40x250x35)
            {
                s = @"MAKD_UCHW_STAL_6040_4025_kolor_KPL";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytyDoPlyty60x200x35)
            {
                s = @"MAKD_UCHW_STAL_6040_6020_kolor_KPL";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytyDoPlyty60x300x35)
            {
                s = @"MAKD_UCHW_STAL_6040_6030_kolor_KPL";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UnifonCyfrowyACO)
            {
                s = @"MAUE_ACO^_UNIF_CYFR_INSP";
            }
            else if (nazwa == NazwaAkcesoriumEnum.WkladZasilajacyZModulemWiFi)
            {
                // Like several other codes here, this one contains Polish letters (Ł). The string
                // is returned as it stands, with no transliteration.
                s = @"NAKE_WKŁA_ZASI_WIFI";
            }
            else if (nazwa == NazwaAkcesoriumEnum.Wlightbox)
            {
                s = @"NAKE_BLEB_MODU_WIFI_WLIG_BOXS_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.Zasilacz100DR)
            {
                s = @"NAKE_ZASI_LAMP_LED^_10DR_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.Zasilacz100LPV)
            {
                s = @"NAKE_ZASI_LAMP_LED^_1024_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.Zasilacz150LPV)
            {
                s = @"NAKE_ZASI_LAMP_LED^_1524_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.Zasilacz30DR)
            {
                s = @"NAKE_ZASI_LAMP_LED^_30DR_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.Zasilacz35LPV)
            {
                s = @"NAKE_ZASI_LAMP_LED^_3524_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.Zasilacz60LPV)
            {
                s = @"NAKE_ZASI_LAMP_LED^_6024_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawACOBrazowy1)
            {
                s = @"MAUE_ACO^_DOMO_ZEST_BRAZ_PA1P";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawACOBrazowy2)
            {
                s = @"MAUE_ACO^_DOMO_ZEST_BRAZ_PA2P";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawACOSrebrny1)
            {
                s = @"MAUE_ACO^_VIDE_ZEST_SREB_PA1P";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawACOSrebrny2)
            {
                s = @"MAUE_ACO^_VIDE_ZEST_SREB_PA2P";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawACOZloty1)
            {
                s = @"MAUE_ACO^_VIDE_ZEST_ZLOT_PA1P";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawACOZloty2)
            {
                s = @"MAUE_ACO^_VIDE_ZEST_ZLOT_PA2P";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PrzyciskWyjsciaElfon)
            {
                s = @"MAUE_ELFO_PRZY_WYJŚ_NATY";
            }
            else if (nazwa == NazwaAkcesoriumEnum.WylacznikZmierzchowyTwilightSwitch)
            {
                s = @"NAKE_BLEB_WYŁĄ_ZMIER_TWILI_SWITCH_SZT";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawTOPDSMarantec515)
            {
                s = @"MAKE_AUTO_MARA_COMF_515^";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawTOPDSMarantec515L)
            {
                s = @"MAKE_AUTO_MARA_COMF_515L";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawFAACDSFAAC414)
            {
                s = @"MAKE_AUTO_FAAC_414^_ALFA_ZEST";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawFAAC741Delta3)
            {
                s = @"MAKE_AUTO_FAAC_741^_DELT_PREM_ZEST";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawFAAC844)
            {
                s = @"MAKE_AUTO_FAAC_844^_PREM_XLED_ZEST";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UbezpieczenieNOF)
            {
                s = @"USŁU_UBEZ_NOF^_KPL";
            }
            else if (nazwa == NazwaAkcesoriumEnum.CzujnikKontaktronowy)
            {
                s = @"NAKE_CZUJ_KONT_B4M^_SATE";
            }
            else if (nazwa == NazwaAkcesoriumEnum.OdbiornikSluchawkowyINSUPG2)
            {
                s = @"MAUE_ACO^_UNIF_INSP_UPG2_BIAŁ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.OdbiornikBezsluchawkowyUP800Bialy)
            {
                s = @"MAUE_ACO^_UNIF_UP^^_800^_BIAŁ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.WideomonitorBialyINSMPR4)
            {
                s = @"MAUE_ACO^_MONI_MPR^_4CAL_BIAŁ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.WideomonitorBialyMP80035)
            {
                s = @"MAUE_ACO^_MONI_MP80_3,5C_BIAŁ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.WideomonitorBialyINSMP7)
            {
                s = @"MAUE_ACO^_MONI_INSP_7CAL_BIAŁ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.WideomonitorCzarnyINSMP7)
            {
                s = @"MAUE_ACO^_MONI_INSP_7CAL_CZAR";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PrzekaznikSSR10ADC)
            {
                s = @"NAKE_PRZE_SSR^10A^_DC^^";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UslugaPakowania)
            {
                s = @"USŁUGA PAKOWANIA";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaGladkaAntracyt200x2500x40)
            {
                // The anthracite plates carry their colour inside the code (020A, 025A, GRAF) and
                // have no kolor token, so the selected Kolor property does not change them.
                s = @"MAKB_PLYT_COKO_GLAD_2500_020A_0040_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaGladkaAntracyt250x2500x40)
            {
                s = @"MAKB_PLYT_COKO_GLAD_2500_025A_0040_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaPelna200x2500x60)
            {
                s = @"MAKB_PLYT_COKO_PELN_2500_0200_0060_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaPelna300x2500x60)
            {
                s = @"MAKB_PLYT_COKO_PELN_2500_0300_0060_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PaletaDrewnianaNOF)
            {
                s = @"PALETA_NOF";
            }
            else if (nazwa == NazwaAkcesoriumEnum.AdapterUNI_Fundamentu)
            {
                s = @"MAKD_ADAP_FUND_PS^^_UNI^_9005M_SZT";
            }
            else if (nazwa == NazwaAkcesoriumEnum.FundamentUNI_90x35x35)
            {
                s = @"MAKB_FUND_PREF_UNIW_9035_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.DomofonACO)
            {
                s = @"MAKE_ACO^_DOMO_ZEST_UNIW_PA1P";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaWibroprasowanaAntracyt200x2500x40)
            {
                s = @"MAKB_PLYT_GRAF_WIBR_2500_0200_0040_SZ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaWibroprasowanaAntracyt250x2500x40)
            {
                s = @"MAKB_PLYT_GRAF_WIBR_2500_0250_0040_SZ";
            }

            //kolor
            s = s.Replace("kolor", GetKolor(wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor, "")) + GetKolor2(wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor, "")));

            //wysokosc
            s = s.Replace("wysokosc", wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Wysokosc, "").WartoscWybranaDouble.ToString().PadRight(4, '^'));

            // At this point every lowercase kolor has become five characters: four from GetKolor
            // and one from GetKolor2. Templates with no token come back exactly as written.
            return s;
        }

        /// <summary>
        /// Static, so one value is shared by every Akcesorium, and assigning it changes it for all
        /// of them at once.
        /// </summary>
        [XmlIgnore]
        public static string prefix = "A";

        /// <summary>
        /// Builds the Polish order description from the same enum chain. Where the text contains
        /// kolor, that token is replaced by a Kolor:[...] label taken from the report text of the
        /// Kolor property. A name with no branch returns an empty string.
        /// </summary>
        public string GetOpisForZamowienie2(WlasciwosciDomyslne wlasciwosciDomyslne)
        {
            string s = string.Empty;

            // Descriptions put options after a pipe, as in "| Opcje: Typ:[Gładki] kolor"; the
            // lowercase kolor there is the placeholder filled in below.
            if (nazwa == NazwaAkcesoriumEnum.BrelokZblizeniowyACO)
            {
                s = @"Brelok zbliżeniowy ACO";
            }
            else if (nazwa == NazwaAkcesoriumEnum.CenterboxFGLBezWyciecia)
            {
                s = @"CenterBox bez wycięcia na domofon | Opcje: Typ:[Gładki] kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.CenterboxFGLNiestandardoweWyciecie)
            {
                s = @"CenterBox z niestandardowym wycięciem | Opcje: Typ:[Gładki] kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.CenterboxFGLZWycieciem)
            {
                s = @"CenterBox z wycięciem na domofon ACO | Opcje: Typ:[Gładki] kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.CenterboxFPRBezWyciecia)
            {
                s = @"CenterBox bez wycięcia na domofon | Opcje: Typ:[Z przetłoczeniami] kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.CenterboxFPRNiestandardoweWyciecie)
            {
                s = @"CenterBox z niestandardowym wycięciem | Opcje: Typ:[Z przetłoczeniami] kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.CenterboxFPRZWycieciem)
            {
                s = @"CenterBox z wycięciem na domofon ACO | Opcje: Typ:[Z przetłoczeniami] kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.CentralaSterujaca)
            {
                s = @"Centrala Sterująca";
            }
            else if (nazwa == NazwaAkcesoriumEnum.FotokomorkaFAACbezprzewodowa)
            {
                s = @"Fotokomórka bezprzewodowa FAAC XP 20W_D z regulacją oka+bateria";
            }
            else if (nazwa == NazwaAkcesoriumEnum.FotokomorkaFAACprzewodowa)
            {
                s = @"Fotokomórka przewodowa FAAC XP 20 D z regulacją oka";
            }
            else if (nazwa == NazwaAkcesoriumEnum.FotokomorkaMARANTECprzewodowa)
            {
                s = @"Fotokomórka przewodowa MARANTEC SPECIAL 633";
            }
            else if (nazwa == NazwaAkcesoriumEnum.GateBox)
            {
                s = @"Moduł Blebox WiFi GateBox";
            }
            else if (nazwa == NazwaAkcesoriumEnum.KatownikMaskujacyZawiasy)
            {
                s = @"Listwa maskująca zawiasy kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.KotwaChemicznaNiskieTemperatury)
            {
                s = @"KOTWA CHEMICZNA DO MONTAŻU W NISKICH TEMPERATURACH 410ml";
            }
            else if (nazwa == NazwaAkcesoriumEnum.KotwaChemicznaStandard)
            {
                s = @"KOTWA CHEMICZNA STANDARD 300ml";
            }
            else if (nazwa == NazwaAkcesoriumEnum.KotwaWklejanaM16)
            {
                s = @"Kotwa wklejana zawiasowa 22x150 M16";
            }
            else if (nazwa == NazwaAkcesoriumEnum.KotwaWklejanaM20)
            {
                s = @"Kotwa wklejana zawiasowa 30X200 M20";
            }
            else if (nazwa == NazwaAkcesoriumEnum.KotwaZiemnaH600)
            {
                s = @"Kotwa ziemna H-600mm ocynkowana";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaBOSSPIO1000)
            {
                s = @"Lampa LED BOSSPIO H = 1000 80x80 | Opcje: Typ:[Biała] kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaBOSSPIO500)
            {
                s = @"Lampa LED BOSSPIO H=500 80x80 | Opcje: Typ:[Biała] kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaLED100Biala)
            {
                s = @"Lampa LED na słupek 100x100 [szt] | Opcje: Typ:[Biała] kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaLED60x40Biala)
            {
                s = @"Lampa LED na słupek 60x40 [szt] | Opcje: Typ:[Biała] kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaLED80Biala)
            {
                s = @"Lampa LED na słupek 80x80 [szt] | Opcje: Typ:[Biała] kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaMINISIMPIO1000)
            {
                s = @"Lampa LED MINI SIMPIO H=1000 60x40 | Opcje: Typ:[Biała] kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaMINISIMPIO500)
            {
                s = @"Lampa LED MINI SIMPIO H=500 60x40 | Opcje: Typ:[Biała] kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaSIMPIO1000)
            {
                s = @"Lampa LED SIMPIO H=1000 80x80 | Opcje: Typ:[Biała] kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.LampaSIMPIO500)
            {
                s = @"Lampa LED SIMPIO H=500 80x80 | Opcje: Typ:[Biała] kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ModulZasilajacyCzujnikZmierzchu)
            {
                // Here the placeholder sits in the middle of the text, so the result reads "...
                // Daszek:[Zaślepka] Kolor:[X] - CZUJNIK ZMIERZCHU".
                s = @"Słupek MODUŁ ZASILAJĄCY H=500 80x80 | Opcje: Daszek:[Zaślepka] kolor - CZUJNIK ZMIERZCHU";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ModulZasilajacyWiFi)
            {
                s = @"Słupek MODUŁ ZASILAJĄCY H=500 80x80 | Opcje: Daszek:[Zaślepka] kolor - WIFI";
            }
            else if (nazwa == NazwaAkcesoriumEnum.MonitorACO35)
            {
                // In a verbatim string a doubled quote yields one quote character, so the result
                // reads Monitor ACO 3,5" INSPIRIO - MPR Biały.
                s = @"Monitor ACO 3,5"" INSPIRIO - MPR Biały";
            }
            else if (nazwa == NazwaAkcesoriumEnum.MonitorACO7)
            {
                s = @"Monitor ACO 7"" INSPIRIO Biały";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PilotMarantec)
            {
                s = @"Nadajnik mini 2-kanałowy 392 868,3 MHz Marantec";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaGladka200x2500x40)
            {
                s = @"Płyta cokołowa gładka 0,2X2,50X0,04 P/II | Kod:[10-0-1]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaGladka250x2500x40)
            {
                s = @"Płyta cokołowa gładka 0,25x2,50x0,04 | Kod:[10-0-8]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaPlukana200x2500x60)
            {
                s = "Płyta cokołowa płukana 0,2x2,50x0,06 oblana\u00A0 9.181.2 | Kod:[10-1-3]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaPlukana200x2980x60)
            {
                s = "Płyta cokołowa płukana 0,2x2,98x0,06 oblana\u00A0\u00A0 6.105 | Kod:[10-1-4]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaPlukana300x2500x60)
            {
                s = "Płyta cokołowa płukana 0,3x2,50x0,06 oblana\u00A0 9.114 | Kod:[10-1-6]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaPlukana300x2980x60)
            {
                s = "Płyta cokołowa płukana 0,3x2,98x0,06 oblana\u00A0\u00A0 9.190 | Kod:[10-1-7]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaWibroprasowana200x2500x40)
            {
                s = "Płyta cokołowa wibroprasowana 0,2x2,50x0,04\u00A0\u00A0 9.401 | Kod:[10-2-1]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaWibroprasowana250x2500x40)
            {
                s = "Płyta cokołowa wibroprasowana 0,25x2,50x0,04\u00A0\u00A0 9.403 | Kod:[10-2-4]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.RozdzielaczWideoAco)
            {
                s = @"Rozdzielacz wideo ACO CDNVRau-DIN - 4 wyjściowy";
            }
            else if (nazwa == NazwaAkcesoriumEnum.SamozamykaczLocinoxMammoth)
            {
                s = @"Samozamykacz Locinox MAMMOTH180 RAL ZILV";
            }
            else if (nazwa == NazwaAkcesoriumEnum.SamozamykaczLocinoxTiger)
            {
                s = @"Samozamykacz Locinox TIGER ZILV";
            }
            else if (nazwa == NazwaAkcesoriumEnum.SkrzynkaNaListyTyp3)
            {
                s = @"Skrzynka dwustronna typ 3 do osadzenia w przęśle | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.SkrzynkaNaListyTyp7)
            {
                s = @"Skrzynka na listy mała typ 7 z uchwytami krótkimi | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.SkrzynkaNaListyTyp8)
            {
                s = @"Skrzynka na listy duża typ 8 z uchwytami długimi | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytKatowy25x25)
            {
                s = @"NOF element montażowy stalowy 25x25/15x15 niestandardowy | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytKatowy50x30)
            {
                s = @"NOF element montażowy stalowy 50x30/20x20 niestandardowy | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytKatowy60x40)
            {
                s = @"NOF element montażowy stalowy 60x40/60x35 niestandardowy | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytKatowyCokol)
            {
                s = @"Uchwyt stalowy niestandardowy | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytU1)
            {
                s = @"NOF element montażowy stalowy 25x15/15x15 | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytU2)
            {
                s = @"NOF element montażowy aluminiowy 25x25/15x15 | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytU3)
            {
                s = @"NOF element montażowy stalowy 50x30/20x20 | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytU5)
            {
                s = @"NOF element montażowy stalowy 60x40/60x35 | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytU6)
            {
                s = @"NOF element montażowy stalowy 60x20 | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytU7)
            {
                s = @"NOF element montażowy stalowy 50x35 | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytU8)
            {
                s = @"Element montażowy stalowy 35x35/15x15 | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytyDoPlyty40x200x35)
            {
                s = @"Uchwyt stalowy uniwersalny 40mm h=200 | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytyDoPlyty40x250x35)
            {
                s = @"Uchwyt stalowy uniwersalny 40mm h=250 | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytyDoPlyty60x200x35)
            {
                s = @"Uchwyt stalowy uniwersalny 60mm h=200 | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UchwytyDoPlyty60x300x35)
            {
                s = @"Uchwyt stalowy uniwersalny 60mm h=300 | Opcje: kolor";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UnifonCyfrowyACO)
            {
                s = @"Unifon cyfrowy ACO INSPIRIO-UP";
            }
            else if (nazwa == NazwaAkcesoriumEnum.WkladZasilajacyZModulemWiFi)
            {
                s = @"Wkład zasilający z modułem WIFI";
            }
            else if (nazwa == NazwaAkcesoriumEnum.Wlightbox)
            {
                s = @"Moduł Blebox WiFi wLightBoxS";
            }
            else if (nazwa == NazwaAkcesoriumEnum.Zasilacz100DR)
            {
                s = @"Zasilacz DR-100-24 Mean Well";
            }
            else if (nazwa == NazwaAkcesoriumEnum.Zasilacz100LPV)
            {
                s = @"Zasilacz LPV-100-24, 100W, IP67";
            }
            else if (nazwa == NazwaAkcesoriumEnum.Zasilacz150LPV)
            {
                s = @"Zasilacz LPV-150-24, 150W, IP67";
            }
            else if (nazwa == NazwaAkcesoriumEnum.Zasilacz30DR)
            {
                s = @"Zasilacz DR-30-24 Mean Well";
            }
            else if (nazwa == NazwaAkcesoriumEnum.Zasilacz35LPV)
            {
                s = @"Zasilacz LPV-35-24, 36W, IP67";
            }
            else if (nazwa == NazwaAkcesoriumEnum.Zasilacz60LPV)
            {
                s = @"Zasilacz LPV-60-24, 60W, IP67";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawACOBrazowy1)
            {
                s = @"Domofon [ACO] Zestaw [Brązowy] Panel [1 Przycisk]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawACOBrazowy2)
            {
                s = @"Domofon [ACO] Zestaw [Brązowy] Panel [2 Przyciski]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawACOSrebrny1)
            {
                s = @"Videodomofon [ACO] Zestaw [Srebrny] Panel [1 Przycisk]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawACOSrebrny2)
            {
                s = @"Videodomofon [ACO] Zestaw [Srebrny] Panel [2 Przyciski]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawACOZloty1)
            {
                s = @"Videodomofon [ACO] Zestaw [Złoty] Panel [1 Przycisk]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawACOZloty2)
            {
                s = @"Videodomofon [ACO] Zestaw [Złoty] Panel [2 Przyciski]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PrzyciskWyjsciaElfon)
            {
                s = @"Przycisk wyjścia natynkowy ELFON";
            }
            else if (nazwa == NazwaAkcesoriumEnum.WylacznikZmierzchowyTwilightSwitch)
            {
                s = @"Wyłącznik zmierzchowy Blebox TwilightSwitch";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawTOPDSMarantec515)
            {
                s = @"Napęd Marantec do bram rozwiernych Comfort 515-2 868 MHz";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawTOPDSMarantec515L)
            {
                s = @"Napęd Marantec do bram rozwiernych Comfort 515-2 L 868 Mhz";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawFAACDSFAAC414)
            {
                s = @"Zestaw startowy ALFA - 414";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawFAAC741Delta3)
            {
                s = @"Zestaw startowy DELTA 3 Premium - 741 + lampa XLED";
            }
            else if (nazwa == NazwaAkcesoriumEnum.ZestawFAAC844)
            {
                s = @"Zestaw 844 ER Premium + lampa XLED";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UbezpieczenieNOF)
            {
                s = @"Ubezpieczenie NOF";
            }
            else if (nazwa == NazwaAkcesoriumEnum.CzujnikKontaktronowy)
            {
                s = @"Czujnik kontaktronowy B4M SATEL";
            }
            else if (nazwa == NazwaAkcesoriumEnum.OdbiornikSluchawkowyINSUPG2)
            {
                s = @"Odbiornik słuchawkowy ACO INS-UP G2 Biały";
            }
            else if (nazwa == NazwaAkcesoriumEnum.OdbiornikBezsluchawkowyUP800Bialy)
            {
                s = @"Odbiornik bezsłuchawkowy ACO UP800 Biały";
            }
            else if (nazwa == NazwaAkcesoriumEnum.WideomonitorBialyINSMPR4)
            {
                // Two apostrophes are not an escape in a verbatim string; both stay in the output,
                // as in 4''.
                s = @"Wideomonitor słuchawkowy ACO 4'' INS - MPR4 Biały";
            }
            else if (nazwa == NazwaAkcesoriumEnum.WideomonitorBialyMP80035)
            {
                s = @"Wideomonitor bezsłuchawkowy ACO 3,5'' MP800 Biały";
            }
            else if (nazwa == NazwaAkcesoriumEnum.WideomonitorBialyINSMP7)
            {
                s = "Wideomonitor\u00A0 ACO 7'' INS - MP7 Biały";
            }
            else if (nazwa == NazwaAkcesoriumEnum.WideomonitorCzarnyINSMP7)
            {
                s = @"Wideomonitor ACO 7'' INS - MP7 Czarny";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PrzekaznikSSR10ADC)
            {
                s = @"Przekaźnik SSR 10A DC";
            }
            else if (nazwa == NazwaAkcesoriumEnum.UslugaPakowania)
            {
                s = @"Usługa pakowania";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaGladkaAntracyt200x2500x40)
            {
                // These two anthracite descriptions contain a lowercase kolor:[Antracyt], and the
                // exclusion below keeps them out of token replacement.
                s = @"Płyta cokołowa gładka 0,2X2,50X0,04 | Kod:[10-0-9] kolor:[Antracyt]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaGladkaAntracyt250x2500x40)
            {
                s = @"Płyta cokołowa gładka 0,25X2,50X0,04 | Kod:[10-0-9] kolor:[Antracyt]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaPelna200x2500x60)
            {
                s = "Płyta cokołowa pełna 0,2X2,50X0,06\u00A0\u00A0 6.111 | Kod:[10-0-3]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaPelna300x2500x60)
            {
                s = "Płyta cokołowa pełna 0,3X2,50X0,06\u00A0\u00A0 6.144 | Kod:[10-0-6]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PaletaDrewnianaNOF)
            {
                // The trailing space is part of the returned description.
                s = @"Paleta drewniana_NOF ";
            }
            else if (nazwa == NazwaAkcesoriumEnum.AdapterUNI_Fundamentu)
            {
                // The text has Kolor with a capital K. The lowercase check below matches it, but
                // the case-sensitive Replace finds no kolor, so the string stays RAL 9005 Mat.
                s = @"Adapter uniwersalny fundamentu prefabrykowanego | Opcje: Kolor:[RAL 9005 Mat]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.FundamentUNI_90x35x35)
            {
                s = @"Fundament Prefabrykowany Uniwersalny 900x350x350mm";
            }
            else if (nazwa == NazwaAkcesoriumEnum.DomofonACO)
            {
                s = @"Domofon [ACO] Zestaw natynkowy-uniwersalny";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaWibroprasowanaAntracyt200x2500x40)
            {
                s = @"Płyta cokołowa wibroprasowana 0,2x2,50x0,04 Kod: 8,201G | Kolor: [Antracyt]";
            }
            else if (nazwa == NazwaAkcesoriumEnum.PlytaWibroprasowanaAntracyt250x2500x40)
            {
                s = @"Płyta cokołowa wibroprasowana 0,25x2,50x0,04 Kod: 8,202G | Kolor: [Antracyt]";
            }

            //kolor

            if (nazwa != NazwaAkcesoriumEnum.PlytaGladkaAntracyt200x2500x40 &&
                nazwa != NazwaAkcesoriumEnum.PlytaGladkaAntracyt250x2500x40 &&
                nazwa != NazwaAkcesoriumEnum.PlytaWibroprasowanaAntracyt200x2500x40 &&
                nazwa != NazwaAkcesoriumEnum.PlytaWibroprasowanaAntracyt250x2500x40 &&
                s.ToLower().Contains("kolor"))
            {
                // Uses the report text of the Kolor property. The branches below re-case only the
                // first matching finish word, because they form an else-if chain.
                string kolor = wlasciwosciDomyslne.GetWlasciwosc(NazwaWlasciwosciEnum.Kolor, "").GetWartoscWybranaForReport(true);
                // Compared in upper case, so any casing of METALICZNA selects the fixed label RAL
                // 9011 SM 401165 in place of the report text.
                if (kolor.ToUpper().Contains("METALICZNA"))
                {
                    kolor = "RAL 9011 SM 401165";
                }
                else if (kolor.Contains("POŁYSK"))
                {
                    // Example: "RAL 7016 POŁYSK" becomes "RAL 7016 Połysk". This check and the
                    // ones after it are case-sensitive on the original text.
                    kolor = kolor.Replace("POŁYSK", "Połysk");
                }
                else if (kolor.Contains("MAT"))
                {
                    // Contains matches MAT anywhere in the text, so "RAL 7016 MAT" becomes "RAL
                    // 7016 Mat".
                    kolor = kolor.Replace("MAT", "Mat");
                }
                else if (kolor.Contains("STRUKTURA"))
                {
                    kolor = kolor.Replace("STRUKTURA", "Struktura");
                }
                else if (kolor.Contains("METALICZNA"))
                {
                    kolor = kolor.Replace("METALICZNA", "Metaliczna");
                }

                // Replaces every lowercase kolor. Example: "Opcje: kolor" with report text "RAL
                // 7016 MAT" gives "Opcje: Kolor:[RAL 7016 Mat]".
                s = s.Replace("kolor", $"Kolor:[{kolor}]");
            }

            return s;
        }

        /// <summary>
        /// Na razie tylko jezyk polski do excela
        /// </summary>
        public string GetOpisForZamowienie()
        {
            // NazwaExcel takes precedence. The fallback NazwaWarstwaJezykowa may itself be null,
            // and in that case null is returned.
            if (string.IsNullOrEmpty(NazwaExcel))
            {
                return NazwaWarstwaJezykowa;
            }
            return NazwaExcel;
        }

        /// <summary>
        /// Returns the four-character colour part of the order code. Named finishes give ZN, MB,
        /// AN, ANVS or ANDB; the listed RAL values give their digits; any other value gives an
        /// empty string. The result is then padded with ^, so Antracyt becomes AN^^ and an unlisted
        /// value becomes ^^^^.
        /// </summary>
        private string GetKolor(Wlasciwosc wl)
        {
            string s = string.Empty;
            switch (wl.WartoscWybrana)
            {
                case WartosciWlasciwosciEnum.Ocynk:
                    s = "ZN";
                    break;

                case WartosciWlasciwosciEnum.ModernBrown:
                    s = "MB";
                    break;

                case WartosciWlasciwosciEnum.Antracyt:
                    s = "AN";
                    break;

                case WartosciWlasciwosciEnum.AntracytVS:
                    s = "ANVS";
                    break;

                case WartosciWlasciwosciEnum.AntracytDB:
                    s = "ANDB";
                    break;

                case WartosciWlasciwosciEnum.RAL1023POLYSK:
                case WartosciWlasciwosciEnum.RAL3020POLYSK:
                case WartosciWlasciwosciEnum.RAL5010POLYSK:
                case WartosciWlasciwosciEnum.RAL6005MAT:
                case WartosciWlasciwosciEnum.RAL6005POLYSK:
                case WartosciWlasciwosciEnum.RAL7016MAT:
                case WartosciWlasciwosciEnum.RAL7016POLYSK:
                case WartosciWlasciwosciEnum.RAL7016STRUKTURA:
                case WartosciWlasciwosciEnum.RAL7024MAT:
                case WartosciWlasciwosciEnum.RAL7024POLYSK:
                case WartosciWlasciwosciEnum.RAL7030MAT:
                case WartosciWlasciwosciEnum.RAL7030POLYSK:
                case WartosciWlasciwosciEnum.RAL7040MAT:
                case WartosciWlasciwosciEnum.RAL8017MAT:
                case WartosciWlasciwosciEnum.RAL8017POLYSK:
                case WartosciWlasciwosciEnum.RAL8019MAT:
                case WartosciWlasciwosciEnum.RAL9005MAT:
                case WartosciWlasciwosciEnum.RAL9005POLYSK:
                case WartosciWlasciwosciEnum.RAL9005VS:
                case WartosciWlasciwosciEnum.RAL9006POLYSK:
                case WartosciWlasciwosciEnum.RAL9010MAT:
                case WartosciWlasciwosciEnum.RAL9010POLYSK:
                case WartosciWlasciwosciEnum.RAL9005STRUKTURA:
                case WartosciWlasciwosciEnum.RAL9011SM:
                    // Takes the first run of digits in the enum member name. Example:
                    // RAL9005STRUKTURA gives 9005 and RAL9011SM gives 9011, so each listed member
                    // yields four characters.
                    s = System.Text.RegularExpressions.Regex.Match(wl.WartoscWybrana.ToString(), @"\d+").Value;
                    break;

                default:

                    break;
            }

            // PadRight only adds characters on the right and never truncates. Example: "ZN"
            // becomes "ZN^^", while ANVS and ANDB already have four characters and stay as they
            // are.
            return s.PadRight(4, '^');
        }

        /// <summary>
        /// Returns the one-character finish suffix: M for matt, P for gloss, S for structure. Every
        /// other value, including RAL9011SM, ModernBrown, RAL9005VS, Ocynk and the Antracyt values,
        /// ends up as ^.
        /// </summary>
        private string GetKolor2(Wlasciwosc wl)
        {
            string s = string.Empty;
            switch (wl.WartoscWybrana)
            {
                case WartosciWlasciwosciEnum.RAL6005MAT:
                case WartosciWlasciwosciEnum.RAL7016MAT:
                case WartosciWlasciwosciEnum.RAL7024MAT:
                case WartosciWlasciwosciEnum.RAL7030MAT:
                case WartosciWlasciwosciEnum.RAL7040MAT:
                case WartosciWlasciwosciEnum.RAL8017MAT:
                case WartosciWlasciwosciEnum.RAL8019MAT:
                case WartosciWlasciwosciEnum.RAL9005MAT:
                case WartosciWlasciwosciEnum.RAL9010MAT:
                    s = "M";
                    break;

                case WartosciWlasciwosciEnum.RAL1023POLYSK:
                case WartosciWlasciwosciEnum.RAL3020POLYSK:
                case WartosciWlasciwosciEnum.RAL5010POLYSK:
                case WartosciWlasciwosciEnum.RAL6005POLYSK:
                case WartosciWlasciwosciEnum.RAL7016POLYSK:
                case WartosciWlasciwosciEnum.RAL7024POLYSK:
                case WartosciWlasciwosciEnum.RAL7030POLYSK:
                case WartosciWlasciwosciEnum.RAL8017POLYSK:
                case WartosciWlasciwosciEnum.RAL9005POLYSK:
                case WartosciWlasciwosciEnum.RAL9006POLYSK:
                case WartosciWlasciwosciEnum.RAL9010POLYSK:
                    s = "P";
                    break;

                case WartosciWlasciwosciEnum.RAL7016STRUKTURA:
                case WartosciWlasciwosciEnum.RAL9005STRUKTURA:
                    s = "S";
                    break;

                case WartosciWlasciwosciEnum.RAL9011SM:
                    s = "^";
                    break;

                case WartosciWlasciwosciEnum.ModernBrown:
                    s = "";
                    break;

                case WartosciWlasciwosciEnum.RAL9005VS:
                    break;
            }

            // PadLeft(1, '^') turns an empty string into "^" and leaves one-character results
            // unchanged. Example: RAL9005VS gives 9005 from GetKolor plus ^ here, so the segment
            // is 9005^.
            return s.PadLeft(1, '^');
        }
    }
}
