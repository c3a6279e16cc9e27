/*
 * Models a parcel-box element built on CenterBox, with a fixed 450 footprint. Its prefix, chosen
 * by WersjaPosesja, is the symbol_elementu key used to read post extension and cross-section from
 * the database. The selected height is split into lower and upper sheet heights, and together with
 * the chosen options it is encoded into the order code and the order description.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRo.ProjectClasses.Elementy
{
    public class PaxBox : CenterBox
    {
        public PaxBox() { }

        /// <summary>
        /// WersjaPosesja set here decides whether the parameterless GetPrefix returns the bare
        /// prefix or the compound one.
        /// </summary>
        public PaxBox(bool wersjaPosesja) : base()
        {
            WersjaPosesja = wersjaPosesja;
        }

        public static string prefix = "X";

        /// <summary>
        /// Unlike the instance overloads, which append prefixPanelowe when wersjaPosesja is false,
        /// this static variant repeats prefix twice.
        /// </summary>
        public static string GetPrefixStatic(bool wersjaPosesja)
        {
            if (wersjaPosesja == false)
            {
                return prefix + prefix;
            }
            return prefix;
        }

        public override string GetPrefix(bool wersjaPosesja)
        {
            if (wersjaPosesja == false)
            {
                return prefix + prefixPanelowe;
            }
            return prefix;
        }


        public override string GetPrefix()
        {
            if (WersjaPosesja == false)
            {
                return prefix + prefixPanelowe;
            }
            return prefix;
        }

        /// <summary>
        /// Element width comes from dimension A, so a width change belongs in GetWymiarA.
        /// </summary>
        public override double GetSzerokoscElementu()
        {
            return GetWymiarA();
        }

        public double GetWymiarA()
        {
            return 450;
        }

        public double GetWymiarB()
        {
            return 450;
        }

        /// <summary>
        /// Filters the database lookup on symbol_elementu equal to the current prefix, so
        /// WersjaPosesja changes which row is read.
        /// </summary>
        public override double NaddatekDlugosciWkopaniaSlupaWZiemie()
        {
            return ElementNieSlup.GetWydluzenieSlupaFromDB(new List<string>
            { 
              $@"symbol_elementu='{GetPrefix()}'"
            });
        }

        public override WlasciwosciClasses.PrzekrojSlupa PrzekrojSlupaZBazyDanych()
        {
            return ElementNieSlup.GetPrzekrojSlupaFromDB(new List<string>
            {
              $@"symbol_elementu='{GetPrefix()}'"
            });
        }

        public override string GetPolishName()
        {
            return $@"PaczkoBox";
        }

        /// <summary>
        /// Every branch keeps lower + upper + 1270 equal to the height, e.g. 1700 gives 430 and 0,
        /// 1820 gives 500 and 50, 2000 gives 530 and 200.
        /// </summary>
        public Dictionary<string, double> GetWysokosciBlach()
        {
            var wysokosc  = GetWartoscWybranaDouble(WlasciwosciClasses.NazwaWlasciwosciEnum.Wysokosc);
            double blachaGorna;
            double blachaDolna;
            if (wysokosc < 1800)
            {
                blachaGorna = 0;
                blachaDolna = wysokosc - 1270;
            }
            else if (wysokosc <= 1850) 
            {
               blachaGorna = 50;
               blachaDolna = wysokosc - (1270 + blachaGorna); 
            }
            else
            {
                blachaDolna = 530;
                blachaGorna = wysokosc - (1270 + blachaDolna);
            }

            return new Dictionary<string, double>
            {
                { "BlachaDolna",blachaDolna },
                { "BlachaGorna", blachaGorna }
            };
        }

        public override string GetKodForZamowienie(Element elLewy, Element elPrawy)
        {
            // The cipher-lock segment is always four characters, "S^^^" or "^^^^", so later fields
            // keep their positions.
            return $@"NAKD_PB^^_{GetWysokosc()}_{GetAdapterKod()}{GetWyciecieDomofonKod()}{GetAdresKod()}_{GetSzyfrator()}_{GetKolor1()}{GetKolor2()}_^^^";
        }

        private object GetSzyfrator()
        {
            if (CzySzyfrator())
            {
                return $@"S^^^";
            }
            else
            {
                return $@"^^^^";
            }
        }

        private bool CzySzyfrator()
        {
            if (GetWartoscWybrana(WlasciwosciClasses.NazwaWlasciwosciEnum.Szyfrator) == WlasciwosciClasses.WartosciWlasciwosciEnum.Tak)
            {
                return true;
            }
            return false;
        }

        public override string GetOpisForZamowienie(Element elLewy, Element elPrawy)
        {
            List<string> listOpisy = new List<string>();
            listOpisy.Add($@"PaczkoBox H={GetWysokosc()} | Opcje:");
            listOpisy.Add(GetWyciecieDomofonOpis() + GetAdresOpis() + GetGrawerOpis() + GetSzyfratorOpis());
            listOpisy.Add(GetKolorOpis());
            // Empty pieces are dropped before joining, so absent options leave no extra spaces,
            // while the option texts inside the second piece are concatenated with no separator.
            return String.Join(" ", (listOpisy.Where(x => !String.IsNullOrEmpty(x))).ToArray());
        }

        private string GetSzyfratorOpis()
        {
            var opis = "";
            if (CzySzyfrator())
            {
                opis += "[Szyfrator]";
            }
            return opis;
        }
    }
}
