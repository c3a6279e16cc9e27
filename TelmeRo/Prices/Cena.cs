/*
 * Holds the price of one element: a base price, a list of surcharge components and the computed
 * total, and converts amounts into the application currency. FillCenaCalosci walks skladniki and
 * works out each component's cenaWyliczona from its surcharge type, its property and the entered
 * property values. It adds each result onto the rounded base price to give cenaCalosci. The
 * GetCena...PoKursie methods convert the base price or the total using the currency and rate
 * stored on the instance. The GetCenaSkladnika lookups read back the list price or computed price
 * of a single component.
 */
using TelmeRo.ProjectClasses.Elementy;
using TelmeRo.WlasciwosciClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace TelmeRo.Prices
{
    public class Cena
    {
        [XmlElement]
        public double cenaPodstawowa;
        [XmlElement]
        public double cenaCalosci;
        /// <summary>
        /// Not serialized, so an instance read back from XML keeps default values for the currency
        /// and a rate of zero until the constructor or one of the GetCena...PoKursie methods sets
        /// both.
        /// </summary>
        [XmlIgnore]
        public WalutaAplikacji waluta;
        [XmlIgnore]
        public decimal kursWalutowy;

        /// <summary>
        /// Components are summed in list order, and the lookup methods below return the first
        /// component that matches a property or identifier, so a later duplicate is never returned.
        /// </summary>
        [XmlArrayItem(typeof(SkladnikCeny))]
        public List<SkladnikCeny> skladniki = new List<SkladnikCeny>();

        public Cena()
        {
        }
        public Cena(WalutaAplikacji waluta, decimal kursWalutowy)
        {
            this.waluta = waluta;
            this.kursWalutowy = kursWalutowy;
        }

        /// <summary>
        /// Rebuilds cenaCalosci from the base price on every call, so repeated calls do not
        /// accumulate. Entered values are strings parsed with double.Parse under the current
        /// culture. A key read through the indexer that is missing throws KeyNotFoundException, and
        /// a non-numeric value given to double.Parse throws FormatException; either leaves
        /// cenaCalosci partly summed. A component that matches no branch, or whose needed keys are
        /// absent, adds nothing and keeps its previous cenaWyliczona.
        /// </summary>
        public void FillCenaCalosci(Dictionary<NazwaWlasciwosciEnum, string> kolekcjaWartosci)
        {
            cenaCalosci = Math.Round(cenaPodstawowa, 2);

            foreach (SkladnikCeny sc in skladniki)
            {
                if (sc.typDoplaty == TypDoplaty.procent)
                {
                    // Percentage of the base price: cenaCennik 5 on a base of 1000 gives 50.00.
                    sc.cenaWyliczona = Math.Round(sc.cenaCennik * cenaPodstawowa / 100, 2);
                    cenaCalosci += sc.cenaWyliczona;
                }

                else if (sc.typDoplaty == TypDoplaty.sztuka)
                {
                    if (sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.BlachaMaskujaca)
                    {
                        // The entered value of this property is the quantity scaled by 1/100:
                        // cenaCennik 80 with a value of "250" gives 200.00.
                        sc.cenaWyliczona = Math.Round(sc.cenaCennik * double.Parse(kolekcjaWartosci[sc.nazwaWlasciwosci]) / 100, 2);
                        cenaCalosci += sc.cenaWyliczona;
                    }
                    else if (sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.WycieciePodSkrzynkePrzeslo || sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.WycieciePodSkrzynkeFurtkaBrama ||
                        sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.SkrzynkaPocztowaPrzeslo || sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.SkrzynkaPocztowaFurtkaBrama)
                    {
                        // These four properties are charged as one piece whatever value is
                        // entered.
                        sc.cenaWyliczona = Math.Round(sc.cenaCennik * 1, 2);
                        cenaCalosci += sc.cenaWyliczona;
                    }
                    else if (sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.NumerDomu || sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.NazwaUlicy)
                    {
                        // Charged at the list price without rounding, unlike the neighbouring
                        // branches.
                        sc.cenaWyliczona = sc.cenaCennik;
                        cenaCalosci += sc.cenaWyliczona;
                    }
                    else if (sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.ListwaZebata)
                    {
                        // Only widths of exactly "4000" and "4500" are priced, at 11 and 13
                        // pieces. Any other width adds nothing to the total.
                        if (kolekcjaWartosci[NazwaWlasciwosciEnum.Szerokosc] == "4000")
                        {
                            // Not rounded, so a list price with more than two decimals carries
                            // straight into the total.
                            sc.cenaWyliczona = sc.cenaCennik * 11;
                        }
                        else if (kolekcjaWartosci[NazwaWlasciwosciEnum.Szerokosc] == "4500")
                        {
                            sc.cenaWyliczona = sc.cenaCennik * 13;
                        }
                        else
                        {
                            sc.cenaWyliczona = 0;
                        }
                        cenaCalosci += sc.cenaWyliczona;
                    }
                    else if (sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.Zaslepka)
                    {
                        // This branch and the four after it each charge one piece without reading
                        // kolekcjaWartosci, so they apply even when the property has no entered
                        // value.
                        sc.cenaWyliczona = Math.Round(sc.cenaCennik * 1, 2);
                        cenaCalosci += sc.cenaWyliczona;
                    }
                    else if (sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.Daszek)
                    {
                        sc.cenaWyliczona = Math.Round(sc.cenaCennik * 1, 2);
                        cenaCalosci += sc.cenaWyliczona;
                    }
                    else if (sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.RodzajStopy)
                    {
                        sc.cenaWyliczona = Math.Round(sc.cenaCennik * 1, 2);
                        cenaCalosci += sc.cenaWyliczona;
                    }
                    else if (sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.SlupBramowyFurtkowy)
                    {
                        sc.cenaWyliczona = Math.Round(sc.cenaCennik * 1, 2);
                        cenaCalosci += sc.cenaWyliczona;
                    }
                    else if (sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.Wysokosc)
                    {
                        sc.cenaWyliczona = Math.Round(sc.cenaCennik * 1, 2);
                        cenaCalosci += sc.cenaWyliczona;
                    }
                    else if (kolekcjaWartosci.ContainsKey(sc.nazwaWlasciwosci))
                    {
                        // Reached only when the property has an entered value. The bracket
                        // quantity comes from the separate UchwytMontazowyIlosc entry, which must
                        // also be present and numeric.
                        if (sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.UchwytMontazowy)
                        {
                            sc.cenaWyliczona = Math.Round(sc.cenaCennik * double.Parse(kolekcjaWartosci[NazwaWlasciwosciEnum.UchwytMontazowyIlosc]), 2);
                            cenaCalosci += sc.cenaWyliczona;
                        }
                        else if (sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.Klamka && kolekcjaWartosci[NazwaWlasciwosciEnum.Klamka].ToString() == WartosciWlasciwosciEnum.PochwytPochwyt.ToString())
                        {
                            // The handle is charged twice when its entered value equals the name
                            // of PochwytPochwyt. Any other Klamka value falls through to the
                            // generic quantity branch below.
                            sc.cenaWyliczona = Math.Round(sc.cenaCennik * 2, 2);
                            cenaCalosci += sc.cenaWyliczona;
                        }
                        else if (sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.KotwaWklejana)
                        {
                            // The quantity comes from the separate KotwaWklejanaIlosc entry, which
                            // must be present and numeric.
                            sc.cenaWyliczona = Math.Round(sc.cenaCennik * double.Parse(kolekcjaWartosci[NazwaWlasciwosciEnum.KotwaWklejanaIlosc]), 2);
                            cenaCalosci += sc.cenaWyliczona;
                        }
                        else
                        {
                            // In the generic case the entered value is the quantity. A non-numeric
                            // value counts as one piece and a negative value as none, so "3" gives
                            // 3 × cenaCennik and "-2" gives 0.
                            if (!double.TryParse(kolekcjaWartosci[sc.nazwaWlasciwosci], out var ilosc))
                                ilosc = 1;

                            if (ilosc < 0)
                                ilosc = 0;

                            sc.cenaWyliczona = Math.Round(sc.cenaCennik * ilosc, 2);
                            cenaCalosci += sc.cenaWyliczona;
                        }
                    }
                }
                else if (sc.typDoplaty == TypDoplaty.brak)
                {
                    if (sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.UchwytMontazowy)
                    {
                        // With no surcharge type, the bracket is still multiplied by its entered
                        // quantity. Every other component adds its rounded list price once.
                        sc.cenaWyliczona = Math.Round(sc.cenaCennik * double.Parse(kolekcjaWartosci[NazwaWlasciwosciEnum.UchwytMontazowyIlosc]), 2);
                        cenaCalosci += sc.cenaWyliczona;
                    }
                    else
                    {
                        sc.cenaWyliczona = Math.Round(sc.cenaCennik, 2);
                        cenaCalosci += sc.cenaWyliczona;
                    }
                }
                else if (sc.typDoplaty == TypDoplaty.komplet)
                {
                    sc.cenaWyliczona = Math.Round(sc.cenaCennik * 1, 2);
                    cenaCalosci += sc.cenaWyliczona;
                }
                else if (sc.typDoplaty == TypDoplaty.mb)
                {
                    // Per-metre prices: entered lengths are in millimetres and are divided by 1000
                    // before multiplying, so "2500" at cenaCennik 40 gives 100.00.
                    if (sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.SlupNajazdowy)
                    {
                        // Without the height entry this post adds nothing, even when Szerokosc is
                        // present.
                        if (kolekcjaWartosci.ContainsKey(NazwaWlasciwosciEnum.SlupNajazdowyWysokosc))
                        {
                            double szerokosc = double.Parse(kolekcjaWartosci[NazwaWlasciwosciEnum.SlupNajazdowyWysokosc]) / 1000;

                            sc.cenaWyliczona = Math.Round(sc.cenaCennik * szerokosc, 2);
                            cenaCalosci += sc.cenaWyliczona;
                        }
                    }
                    else if (sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.ListwaCeownikowa)
                    {
                        if (kolekcjaWartosci.ContainsKey(NazwaWlasciwosciEnum.Wysokosc))
                        {
                            double szerokosc = double.Parse(kolekcjaWartosci[NazwaWlasciwosciEnum.Wysokosc]) / 1000;

                            // Charged for two lengths of the entered height: Wysokosc "1500" at
                            // cenaCennik 10 gives 1.5 × 10 × 2 = 30.00.
                            sc.cenaWyliczona = Math.Round(sc.cenaCennik * szerokosc * 2, 2);
                            cenaCalosci += sc.cenaWyliczona;
                        }
                    }
                    else if (sc.nazwaWlasciwosci == NazwaWlasciwosciEnum.KolorCeownikow)
                    {
                        if (kolekcjaWartosci.ContainsKey(NazwaWlasciwosciEnum.IloscCeownikow) && kolekcjaWartosci.ContainsKey(NazwaWlasciwosciEnum.Szerokosc))
                        {
                            double iloscCeownikow = double.Parse(kolekcjaWartosci[NazwaWlasciwosciEnum.IloscCeownikow]);
                            double szerokosc;


                            // The length per channel is the height when the Wzor value equals the
                            // name of KWARC, and the width otherwise. Wzor, and in the first case
                            // Wysokosc, are read without a ContainsKey check, so a missing entry
                            // throws. For example, 3 channels with width "2000" at cenaCennik 15
                            // give 90.00.
                            if (kolekcjaWartosci[NazwaWlasciwosciEnum.Wzor] == WartosciWlasciwosciEnum.KWARC.ToString())
                            {
                                szerokosc = double.Parse(kolekcjaWartosci[NazwaWlasciwosciEnum.Wysokosc]) / 1000;
                            }
                            else
                            {
                                szerokosc = double.Parse(kolekcjaWartosci[NazwaWlasciwosciEnum.Szerokosc]) / 1000;
                            }

                            sc.cenaWyliczona = Math.Round(sc.cenaCennik * szerokosc * iloscCeownikow, 2);
                            cenaCalosci += sc.cenaWyliczona;
                        }
                    }
                    else if (kolekcjaWartosci.ContainsKey(NazwaWlasciwosciEnum.Szerokosc))
                    {
                        // Any other per-metre component is priced by the width, and adds nothing
                        // when there is no Szerokosc entry.
                        double szerokosc = double.Parse(kolekcjaWartosci[NazwaWlasciwosciEnum.Szerokosc]) / 1000;

                        sc.cenaWyliczona = Math.Round(sc.cenaCennik * szerokosc, 2);
                        cenaCalosci += sc.cenaWyliczona;
                    }
                }
                else
                {
                    // Any other surcharge type adds the list price unrounded and leaves
                    // cenaWyliczona untouched.
                    cenaCalosci += sc.cenaCennik;
                }
            }
        }

        public override string ToString()
        {
            return "Cena podstawowa = " + cenaPodstawowa.ToString("N2");
        }

        /// <summary>
        /// For EUR the amount is divided by the stored rate, so 430 at a rate of 4.3 gives 100.00.
        /// Every other currency is only rounded to two decimals. A rate of zero with EUR yields
        /// infinity rather than an exception, because the division is done in double.
        /// </summary>
        public double GetCenaPoKursie(double cena)
        {
            if (waluta == WalutaAplikacji.EUR)
            {
                return Math.Round(cena / (double)kursWalutowy, 2);
            }
            else
                return Math.Round(cena, 2);
        }

        /// <summary>
        /// Overwrites the stored currency and rate before converting, so later GetCenaPoKursie
        /// calls on the same instance use these values too.
        /// </summary>
        public double GetCenaCalosciPoKursie(WalutaAplikacji waluta, decimal kursWalutowy)
        {
            this.waluta = waluta;
            this.kursWalutowy = kursWalutowy;
            return GetCenaPoKursie(cenaCalosci);
        }

        /// <summary>
        /// Has the same side effect on the stored currency and rate, applied to the base price.
        /// </summary>
        public double GetCenaPodstawowaPoKursie(WalutaAplikacji waluta, decimal kursWalutowy)
        {
            this.waluta = waluta;
            this.kursWalutowy = kursWalutowy;
            return GetCenaPoKursie(cenaPodstawowa);
        }

        /// <summary>
        /// Returns the list price of the first component for the property. It returns 0 when the
        /// list is null or has no match, so a missing component and a free one look the same.
        /// </summary>
        public double GetCenaSkladnika(NazwaWlasciwosciEnum nazwaWlasciwosci)
        {
            if (skladniki == null)
                return 0;

            var results = skladniki.Where(r => r.nazwaWlasciwosci.Equals(nazwaWlasciwosci));
            if (results.Any())
                return results.First().cenaCennik;
            else
                return 0;
        }
        public double GetCenaSkladnikaIdentyf(string nazwaIdentyfikatora)
        {
            if (skladniki == null)
                return 0;

            // Equals is called on each component's identifier in turn, so a null identifier on a
            // component checked before the match throws NullReferenceException.
            var results = skladniki.Where(r => r.identyfikatorCennika.Equals(nazwaIdentyfikatora));
            if (results.Any())
                return results.First().cenaCennik;
            else
                return 0;
        }

        /// <summary>
        /// Does the same lookup but returns the value last stored by FillCenaCalosci, so the result
        /// is current only after that method has run on the present values.
        /// </summary>
        public double GetCenaSkladnikaWyliczona(NazwaWlasciwosciEnum nazwaWlasciwosci)
        {
            if (skladniki == null)
                return 0;

            var results = skladniki.Where(r => r.nazwaWlasciwosci.Equals(nazwaWlasciwosci));
            if (results.Any())
                return results.First().cenaWyliczona;
            else
                return 0;
        }
    }
}
