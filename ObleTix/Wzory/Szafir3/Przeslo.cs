/*
 * Draws a Szafir3 fence panel: a frame of rails filled with vertical bars, broken by one or two
 * four-bar ornaments. The constructor must run its steps in order. XML decoding and LiczParametry
 * set the width and ornament count. PoliczPrety then turns these into a bar count, spacing and
 * edge offset, and PoliczElementOzdobny splits that count into plain-bar groups around the
 * ornaments. GetElementKonstrukcji checks the inputs, then adds the rails. It walks the bar
 * positions left to right, following an arch when there is one, and ends with the cutout and an
 * optional mailbox.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObleTix.Wzory.Szafir3
{
   internal class Przeslo : Szafir3Main
   {
      private ElementKonstrukcji elemPrzeslo;

      /// <summary>
      /// Order matters: each step reads fields written by the one before, and PoliczElementOzdobny
      /// needs the final ilPret.
      /// </summary>
      public Przeslo(object xml)
      {
         DekodujParametryXML(xml);
         LiczParametry();
         PoliczPrety();
         PoliczElementOzdobny();
      }

      private void LiczParametry()
      {
         szerProfilWyp = 20;
         ProfilWypelnienia = "20x20x1.5";
         DRamy = 30;
         ProfilPoprzeczki = "50x30x1.5";

         rozstaw = 112.2;
         szerWypelnienia = L;
         o1_ZakresMax = 102.4;
         o1_ZakresMin = 50;

         wysPG = 150;
         wysPG2 = 250;
         wysPD = DRamy;
         // H1 is the height left below the arch, used later to place the mailbox.
         if (CzyLuk)
            H1 = H - wysLuku;
         else
            H1 = H;

         // Panels 1500 wide or more get two ornaments: L = 1400 gives 1, L = 1500 gives 2.
         ileOzdobnych = L >= 1500 ? 2 : 1;
      }

      /// <summary>
      /// Uses the gate layout with a single field and the ornament count, and passes the spacing
      /// limits as literals. The results overwrite the rozstaw preset in LiczParametry.
      /// </summary>
      public void PoliczPrety()
      {
         var rozmieszczeniePretow = new RozmieszczeniePretow
         {
            So = szerWypelnienia,
            szerokoscPreta = szerProfilWyp,
            szerokoscPretaWzmocnieniowego = szerProfilWyp,
            o1_ZakresMin = 50,
            o1_ZakresMax = 102.4,
            rozstawKsiazkowy = 112.2,
            ileSzywnoRazyRozstawKsiazkowy = 3,
            rozstawKsiazkowyMax = 114.2,
            rozstawKsiazkowyMin = 110.2,
            dopuszczamySzerszyRozstawNaSrodkowymPrecie = false,
            ilePol = 1,
            ileElementowOzdobnych = ileOzdobnych,
            odlegloscDoOsiPretaOdKlamki = 0,
            typElementu = RozmieszczeniePretow.TypElementu.furtka
         };
         rozmieszczeniePretow.Policz();

         ilPret = rozmieszczeniePretow.iloscPretow;
         rozstaw = rozmieszczeniePretow.rozstaw;
         o1 = rozmieszczeniePretow.odlegloscDoOsiPierszegoPreta;
         o1bis = rozmieszczeniePretow.odlegloscDoOsiOstatniegoPreta;
      }

      /// <summary>
      /// Finds an edge offset o1 inside the allowed range. It steps the spacing by 1 within
      /// 110.2..114.2, and if o1 is still too large it adds a bar and starts again.
      /// </summary>
      public void PoliczRozstaw()
      {
         // Each ornament takes 336.6, three times the 112.2 spacing, and counts as one bar slot
         // among the plain bars. So ilPret = 12 with one ornament leaves 9 plain bars.
         double wolneMiejsceNaPrety = szerWypelnienia - ileOzdobnych * 336.6;
         int iloscPretowZwykłych = ilPret - ileOzdobnych * 3;

         o1 = (wolneMiejsceNaPrety - (iloscPretowZwykłych - 1) * rozstaw) / 2;
         if (o1 > o1_ZakresMax)
         {
            do
            {
               rozstaw += 1;
               o1 = (szerWypelnienia - (ilPret - 1) * rozstaw) / 2;
            } while (o1 > o1_ZakresMax && rozstaw < 114.2);
         }
         if (o1 < 50)
         {
            do
            {
               rozstaw -= 1;
               o1 = (szerWypelnienia - (ilPret - 1) * rozstaw) / 2;
            } while (o1 < o1_ZakresMin && rozstaw > 110.2);
         }
         if (o1 > o1_ZakresMax)
         {
            ilPret += 1;
            PoliczRozstaw();
         }
      }

      /// <summary>
      /// Splits the bars that are not in ornaments into groups. With one ornament, the four
      /// ornament bars are removed and the rest is split evenly between the two sides, so ilPret =
      /// 12 gives 4 per side, and an odd remainder is dropped by integer division.
      /// </summary>
      private void PoliczElementOzdobny()
      {
         if (ileOzdobnych == 1)
         {
            ilePretowZewnetrznych = (ilPret - 4) / 2;
            ilePretowPomiedzy = 0;
            return;
         }

         // With two ornaments, 8 bars sit inside them and the rest is split into left, middle and
         // right groups. A remainder of 1 goes to the middle, and a remainder of 2 gives one extra
         // bar to each side. For example, ilPret = 19 gives 11 / 3 = 3 with remainder 2, so there
         // are 4 bars per side and 3 between.
         ilePretowPomiedzy = (ilPret - 8) / 3;
         int rest = (ilPret - 8) % 3;
         if (rest == 0)
            ilePretowZewnetrznych = ilePretowPomiedzy;
         else if (rest == 1)
         {
            ilePretowZewnetrznych = ilePretowPomiedzy;
            ilePretowPomiedzy++;
         }
         else if (rest == 2)
            ilePretowZewnetrznych = ilePretowPomiedzy + 1;

         // Keeps the middle group from being much wider than the sides. ilPret = 21 first gives 4
         // per side and 5 in the middle. This step moves one bar to each side, giving 5, 4, 3, 4,
         // 5, which sums to 21.
         if (ilePretowPomiedzy > ilePretowZewnetrznych && ilePretowPomiedzy > 3)
         {
            ilePretowZewnetrznych += 1;
            ilePretowPomiedzy -= 2;
         }

      }

      public override ElementKonstrukcji GetElementKonstrukcji()
      {
         elemPrzeslo = new ElementKonstrukcji();

         // On the first failed check the element keeps its BladWzoru and holds only the
         // individual-design drawing.
         if (!SprawdzPoprawnosc(ref elemPrzeslo))
         {
            elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
            return elemPrzeslo;
         }

         // Every rail is collected here so that bars and ornaments can be given the rails they
         // cross.
         var poprzeczki = new List<Poprzeczka>();
         var PoprzeczkaGorna = new PoprzeczkaGorna()
         {
            Dp = L,
            Gp = DRamy,
            X = PktWstaw.X,
            wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
            RysowacWypelnienie = true,
            PrzekrojProfilPoprzeczki = ProfilPoprzeczki
         };
         elemPrzeslo.AddToList(PoprzeczkaGorna);
         poprzeczki.Add(PoprzeczkaGorna);

         var PoprzeczkaDolna = new PoprzeczkaDolna()
         {
            Dp = L,
            Gp = DRamy,
            X = PktWstaw.X,
            wysokoscMontazu = PktWstaw.Y + H - wysPD,
            RysowacWypelnienie = true,
            PrzekrojProfilPoprzeczki = ProfilPoprzeczki
         };
         elemPrzeslo.AddToList(PoprzeczkaDolna);
         poprzeczki.Add(PoprzeczkaDolna);

         // Panels taller than 1700 get a thinner extra rail placed wysPG2 below the top rail,
         // shifted down by the arch height when there is one.
         if (H > 1700)
         {
            var PoprzeczkaDodatkowa = new PoprzeczkaDodatkowa()
            {
               Dp = L,
               Gp = 25,
               X = PktWstaw.X,
               wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
               RysowacWypelnienie = true,
               PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemPrzeslo.AddToList(PoprzeczkaDodatkowa);
            poprzeczki.Add(PoprzeczkaDodatkowa);
         }


         double Ldł = L - 2 * o1 - szerProfilWyp;
         // An arch is 150 high over the span Ldł, and a flat top uses height 0. It gives each
         // bar's length from that bar's distance to the middle of the span.
         var lukWzor = CzyLuk ? new LukWzoru(150, Ldł, H) : new LukWzoru(0, Ldł, H);

         // deltaOffset is the distance from the first bar's axis to the bar being drawn. Plain
         // bars and ornaments advance it by different amounts.
         double deltaOffset = 0;
         for (int i = 0; i < ilPret; i++)
         {
            double delta = 0, delta1 = 0, wystajePretNaZewnatrz = 0;
            double S = PktWstaw.X + L / 2;
            double Xwst = PktWstaw.X + o1 + deltaOffset;
            delta1 = WyznaczDeltaDlaRysowaniaPretow(Xwst, S, TypElementu.Przeslo);
            // delta is the bar's distance from the middle of the span, corrected by
            // WyznaczDeltaDlaRysowaniaPretow, and is what the arch uses to measure the bar.
            delta = Ldł / 2 - deltaOffset + delta1; //trochę matematyki
            wystajePretNaZewnatrz = lukWzor.LiczDlugoscProfiluWPozycji(delta);

            // Ornaments start after ilePretowZewnetrznych plain bars and, when there are two,
            // again after the four ornament bars and the middle group. With 4 per side and 3
            // between, they start at i = 4 and i = 11.
            if (i == ilePretowZewnetrznych || ileOzdobnych == 2 && i == ilePretowZewnetrznych + 4 + ilePretowPomiedzy)
            {
               var dlugosciSlupkaWynikajaceZLuku = new List<Tuple<double, double>>();
               // Each of the four ornament bars, spaced 112.2 apart, gets its own arch length and
               // end cap. It records its length minus the cap's shortening, together with its X.
               for (int j = 0; j < 4; j++)
               {
                  double Xwstaw = PktWstaw.X + o1 + deltaOffset + j * 112.2;
                  double delta2 = WyznaczDeltaDlaRysowaniaPretow(Xwstaw, S, TypElementu.Przeslo);
                  double delta3 = Ldł / 2 - deltaOffset - j * 112.2 + delta2; //trochę matematyki
                  double wystajePretNaZewnatrzElOzd = lukWzor.LiczDlugoscProfiluWPozycji(delta3);


                  var zakonczenieElOzdob = new ZakonczeniePreta(new System.Windows.Point(PktWstaw.X + o1 + deltaOffset + j * 112.2, PktWstaw.Y + H - wystajePretNaZewnatrzElOzd)) { grot = ZakonczeniePretow };
                  zakonczenieElOzdob = zakonczenieElOzdob.WybierzZakonczeniePreta();
                  elemPrzeslo.AddToList(zakonczenieElOzdob);

                  dlugosciSlupkaWynikajaceZLuku.Add(new Tuple<double, double>(wystajePretNaZewnatrzElOzd - zakonczenieElOzdob.SkrocPretODlugosc(), PktWstaw.X + o1 + deltaOffset + j * 112.2));
               }

               // The ornament is placed 168.3 from its first bar, the middle of its four bars, and
               // its height is taken from the longest of them.
               var elementOzdobny = new Szafir3PretyElOzd()
               {
                  PoprzeczkiKolizyjne = poprzeczki,
                  XWstaw = PktWstaw.X + o1 + deltaOffset + 168.3,
                  DlugoscKszt = dlugosciSlupkaWynikajaceZLuku.OrderByDescending(c => c.Item1).ElementAt(0).Item1,
                  YDolnejKrawedziKszt = PktWstaw.Y + H,
                  SzerokoscKszt = szerProfilWyp,
                  RysowacWypelnienie = true,
                  Przekroj = ProfilWypelnienia,
                  DlugoscPretowWynikajacaZLuku = dlugosciSlupkaWynikajaceZLuku,
                  WystajePozaPoprzeczkeDolna = false,
               };
               elemPrzeslo.AddToList(elementOzdobny);



               // Skips the other three ornament bars. The offset then moves past the ornament's
               // three inner spacings plus one regular spacing, to the next plain bar.
               i += 3;
               deltaOffset += 336.6 + rozstaw;
            }
            else
            {
               // The end cap sits at the bar's top, and the bar is shortened by the length the cap
               // reports, so cap and bar together reach the arch.
               var zakonczeniePreta = new ZakonczeniePreta(new System.Windows.Point(PktWstaw.X + o1 + deltaOffset, PktWstaw.Y + H - wystajePretNaZewnatrz)) { grot = ZakonczeniePretow };
               zakonczeniePreta = zakonczeniePreta.WybierzZakonczeniePreta();

               var pret = new KsztaltownikPionowy
               {
                  DlugoscKszt = wystajePretNaZewnatrz - zakonczeniePreta.SkrocPretODlugosc(),
                  PoprzeczkiKolizyjne = poprzeczki,
                  RysowacWypelnienie = true,
                  SzerokoscKszt = szerProfilWyp,
                  XWstaw = PktWstaw.X + o1 + deltaOffset,
                  YDolnejKrawedziKszt = PktWstaw.Y + H,
                  Przekroj = ProfilWypelnienia,
                  WystajePozaPoprzeczkeDolna = false
               };

               elemPrzeslo.AddToList(pret);
               elemPrzeslo.AddToList(zakonczeniePreta);

               deltaOffset += rozstaw;
            }
         }

         // The cutout is added every time, with its size and X taken from the inherited cutout
         // fields.
         var wyciecie = new SkrzynkaWyciecie()
         {
            pktWstawienia = new System.Windows.Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
            WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
            WyciecieWysokosc = WysWycieciaPodSkrzynke
         };
         elemPrzeslo.AddToList(wyciecie);


         if (SkrzynkaPocztowa != SkrzynkaListy.brak)
         {
            var skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
            double Limit;
            double Ysrzynka;

            // On panels taller than 1700 the mailbox is lowered by the top rail offset plus the
            // frame depth, which keeps it clear of the extra rail.
            if (H <= 1700)
            {
               Limit = PktWstaw.Y + H - H1;
               Ysrzynka = Limit;
            }
            else
            {
               Limit = PktWstaw.Y + H - H1 + wysPG + DRamy;
               Ysrzynka = Limit;
            }
            Ysrzynka = Limit;
            double Xsrzynka = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, L, RodzajWzoru.pionowy);
            skrzynka.pktWstawienia = new System.Windows.Point(Xsrzynka, Ysrzynka);
            skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
            elemPrzeslo.AddToList(skrzynka);
         }

         return elemPrzeslo;
      }
   }
}
