/*
 * Chooses how many bars fit across the length So and at what spacing. The spacing stays on 1-unit
 * steps between rozstawKsiazkowyMin and rozstawKsiazkowyMax, and both edge distances stay within
 * their ranges. Policz and PoliczOnyks reset the per-call state, run PoliczPrety or
 * PoliczPretyOnyks, and then restore o1_ZakresMax, which a handle distance may raise. Both workers
 * try three candidate counts. Each count gives an interval of spacings that keeps the margins in
 * range, and the fitting candidate whose spacing from ZnajdzNajblizszyWlasciowyRozstaw is closest
 * to rozstawKsiazkowy is kept. They write the result properties and return a layout text, or a
 * text listing the tried intervals when nothing fits.
 */
using System;

namespace ObleTix.Wzory
{
    /// <summary>
    /// Computes bar layout for one panel; set the public inputs, then call Policz or PoliczOnyks
    /// and read the result properties only when wynikPoprawny is true.
    /// </summary>
    public class RozmieszczeniePretow
    {
        public double odlegloscDoOsiPierszegoPreta { get; private set; }
        public double odlegloscDoOsiOstatniegoPreta { get; private set; }
        public double rozstaw { get; private set; }
        public int iloscPretow { get; private set; }
        public double dodatkoweRozsuniecieNaSrodkowymPrecie { get; private set; }
        /// <summary>
        /// Set by PoliczPretyOnyks to half the outer-bar total of the attempt in use, so 4, 5 and 6
        /// give 2, 2.5 and 3.
        /// </summary>
        public float ileSkrajnychPretowOnyks { get; set; }
        public bool wynikPoprawny { get; private set; }

        /// <summary>
        /// Edge range for the first bar. It is copied into the o2 range at every call, so both
        /// edges start from the same limits.
        /// </summary>
        public double o1_ZakresMin { get; set; }
        
        /// <summary>
        /// May be raised for the length of one call to match a larger handle distance; Policz and
        /// PoliczOnyks put the given value back afterwards.
        /// </summary>
        public double o1_ZakresMax { get; set; }
        /// <summary>
        /// Range for the last bar's edge distance. These start values are replaced by the o1 range
        /// at the start of each Policz or PoliczOnyks call, and a handle distance can then raise
        /// both.
        /// </summary>
        private double o2_ZakresMin = 50;
        private double o2_ZakresMax = 106;
        public int przeswitMiedzyPretamiPrzyZamku = 115;


        /// <summary>
        /// Preferred spacing. Candidates are ranked by how close their chosen spacing is to it, and
        /// each decorative element takes ileSzywnoRazyRozstawKsiazkowy spacings of exactly this
        /// size out of So.
        /// </summary>
        public double rozstawKsiazkowy { get; set; }
        /// <summary>
        /// For each decorative element, this many spacings of rozstawKsiazkowy are removed from the
        /// span and this many bars are added to every candidate total.
        /// </summary>
        public int ileSzywnoRazyRozstawKsiazkowy { get; set; }
        /// <summary>
        /// Second spacing, read only by the Onyks layout. There each group adds the difference
        /// rozstawKsiazkowy2 - rozstawKsiazkowy to the fixed length.
        /// </summary>
        public double rozstawKsiazkowy2 { get; set; }
        /// <summary>
        /// The spacing searches step by 1 between these limits, starting from rozstawKsiazkowy or
        /// from one of the limits, so any chosen spacing is one of those stepped values.
        /// </summary>
        public double rozstawKsiazkowyMin { get; set; }
        public double rozstawKsiazkowyMax { get; set; }

        /// <summary>
        /// JakaPozadanaIloscPretow maps nieparzysta, priorytetNieparzysta and
        /// nieparzystaDopuszczoneZwezoneMarginesy to odd, and parzysta and priortyteParzysta to
        /// even. Every mode except nieparzysta and parzysta also gets the parity-free retry in
        /// PoliczPrety. nieparzystaDopuszczoneZwezoneMarginesy turns an even result odd by adding a
        /// bar.
        /// </summary>
        public enum WymuszonaLiczbaPretow
        {
            dowolna,
            nieparzysta,
            parzysta,
            priorytetNieparzysta,
            priortyteParzysta,
            nieparzystaDopuszczoneZwezoneMarginesy
        }
        public WymuszonaLiczbaPretow wymuszonaLiczbaPretow { get; set; }



        /// <summary>
        /// Total length shared by the two edge distances, the regular spacings and the decorative
        /// spacings; every margin formula subtracts those parts from it.
        /// </summary>
        public double So { get; set; }
        /// <summary>
        /// ilePol - 1 scales o1 and the middle spread in PoliczPrety, and the reserved widths in
        /// PoliczPretyOnyks. For dowolna, ilePol of 2 also asks for an odd count.
        /// </summary>
        public int ilePol { get; set; }
        public int ileElementowOzdobnych { get; set; }
        public double szerokoscPreta { get; set; }
        public double szerokoscPretaWzmocnieniowego { get; set; }
        /// <summary>
        /// When above 0 it becomes the last edge's minimum and raises the maxima to at least that
        /// value; PoliczPretyOnyks raises the first edge's maximum only when ilePol is 1.
        /// </summary>
        public double odlegloscDoOsiPretaOdKlamki { get; set; }
        /// <summary>
        /// Enables the second pass in PoliczPrety, which reserves o1, pushes both margins to their
        /// maxima and puts what is left into the middle spread.
        /// </summary>
        public bool dopuszczamySzerszyRozstawNaSrodkowymPrecie { get; set; }

        /// <summary>
        /// PoliczPretyOnyks picks its outer-bar totals by this type, and PoliczPrety never runs the
        /// wider-middle pass for przeslo.
        /// </summary>
        public enum TypElementu
        {
            przeslo,
            furtka,
            bramaDS,
            bramaP
        }

        public TypElementu typElementu { get; set; }

        public RozmieszczeniePretow()
        {

        }

        /// <summary>
        /// Returns the layout text when a count fits; otherwise it returns the text listing the
        /// three candidate counts with their intervals marked + or -.
        /// </summary>
        public string Policz()
        {
            // Copying here resets any widening left in o2_ZakresMin/o2_ZakresMax by a previous
            // call with a handle distance; the validity and middle-bar spread of a previous call
            // are cleared too.
            o2_ZakresMin = o1_ZakresMin;
            o2_ZakresMax = o1_ZakresMax;
            wynikPoprawny = false;
            dodatkoweRozsuniecieNaSrodkowymPrecie = 0;
            // A handle distance widens o1_ZakresMax for this call only, so the given value is put
            // back.
            double o1_ZakresMaxPodany = o1_ZakresMax;
            string wynik = PoliczPrety();
            o1_ZakresMax = o1_ZakresMaxPodany;
            return wynik;
        }

        /// <summary>
        /// Resets as Policz does, but it clears rozstaw instead of the middle spread.
        /// </summary>
        public string PoliczOnyks()
        {
            o2_ZakresMin = o1_ZakresMin;
            o2_ZakresMax = o1_ZakresMax;
            wynikPoprawny = false;
            rozstaw = 0;
            double o1_ZakresMaxPodany = o1_ZakresMax;
            string wynik = PoliczPretyOnyks();
            o1_ZakresMax = o1_ZakresMaxPodany;
            return wynik;
        }

        /// <summary>
        /// Each loop pass builds candidate counts A, B and C with their spacing intervals and picks
        /// one of the required parity. It may run again in narrowed-margin mode. After the loop
        /// come a parity-free retry and the final margin calculation.
        /// </summary>
        private string PoliczPrety()
        {
            string wynik = "";

            double wynikRozstawDZIALA_O1 = 0;
            double wynikRozstawDZIALA_O2 = 0;
            bool ZwezamyMarginesy = false;

            // For example, a handle distance of 120 with the range 50-106 gives the last edge
            // 120-120 and a first-edge maximum of 120.
            if (odlegloscDoOsiPretaOdKlamki > 0)
            {
                o2_ZakresMin = odlegloscDoOsiPretaOdKlamki;
                o2_ZakresMax = o2_ZakresMin > o2_ZakresMax ? o2_ZakresMin : o2_ZakresMax;
                o1_ZakresMax = o2_ZakresMax;
            }

            // On the narrowed pass this holds the width reserved for wider middle bars; on the
            // first pass it is 0.
            double o1 = 0;//do ostatecznego rozmieszczenia prętów usawiane dodatkowe rozsunięcie

            int iloscA;
            int iloscB;
            int iloscC;
            double przedzialA_KoniecOpozniony;
            double przedzialA_Koniec;
            double przedzialB_KoniecOpozniony;
            double przedzialB_Koniec;
            double przedzialC_KoniecOpozniony;
            double przedzialC_Koniec;
            int iloscPretowA;
            int iloscPretowB;
            int iloscPretowC;
            string wynikA;
            string wynikB;
            string wynikC;

            while (true)
            {
                // Longest span left for regular spacings: both margins at their minimums, with the
                // decorative spacings taken out first.
                double maxWysokoscRozstawuA = So - o1_ZakresMin - o2_ZakresMin - ileElementowOzdobnych * ileSzywnoRazyRozstawKsiazkowy * rozstawKsiazkowy;
                // Shortest span: both margins at their maximums, with o1 also removed.
                double maxWysokoscRozstawuC = So - o1_ZakresMax - o2_ZakresMax - ileElementowOzdobnych * ileSzywnoRazyRozstawKsiazkowy * rozstawKsiazkowy - o1;

                // Candidate bar counts: fewest (A), one more (B) and two more (C); when the spans
                // give counts other than one apart, B is set one above A, so C keeps A's parity.
                iloscB = (int)(maxWysokoscRozstawuA / rozstawKsiazkowy) + 1;
                iloscA = (int)(maxWysokoscRozstawuC / rozstawKsiazkowy) + 1;
                if (iloscB != iloscA + 1)
                {
                    iloscB = iloscA + 1;
                }
                // For example, spans of 900 and 800 with rozstawKsiazkowy 100 give A = 9, B = 10
                // and C = 11.
                iloscC = iloscB + 1;

                // A count n allows spacings from shortest span/(n-1) up to longest span/(n-1).
                // With the numbers above, A gives 100-112.5, B gives 88.9-100 and C gives 80-90.
                przedzialA_KoniecOpozniony = maxWysokoscRozstawuC / (iloscA - 1);
                przedzialA_Koniec = maxWysokoscRozstawuA / (iloscA - 1);

                przedzialB_KoniecOpozniony = maxWysokoscRozstawuC / (iloscB - 1);
                przedzialB_Koniec = maxWysokoscRozstawuA / (iloscB - 1);

                przedzialC_KoniecOpozniony = maxWysokoscRozstawuC / (iloscC - 1);
                przedzialC_Koniec = maxWysokoscRozstawuA / (iloscC - 1);

                // The totals add the bars of the decorative elements, and these totals are what
                // iloscPretow receives.
                iloscPretowA = iloscA + ileElementowOzdobnych * ileSzywnoRazyRozstawKsiazkowy;
                iloscPretowB = iloscB + ileElementowOzdobnych * ileSzywnoRazyRozstawKsiazkowy;
                iloscPretowC = iloscC + ileElementowOzdobnych * ileSzywnoRazyRozstawKsiazkowy;

                wynikA = "-";
                wynikB = "-";
                wynikC = "-";

                // + marks a count whose interval holds at least one stepped spacing. In the
                // example A and B hold 100, while C passes only if rozstawKsiazkowyMin is 90 or
                // less.
                if (CzyRozstawMiesciSieWPrzedziale(przedzialA_KoniecOpozniony, przedzialA_Koniec))
                {
                    wynikA = "+";
                }

                if (CzyRozstawMiesciSieWPrzedziale(przedzialB_KoniecOpozniony, przedzialB_Koniec))
                {
                    wynikB = "+";
                }

                if (CzyRozstawMiesciSieWPrzedziale(przedzialC_KoniecOpozniony, przedzialC_Koniec))
                {
                    wynikC = "+";
                }

                // Parity check uses count A; C has the same parity as A and B the opposite, so B
                // is tried only when parity is free (0).
                if ((iloscPretowA % 2 == JakaPozadanaIloscPretow()%2) || (JakaPozadanaIloscPretow() == 0))
                {
                    // The best spacing starts at 0, so the first fitting candidate wins whenever
                    // its spacing is under twice rozstawKsiazkowy. Later candidates must be
                    // strictly closer, so ties keep the larger count.
                    double wynikRozstawDZIALA = 0;

                    if (wynikC == "+")
                    {
                        // ZwezamyMarginesy is true only on the narrowed pass. If the count
                        // recorded for that pass now fits, the layout drops back to normal
                        // margins.
                        if(iloscPretowC == iloscPretow)
                        {
                            ZwezamyMarginesy = false;
                        }

                        double wynikRozstawC = ZnajdzNajblizszyWlasciowyRozstaw(przedzialC_KoniecOpozniony, przedzialC_Koniec, ZwezamyMarginesy);
                        if (Math.Abs(rozstawKsiazkowy - wynikRozstawC) < Math.Abs(rozstawKsiazkowy - wynikRozstawDZIALA))
                        {
                            wynikRozstawDZIALA = wynikRozstawC;
                            wynikRozstawDZIALA_O1 = przedzialC_KoniecOpozniony;
                            wynikRozstawDZIALA_O2 = przedzialC_Koniec;
                            iloscPretow = iloscPretowC;
                            wynikPoprawny = true;
                        }
                    }

                    if (wynikB == "+" && JakaPozadanaIloscPretow() == 0)
                    {
                        // Once a result exists in narrowed mode, candidates with fewer bars are
                        // not tried.
                        if(!wynikPoprawny || wynikPoprawny && ZwezamyMarginesy == false)
                        {
                            if(iloscPretowB == iloscPretow)
                            {
                                ZwezamyMarginesy = false;
                            }

                            double wynikRozstawB =  ZnajdzNajblizszyWlasciowyRozstaw(przedzialB_KoniecOpozniony, przedzialB_Koniec, ZwezamyMarginesy);
                            if (Math.Abs(rozstawKsiazkowy - wynikRozstawB) < Math.Abs(rozstawKsiazkowy - wynikRozstawDZIALA))
                            {
                                wynikRozstawDZIALA = wynikRozstawB;
                                wynikRozstawDZIALA_O1 = przedzialB_KoniecOpozniony;
                                wynikRozstawDZIALA_O2 = przedzialB_Koniec;
                                iloscPretow = iloscPretowB;
                                wynikPoprawny = true;
                            }
                        }
                    }

                    if (wynikA == "+")
                    {
                        if(!wynikPoprawny || wynikPoprawny && ZwezamyMarginesy == false)
                        {
                            if(iloscPretowA == iloscPretow)
                            {
                                ZwezamyMarginesy = false;
                            }

                            double wynikRozstawA = ZnajdzNajblizszyWlasciowyRozstaw(przedzialA_KoniecOpozniony, przedzialA_Koniec, ZwezamyMarginesy);
                            if (Math.Abs(rozstawKsiazkowy - wynikRozstawA) < Math.Abs(rozstawKsiazkowy - wynikRozstawDZIALA))
                            {
                                wynikRozstawDZIALA = wynikRozstawA;
                                wynikRozstawDZIALA_O1 = przedzialA_KoniecOpozniony;
                                wynikRozstawDZIALA_O2 = przedzialA_Koniec;
                                iloscPretow = iloscPretowA;
                                wynikPoprawny = true;
                            }
                        }
                        
                    }
                }
                else if (wynikB == "+")
                {
                    // A has the wrong parity, and so does C, so B is the only count of the
                    // required parity and is taken without comparing spacings.
                    wynikRozstawDZIALA_O1 = przedzialB_KoniecOpozniony;
                    wynikRozstawDZIALA_O2 = przedzialB_Koniec;
                    if(iloscPretowB == iloscPretow)
                    {
                        ZwezamyMarginesy = false;
                    }
                    iloscPretow = iloscPretowB;

                    wynikPoprawny = true;
                }

                // The narrowed pass runs only when it is enabled, ilePol is above 1, the type is
                // not przeslo and the first pass found nothing; every other case leaves the loop.
                if(dopuszczamySzerszyRozstawNaSrodkowymPrecie == true) 
                {
                    if(ilePol > 1 && typElementu != TypElementu.przeslo)
                    {
                        if(wynikPoprawny == false && o1 == 0)
                        {
                            // In narrowed mode ZnajdzNajblizszyWlasciowyRozstaw returns the
                            // largest fitting spacing instead of the one nearest rozstawKsiazkowy.
                            ZwezamyMarginesy = true;
                            
                            // Records the count that fitted on this pass, preferring the most
                            // bars, so the next pass can tell whether the same count fits there.
                            if(wynikC == "+")
                            {
                                iloscPretow = iloscPretowC;
                            }
                            else if(wynikB == "+")
                            {
                                iloscPretow = iloscPretowB;
                            }
                            else if(wynikA == "+")
                            {
                                iloscPretow = iloscPretowA;
                            }

                            // For example, 2 fields with widths of 40 and 20 give o1 = 20, which
                            // shortens the short span on the next pass.
                            o1  = (ilePol -1) * (szerokoscPretaWzmocnieniowego - szerokoscPreta);
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }

            // Parity-free retry using the last pass's candidates, with the same C, B, A order and
            // closeness rule. Under nieparzysta and parzysta the result simply stays invalid.
            if (wynikPoprawny == false)
            {
                if(wymuszonaLiczbaPretow == WymuszonaLiczbaPretow.dowolna || wymuszonaLiczbaPretow == WymuszonaLiczbaPretow.priorytetNieparzysta || wymuszonaLiczbaPretow == WymuszonaLiczbaPretow.priortyteParzysta || wymuszonaLiczbaPretow == WymuszonaLiczbaPretow.nieparzystaDopuszczoneZwezoneMarginesy)
                {
                    double wynikRozstawDZIALA = 0;

                    if(wynikC == "+")
                    {
                        if(iloscPretowC == iloscPretow)
                        {
                            ZwezamyMarginesy = false;
                        }

                        double wynikRozstawC = ZnajdzNajblizszyWlasciowyRozstaw(przedzialC_KoniecOpozniony, przedzialC_Koniec, ZwezamyMarginesy);
                        if (Math.Abs(rozstawKsiazkowy - wynikRozstawC) < Math.Abs(rozstawKsiazkowy - wynikRozstawDZIALA))
                        {
                            wynikRozstawDZIALA = wynikRozstawC;
                            wynikRozstawDZIALA_O1 = przedzialC_KoniecOpozniony;
                            wynikRozstawDZIALA_O2 = przedzialC_Koniec;
                            iloscPretow = iloscPretowC;
                            wynikPoprawny = true;
                        }
                    }

                    if(wynikB == "+")
                    {
                        if(!wynikPoprawny || wynikPoprawny && ZwezamyMarginesy == false)
                        {
                            if(iloscPretowB == iloscPretow)
                            {
                                ZwezamyMarginesy = false;
                            }

                            double wynikRozstawB = ZnajdzNajblizszyWlasciowyRozstaw(przedzialB_KoniecOpozniony, przedzialB_Koniec, ZwezamyMarginesy);
                            if (Math.Abs(rozstawKsiazkowy - wynikRozstawB) < Math.Abs(rozstawKsiazkowy - wynikRozstawDZIALA))
                            {
                                wynikRozstawDZIALA = wynikRozstawB;
                                wynikRozstawDZIALA_O1 = przedzialB_KoniecOpozniony;
                                wynikRozstawDZIALA_O2 = przedzialB_Koniec;
                                iloscPretow = iloscPretowB;
                                wynikPoprawny = true;
                            }
                        }
                    }

                    if(wynikA == "+")
                    {
                        if(!wynikPoprawny || wynikPoprawny && ZwezamyMarginesy == false)
                        {
                            if(iloscPretowA == iloscPretow)
                            {
                                ZwezamyMarginesy = false;
                            }

                            double wynikRozstawA = ZnajdzNajblizszyWlasciowyRozstaw(przedzialA_KoniecOpozniony, przedzialA_Koniec, ZwezamyMarginesy);
                            if (Math.Abs(rozstawKsiazkowy - wynikRozstawA) < Math.Abs(rozstawKsiazkowy - wynikRozstawDZIALA))
                            {
                                wynikRozstawDZIALA = wynikRozstawA;
                                wynikRozstawDZIALA_O1 = przedzialA_KoniecOpozniony;
                                wynikRozstawDZIALA_O2 = przedzialA_Koniec;
                                iloscPretow = iloscPretowA;
                                wynikPoprawny = true;
                            }
                        }
                    }
                }
            }

            // The listing text; it is returned unchanged when no layout was found.
            wynik = string.Format("So: {0}, Il. pretów A: {1}, Il. prętów B: {2}, Il. prętów C: {3}, przedział A: [{4:f2}-{5:f2}], przedział B: [{6:f2}-{7:f2}], przedział C: [{8:f2}-{9:f2}] A{10}, B{11}, C{12} ",
                   So, iloscPretowA, iloscPretowB, iloscPretowC, przedzialA_KoniecOpozniony, przedzialA_Koniec, przedzialB_KoniecOpozniony, przedzialB_Koniec, przedzialC_KoniecOpozniony, przedzialC_Koniec, wynikA, wynikB, wynikC);


            if (wynikPoprawny)
            {
                if (iloscPretow % 2 == 0 &&  wymuszonaLiczbaPretow  == WymuszonaLiczbaPretow.nieparzystaDopuszczoneZwezoneMarginesy)
                {
                    iloscPretow++;
                    rozstaw = rozstawKsiazkowyMin;
                    odlegloscDoOsiPierszegoPreta = o1_ZakresMin;
                    odlegloscDoOsiOstatniegoPreta = o2_ZakresMin;

                    // Splits the rest evenly between both margins. For example, So 1000, no
                    // decorative elements, 9 bars after the increment and rozstaw 98 give (1000 -
                    // 8*98)/2 = 108 per side.
                    odlegloscDoOsiOstatniegoPreta = (So - ileElementowOzdobnych * ileSzywnoRazyRozstawKsiazkowy * rozstawKsiazkowy - (iloscPretow - 1 - ileElementowOzdobnych * ileSzywnoRazyRozstawKsiazkowy) * rozstaw) / 2;
                    odlegloscDoOsiPierszegoPreta = odlegloscDoOsiOstatniegoPreta;


                    wynik = string.Format("So: {0}, Il. pretów: {1}, rozstaw: {2}, do 1 preta: {3:f2}, do ostatniego preta: {4:f2}, dodatkowe rozsuniecie: {5:f2}",
                        So, iloscPretow, rozstaw, odlegloscDoOsiPierszegoPreta, odlegloscDoOsiOstatniegoPreta, dodatkoweRozsuniecieNaSrodkowymPrecie);
                    return wynik;
                }

                // The spacing is searched again in the chosen count's stored interval, using the
                // current margin mode.
                rozstaw = ZnajdzNajblizszyWlasciowyRozstaw(wynikRozstawDZIALA_O1, wynikRozstawDZIALA_O2, ZwezamyMarginesy);
                if (ZwezamyMarginesy == false)
                {
                    // Normal mode centres the bars: So 1000, 9 bars, rozstaw 100 and no decorative
                    // elements give 100 per side. A last margin under o2_ZakresMin is raised to
                    // it, and the first margin takes the remainder.
                    odlegloscDoOsiOstatniegoPreta = (So - ileElementowOzdobnych * ileSzywnoRazyRozstawKsiazkowy * rozstawKsiazkowy - ((iloscPretow - 1) - ileElementowOzdobnych * ileSzywnoRazyRozstawKsiazkowy) * rozstaw) / 2;
                    if (odlegloscDoOsiOstatniegoPreta < o2_ZakresMin)
                    {
                        odlegloscDoOsiOstatniegoPreta = o2_ZakresMin;
                    }
                    odlegloscDoOsiPierszegoPreta = So - odlegloscDoOsiOstatniegoPreta - ileElementowOzdobnych * ileSzywnoRazyRozstawKsiazkowy * rozstawKsiazkowy - (iloscPretow - 1 - ileElementowOzdobnych * ileSzywnoRazyRozstawKsiazkowy) * rozstaw;
                }
                else
                {
                    // Narrowed mode fixes both margins at their maxima and splits what is left
                    // into (ilePol - 1) * 2 equal parts; for example, 20 left with 2 fields gives
                    // 10.
                    odlegloscDoOsiOstatniegoPreta = o2_ZakresMax;
                    odlegloscDoOsiPierszegoPreta = o1_ZakresMax;
                    dodatkoweRozsuniecieNaSrodkowymPrecie = (So - odlegloscDoOsiPierszegoPreta - odlegloscDoOsiOstatniegoPreta - ileElementowOzdobnych * ileSzywnoRazyRozstawKsiazkowy * rozstawKsiazkowy - (iloscPretow - 1 - ileElementowOzdobnych * ileSzywnoRazyRozstawKsiazkowy) * rozstaw) / ((ilePol - 1) * 2);
                }

                wynik = string.Format("So: {0}, Il. pretów: {1}, rozstaw: {2}, do 1 preta: {3:f2}, do ostatniego preta: {4:f2}, dodatkowe rozsuniecie: {5:f2}",
                   So, iloscPretow, rozstaw,odlegloscDoOsiPierszegoPreta, odlegloscDoOsiOstatniegoPreta, dodatkoweRozsuniecieNaSrodkowymPrecie);
                
            }
            return wynik;
        }

        bool CzyRozstawMiesciSieWPrzedziale(double startPrzedzial, double koniecPrzedzial)
        {
            // Steps up from rozstawKsiazkowyMin by 1 and reports whether any value up to
            // rozstawKsiazkowyMax lies in the interval. For example, limits 98-102 pass the
            // interval 99.5-100.3 on 100, but fail 100.2-100.8.
            for (double rsw = rozstawKsiazkowyMin; rsw <= rozstawKsiazkowyMax; rsw++)
            {
                if (rsw >= startPrzedzial && rsw <= koniecPrzedzial)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Zwraca wartość 1 kiedy powinna wyjść nieparzysta ilość prętów zasadniczych, 2 kiedy parzysta, 0 kiedy powinno poszukać odległości w osi parzystej i nieparzystej i wybrać lepsze 
        /// </summary>
        int JakaPozadanaIloscPretow()
        {
            if (wymuszonaLiczbaPretow == WymuszonaLiczbaPretow.nieparzysta || wymuszonaLiczbaPretow == WymuszonaLiczbaPretow.priorytetNieparzysta || wymuszonaLiczbaPretow == WymuszonaLiczbaPretow.nieparzystaDopuszczoneZwezoneMarginesy)
            {
                return 1;
            }
            else if (wymuszonaLiczbaPretow == WymuszonaLiczbaPretow.parzysta || wymuszonaLiczbaPretow == WymuszonaLiczbaPretow.priortyteParzysta)
            {
                return 2;
            }


            else
            {
                // Under dowolna, two fields ask for odd; otherwise the decorative elements decide.
                // With none, parity is free. With an even multiplier, an odd number of elements
                // asks for odd and an even number leaves it free. With an odd multiplier, an odd
                // number asks for even and an even number leaves it free.
                if (ilePol == 2)
                {
                    return 1;
                }
                else
                {
                    if (ileElementowOzdobnych == 0)
                    {
                        return 0;
                    }
                    else
                    {
                        if (ileSzywnoRazyRozstawKsiazkowy % 2 == 0)
                        {
                            return ileElementowOzdobnych % 2;
                        }
                        else
                        {
                            if (ileElementowOzdobnych % 2 == 1)
                            {
                                return 2;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Returns the stepped spacing in the interval nearest rozstawKsiazkowy, or the largest one
        /// when the flag is set, or 0 when there is none; the parameter shadows the property of the
        /// same name.
        /// </summary>
        private double ZnajdzNajblizszyWlasciowyRozstaw(double PrzedzialStart, double PrzedzialKoniec, bool dopuszczamySzerszyRozstawNaSrodkowymPrecie)
        {
            if (dopuszczamySzerszyRozstawNaSrodkowymPrecie)
            {
                for (double rsw = rozstawKsiazkowyMax; rsw >= rozstawKsiazkowyMin; rsw--)
                {
                    if (rsw >= PrzedzialStart && rsw <= PrzedzialKoniec)
                    {
                        return rsw;
                    }
                }
            }
            else
            {
                // Searching downward first is enough: an interval holding values on both sides of
                // rozstawKsiazkowy also holds rozstawKsiazkowy itself. For example,
                // rozstawKsiazkowy 100 with the interval 100.5-102.5 finds nothing here and finds
                // 101 in the upward loop.
                for (double rsw = rozstawKsiazkowy; rsw >= rozstawKsiazkowyMin; rsw--)
                {
                    if (rsw >= PrzedzialStart && rsw <= PrzedzialKoniec)
                    {
                        return rsw;
                    }
                }

                for (double rsw = rozstawKsiazkowy; rsw <= rozstawKsiazkowyMax; rsw++)
                {
                    if (rsw >= PrzedzialStart && rsw <= PrzedzialKoniec)
                    {
                        return rsw;
                    }
                }
            }

            return 0;
        }



        /// <summary>
        /// In the Onyks layout, part of the length is reserved per extra field and per group, and
        /// candidate counts step by two. Up to three attempts change the outer-bar total until a
        /// count fits.
        /// </summary>
        private string PoliczPretyOnyks()
        {
            string wynik = "";

            bool ZwezamyMarginesy = false;

            if (odlegloscDoOsiPretaOdKlamki > 0)
            {
                o2_ZakresMin = odlegloscDoOsiPretaOdKlamki;
                o2_ZakresMax = o2_ZakresMin > o2_ZakresMax ? o2_ZakresMin : o2_ZakresMax; // 29.06.2021 dodatek o2_max jeśli przypadkiem do osi jest większe niż my wcześniej zakładaliśmy, wtedy to będzie absolutny przedział

                // Only a single-field element also takes the raised maximum for its first edge.
                if(ilePol == 1)
                {
                    o1_ZakresMax = o2_ZakresMax;
                }
                
            }
            // For example, 2 fields, spacings 100/120, limits 98-102 and widths 40 and 20 reserve
            // 138 at the minimum spacing and 142 at the maximum.
            double iloscPrzestrzeni = (ilePol - 1) * (rozstawKsiazkowyMin + rozstawKsiazkowy2 - rozstawKsiazkowy + szerokoscPretaWzmocnieniowego - szerokoscPreta);
            double iloscPrzestrzeniMax = (ilePol - 1) * (rozstawKsiazkowyMax + rozstawKsiazkowy2 - rozstawKsiazkowy + szerokoscPretaWzmocnieniowego - szerokoscPreta);

            // The long span uses minimum margins and the smaller reservation; the short span uses
            // maximum margins and the larger one.
            double przedzialDostepnyA = So - o1_ZakresMin - o2_ZakresMin - iloscPrzestrzeni;
            double przedzialDostepnyC = So - o1_ZakresMax - o2_ZakresMax - iloscPrzestrzeniMax;

            // Attempt number, from 1 to 3; each type maps it to an outer-bar total held in
            // dodatkowyDrugiOgranicznik.
            int dodatkowyZasadniczyOgranicznik = 1;
            int dodatkowyDrugiOgranicznik = 0;

            int iloscPretowB;
            int iloscPretowC;
            int iloscPretowD;
            double przedzialA_KoniecOpozniony;
            double przedzialA_Koniec;
            double przedzialB_KoniecOpozniony;
            double przedzialB_Koniec;
            double przedzialC_KoniecOpozniony;
            double przedzialC_Koniec;
            string wynikA;
            string wynikB;
            string wynikC;

            while (true)
            {
                // Cleared on each attempt, so an attempt that no branch handles, such as bramaP's
                // third, leaves the count at 0.
                iloscPretowC = 0;

                if (typElementu == TypElementu.przeslo)
                {
                    if (dodatkowyZasadniczyOgranicznik == 1)
                    {
                        dodatkowyDrugiOgranicznik = 6;
                        ileSkrajnychPretowOnyks = 3;
                        // Counts how many pairs of (rozstawKsiazkowy + rozstawKsiazkowy2) fit
                        // after the outer spacings, doubles it and adds the outer bars. For
                        // example, a short span of 1000 with spacings 100/120 gives (int)(600/220)
                        // = 2, so 2*2 + 6 = 10.
                        iloscPretowC = ((int)((przedzialDostepnyC - 4 * rozstawKsiazkowy) / (rozstawKsiazkowy + rozstawKsiazkowy2))) * 2 + dodatkowyDrugiOgranicznik;
                    }
                    else
                    {
                        dodatkowyDrugiOgranicznik = 4;
                        ileSkrajnychPretowOnyks = 2;
                        iloscPretowC = ((int)((przedzialDostepnyC - 2 * rozstawKsiazkowy) / (rozstawKsiazkowy + rozstawKsiazkowy2))) * 2 + dodatkowyDrugiOgranicznik;
                    }

                    // For przeslo, short lengths replace the count by fixed thresholds; from 330
                    // up, an odd count is made even.
                    if (So < 230) // 27.05.2021 dla malych elementow to wyglada najlepiej //2.06.2021 po refactorze na 230
                    {
                        iloscPretowC = 2;
                    }
                    else if (So < 280)
                    {
                        iloscPretowC = 3;

                    }
                    else if(So < 330)
                    {
                        iloscPretowC = 4;
                    } else
                    {
                        if (iloscPretowC % 2 == 1)
                        {
                            iloscPretowC--;
                        }
                    }
                }
                else if (typElementu == TypElementu.furtka)
                {
                    if (dodatkowyZasadniczyOgranicznik == 1)
                    {
                        dodatkowyDrugiOgranicznik = 4;
                        ileSkrajnychPretowOnyks = 2;
                        iloscPretowC = ((int)((przedzialDostepnyC - 2 * rozstawKsiazkowy) / (rozstawKsiazkowy + rozstawKsiazkowy2))) * 2 + dodatkowyDrugiOgranicznik;
                    }
                    else
                    {
                        dodatkowyDrugiOgranicznik = 5;
                        ileSkrajnychPretowOnyks = 2.5f;
                        iloscPretowC = ((int)((przedzialDostepnyC - 3 * rozstawKsiazkowy) / (rozstawKsiazkowy + rozstawKsiazkowy2))) * 2 + dodatkowyDrugiOgranicznik;
                    }
                }

                else if (typElementu == TypElementu.bramaDS)
                {
                    if(dodatkowyZasadniczyOgranicznik == 1)
                    {
                        dodatkowyDrugiOgranicznik = 4;
                        ileSkrajnychPretowOnyks = 2;
                        iloscPretowC = ((int)((przedzialDostepnyC - 2 * rozstawKsiazkowy) / (rozstawKsiazkowy + rozstawKsiazkowy2))) * 2 + dodatkowyDrugiOgranicznik;
                    }
                    else
                    {
                        dodatkowyDrugiOgranicznik = 5;
                        ileSkrajnychPretowOnyks = 2.5f;
                        iloscPretowC = ((int)((przedzialDostepnyC - 3 * rozstawKsiazkowy) / (rozstawKsiazkowy + rozstawKsiazkowy2))) * 2 + dodatkowyDrugiOgranicznik;
                    }
                }
                else if (typElementu == TypElementu.bramaP)
                {
                    if (dodatkowyZasadniczyOgranicznik == 1)
                    {
                        dodatkowyDrugiOgranicznik = 4;
                        ileSkrajnychPretowOnyks = 2;
                        iloscPretowC = ((int)((przedzialDostepnyC - 2 * rozstawKsiazkowy) / (rozstawKsiazkowy + rozstawKsiazkowy2))) * 2 + dodatkowyDrugiOgranicznik;
                    }
                    else if(dodatkowyZasadniczyOgranicznik == 2)
                    {
                        dodatkowyDrugiOgranicznik = 6;
                        ileSkrajnychPretowOnyks = 3;
                        iloscPretowC = ((int)((przedzialDostepnyC - 4 * rozstawKsiazkowy) / (rozstawKsiazkowy + rozstawKsiazkowy2))) * 2 + dodatkowyDrugiOgranicznik;
                    }
                }

                // The candidates are C, C+2 and C+4, reported as A, B and C.
                iloscPretowB = iloscPretowC + 2;
                iloscPretowD = iloscPretowB + 2;


              
                // Each group adds the spacing difference once, plus one more. For 10 bars with 6
                // outer bars there are 2 groups, so 3 differences of 20 are removed before
                // dividing by 9.
                double przedzialA_Start = rozstawKsiazkowy2 - rozstawKsiazkowy;
                przedzialA_KoniecOpozniony = (przedzialDostepnyC - ( ZwrocIleGrupDwupretowych(iloscPretowC, dodatkowyDrugiOgranicznik) + 1) * przedzialA_Start) / (iloscPretowC - 1);
                przedzialA_Koniec = (przedzialDostepnyA - ( ZwrocIleGrupDwupretowych(iloscPretowC, dodatkowyDrugiOgranicznik) + 1) * przedzialA_Start) / (iloscPretowC - 1);
                

                double przedzialB_Start = rozstawKsiazkowy2 - rozstawKsiazkowy;
                przedzialB_KoniecOpozniony = (przedzialDostepnyC - (ZwrocIleGrupDwupretowych(iloscPretowB, dodatkowyDrugiOgranicznik) + 1) * przedzialB_Start) / (iloscPretowB - 1);
                przedzialB_Koniec = (przedzialDostepnyA - (ZwrocIleGrupDwupretowych(iloscPretowB, dodatkowyDrugiOgranicznik) + 1) * przedzialB_Start) / (iloscPretowB - 1);
              

                double przedzialC_Start = rozstawKsiazkowy2 - rozstawKsiazkowy;
                przedzialC_KoniecOpozniony = (przedzialDostepnyC - (ZwrocIleGrupDwupretowych(iloscPretowD, dodatkowyDrugiOgranicznik) + 1) * przedzialC_Start) / (iloscPretowD - 1);
                przedzialC_Koniec = (przedzialDostepnyA - (ZwrocIleGrupDwupretowych(iloscPretowD, dodatkowyDrugiOgranicznik) + 1) * przedzialC_Start) / (iloscPretowD - 1);



                wynikA = "-";
                wynikB = "-";
                wynikC = "-";

                // A count fits when its interval overlaps rozstawKsiazkowyMin-rozstawKsiazkowyMax,
                // with no stepping as in CzyRozstawMiesciSieWPrzedziale.
                if (rozstawKsiazkowyMax >= przedzialA_KoniecOpozniony && rozstawKsiazkowyMin <= przedzialA_Koniec)
                {
                    wynikA = "+";
                }
                
                if (rozstawKsiazkowyMax >= przedzialB_KoniecOpozniony && rozstawKsiazkowyMin <= przedzialB_Koniec)
                {
                    wynikB = "+";
                }

                if (rozstawKsiazkowyMax >= przedzialC_KoniecOpozniony && rozstawKsiazkowyMin <= przedzialC_Koniec)
                {
                    wynikC = "+";
                }

                if (wynikC == "+")
                {
                    // rozstaw is overwritten only when C fits; otherwise it is still 0 from
                    // the start of the call and B and A are compared against it.
                    rozstaw = ZnajdzNajblizszyWlasciowyRozstaw(przedzialC_KoniecOpozniony, przedzialC_Koniec, ZwezamyMarginesy);
                    // C holds the most bars; B and A replace it only if strictly closer to
                    // rozstawKsiazkowy, so ties keep the larger count.
                    iloscPretow = iloscPretowD;
                    wynikPoprawny = true;
                }
                if (wynikB == "+")
                {
                    double wynikRozstaw = ZnajdzNajblizszyWlasciowyRozstaw(przedzialB_KoniecOpozniony, przedzialB_Koniec, ZwezamyMarginesy);
                    if (Math.Abs(wynikRozstaw - rozstawKsiazkowy) < Math.Abs(rozstaw - rozstawKsiazkowy))
                    {
                        rozstaw = wynikRozstaw;
                        iloscPretow = iloscPretowB;
                        wynikPoprawny = true;
                    }
                }
                if (wynikA == "+")
                {
                    double wynikRozstaw = ZnajdzNajblizszyWlasciowyRozstaw(przedzialA_KoniecOpozniony, przedzialA_Koniec, ZwezamyMarginesy);
                    if (Math.Abs(wynikRozstaw - rozstawKsiazkowy) < Math.Abs(rozstaw - rozstawKsiazkowy))
                    {
                        rozstaw = wynikRozstaw;
                        // A stands for the smallest count, iloscPretowC.
                        iloscPretow = iloscPretowC;
                        wynikPoprawny = true;
                    }
                }

                // Stops as soon as a result exists, or after the third attempt.
                if (wynikPoprawny == true || dodatkowyZasadniczyOgranicznik >= 3)
                {
                    break;
                }
                else
                {
                    dodatkowyZasadniczyOgranicznik++;
                }
            }


            wynik = string.Format("So: {0}, Il. pretów A: {1}, Il. prętów B: {2}, Il. prętów C: {3}, przedział A: [{4:f2}-{5:f2}], przedział B: [{6:f2}-{7:f2}], przedział C: [{8:f2}-{9:f2}] A{10}, B{11}, C{12} ",
                   So, iloscPretowC, iloscPretowB, iloscPretowD, przedzialA_KoniecOpozniony, przedzialA_Koniec, przedzialB_KoniecOpozniony, przedzialB_Koniec, przedzialC_KoniecOpozniony, przedzialC_Koniec, wynikA, wynikB, wynikC);

            if (wynikPoprawny)
            {
                // The final margins use the chosen rozstaw in the reserved width, and the last
                // attempt's outer-bar total for the group count.
                double roznicaRozstawow = (rozstawKsiazkowy2 - rozstawKsiazkowy);

                double iloscPrzestrzeniCalkowita = (ilePol - 1) * (rozstaw + rozstawKsiazkowy2 - rozstawKsiazkowy + szerokoscPretaWzmocnieniowego - szerokoscPreta);
                // Halves what remains after the spacings, the (groups + 1) differences and the
                // reservation. A last margin under o2_ZakresMin is raised to it, and the first
                // margin takes the rest.
                odlegloscDoOsiOstatniegoPreta = (So - ((iloscPretow - 1) * rozstaw) 
                    - (ZwrocIleGrupDwupretowych(iloscPretow, dodatkowyDrugiOgranicznik) + 1) * roznicaRozstawow 
                    - iloscPrzestrzeniCalkowita) 
                    / 2;

                if (odlegloscDoOsiOstatniegoPreta < o2_ZakresMin) // ograniczenie na wszelki wypadek jeśli odległość do osi pręta nie odpowiada minimalnej wzgledem wzoru.
                {
                    odlegloscDoOsiOstatniegoPreta = o2_ZakresMin;
                }

                    odlegloscDoOsiPierszegoPreta = So
                    - (iloscPretow - 1) * rozstaw
                    - (ZwrocIleGrupDwupretowych(iloscPretow, dodatkowyDrugiOgranicznik) + 1) * roznicaRozstawow 
                    - iloscPrzestrzeniCalkowita
                    - odlegloscDoOsiOstatniegoPreta;

                wynik = string.Format("So: {0}, Il. pretów: {1}, rozstaw: {2}, do 1 preta: {3:f2}, do ostatniego preta: {4:f2}, dodatkowe rozsuniecie: {5:f2}",
                    So, iloscPretow, rozstaw, odlegloscDoOsiPierszegoPreta, odlegloscDoOsiOstatniegoPreta, dodatkoweRozsuniecieNaSrodkowymPrecie);

            }

            return wynik;
        }

        /// <summary>
        /// Subtracts the outer-bar total and divides as integers: 10 bars with 6 outer give 2, and
        /// 11 with 6 also give 2. Exactly two bars give -1, so the callers' groups + 1 becomes 0.
        /// </summary>
        int ZwrocIleGrupDwupretowych(int iloscPretow, int ileSkrajnychPretowRazem)
        {
            if(iloscPretow == 2)
            {
                return -1;
            }

            return (int) (iloscPretow - (decimal)ileSkrajnychPretowRazem) / 2;
        }

    }
}
