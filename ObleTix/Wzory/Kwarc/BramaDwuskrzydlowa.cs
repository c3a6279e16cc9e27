/*
 * Builds the drawing model of a two-leaf swing gate with vertical infill bars and returns it as
 * one ElementKonstrukcji. The constructor decodes the XML input. LiczParametry then derives the
 * frame section, leaf widths, field layout, hinge and rail heights, handle height and stop angle,
 * and PoliczPrety with PoliczRozstaw fixes the bar count, pitch and side gap of a single field.
 * Apart from elemBD, GetElementKonstrukcji only reads that shared state: it draws the left leaf
 * from PktWstaw.X plus the hinge space, mirrors the right leaf from the right end of the opening,
 * then adds the stop angle, reinforcing uprights, bars, lock, hinge masks and mailbox. Y grows
 * downward, with the top edge at PktWstaw.Y and the bottom edge at PktWstaw.Y + H.
 */
using netDxf.Entities;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace ObleTix.Wzory.Kwarc
{
    /// <summary>
    /// The values set by LiczParametry and PoliczRozstaw are never recalculated by
    /// GetElementKonstrukcji. Changing an input after construction therefore changes the drawing
    /// only if those methods run again, in the same order.
    /// </summary>
    class BramaDwuskrzydlowa : KwarcMain
    {
        /// <summary>
        /// A new instance is created at the start of every GetElementKonstrukcji call, so repeated
        /// calls return separate element lists and never append to an earlier result.
        /// </summary>
        ElementKonstrukcji elemBD;               //element konstrukcji zwracany z metody
        /// <summary>
        /// Starts at 80 in LiczParametry and is reset to 60 or 80 by PoliczRozstaw from the final
        /// o1. Only the first and last bar of each field read it.
        /// </summary>
        private double szerSkrajnychProfili;                         //szerokość profili, umieszczonych po obu stronach montażowych pionowych profili drzwi.
        /// <summary>
        /// Set from the total opening L in LiczParametry. It selects one or two fields per leaf,
        /// split or full-width angle rails, extra motor stiffeners, and whether the reinforcing
        /// uprights are added.
        /// </summary>
        private bool ProfilWzmacnijacy;

        /// <summary>
        /// Chosen from H in LiczParametry and handed to the Antaba element only when the handle
        /// type is Antaba.
        /// </summary>
        private RodzajAntaba antaba;

    #region KONSTRUKTOR

    //domyślny
        public BramaDwuskrzydlowa(object xml)
        {
            // The order of these three calls matters. LiczParametry needs H, L, drive, lock and
            // arch data from the XML. PoliczPrety needs szerPola and the nominal rozstaw that
            // LiczParametry sets.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }
        #endregion KONSTRUKTOR

    #region METODY
    /// <summary>
    /// funkcja wyznacza wszystkie parametry potrzebne do wyznaczenia dalszych prętów wzoru.
    /// Wyznacza je na podstawie danych pierwotnnych, podstawowych otrzymanych z zewnątrz
    /// </summary>

    private void LiczParametry()
    {
        //RozstawieNormatywne
        rozstaw = 125;   // co 125
        // This 80 mm width serves both as the inner bar width and as the reinforcing upright
        // width, and it is subtracted when the clear width is split into two fields.
        szerProfilWyp = 80;  //szerokość profilu pionowego wypełnienia 80 mm.
        // This is provisional; PoliczRozstaw overwrites it once the real side gap o1 is known.
        szerSkrajnychProfili = 80;
        WyznaczRodzajZawiasowBDWzoryPionowe();
        
        #region profile konstrukcyjne

        #region rama główna

        // Manual gates choose the frame section from height and width; the width limit is 5500 up
        // to a height of 1700 and 5000 above it.
        if (CzyBramaReczna())
        {
            // Example: H = 1500, L = 5200 falls in the first band, which allows up to 5500, so the
            // frame is 40x40. H = 1800 with the same L exceeds 5000 and gets the 50x50 section.
            if (this.H <= 1700)
            {
                if (this.L <= 5500)
                {
                    // DRamy is the drawn frame width and also enters SoL, so moving from 40 to 50
                    // removes 20 more from each leaf's clear width.
                    DRamy = 40;
                    PrzekrojKonstrukcji = "40x40x2.0";
                }
                else
                {
                    DRamy = 50;
                    PrzekrojKonstrukcji = "50x50x2.0";
                }
            }
            else
            {
                if (this.L <= 5000)
                {
                    DRamy = 40;
                    PrzekrojKonstrukcji = "40x40x2.0";
                }
                else
                {
                    DRamy = 50;
                    PrzekrojKonstrukcji = "50x50x2.0";
                }
            }
        }
        else // napęd
        {
            // Driven gates always use the 60x40 section, while DRamy stays 40 for the positioning
            // math.
            DRamy = 40;
            PrzekrojKonstrukcji = "60x40x2.0";
        }

        // Leaves of gates wider than 5000 get a central reinforcing upright, which doubles the
        // infill fields and the inner rails.
        if (this.L > 5000)
        {
            // The test uses the whole opening, not a single leaf. For example, L = 5200 gives
            // leaves of roughly 2600 minus half the gap and the hinge space, and each leaf is
            // split into two fields.
            ProfilWzmacnijacy = true;
        }
        else
        {
            ProfilWzmacnijacy = false;
        }

        #endregion rama główna

        #region kątowniki domkające

        // DKontow is the height of the angle rails under the top rail and above the bottom rail.
        // Infill bars lose 2 * DKontow of length and motor stiffeners lose DKontow, so that they
        // fit between these rails.
        DKontow = 22;

        #endregion kątowniki domkające

        #region wielkości skrzydeł

        // Half of this gap is taken from each leaf, and it separates the meeting uprights of the
        // two leaves in the drawing.
        SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();

        // DZawias is reserved at both outer ends. It fixes where the left leaf starts, where the
        // right leaf ends, the hinge points for 180-degree hinges and the arch base width.
        DZawias = GetPrzestrzenNaZawias();

        // Each leaf gets half the opening, minus half the gap between the leaves and the hinge
        // space on its own side; e.g. L = 4000, gap 20, hinge space 50 gives 2000 - 10 - 50 =
        // 1940.
        SsL = (L / 2) - SMiedzySkrzydl / 2 - DZawias;
        // Both leaves get the same width. The right leaf code reuses the left leaf's o1, rozstaw
        // and ilPret, which depends on this equality.
        SsP = (L / 2) - SMiedzySkrzydl / 2 - DZawias;

        // The clear inner width subtracts the two frame uprights; with DRamy = 40, 1940 - 80 =
        // 1860.
        SoL = SsL - DRamy * 2;
        SoP = SsP - DRamy * 2;

        #endregion wielkości skrzydeł

        #endregion profile konstrukcyjne

        #region poprzeczki

        // wysPG sets the upper hinge below the top edge, wysPG2 the extra drop to the third hinge,
        // and wysPD the lower hinge above the bottom edge. wysPD also feeds the drive rail height
        // reported in GetElementKonstrukcji.
        wysPG = 165;
        wysPG2 = 300;
        wysPD = 205;

        #endregion poprzeczki

        #region profile wypełnienia

        // szerPola is the width that the spacing solver in PoliczRozstaw sees, so bar count and
        // side gap are always worked out per field, never per leaf.
        if (!ProfilWzmacnijacy)
        {
            szerPola = SoL;     //RozstawScalony   // Liczane na podstawie SoL
        }
        else
        {
            // With a reinforcing upright the clear width is split into two fields around its 80 mm
            // width; e.g. (1860 - 80) / 2 = 890 each.
            szerPola = (SoL - szerProfilWyp) / 2;
        }
        #endregion profile wypełnienia

        #region ilość pól

        if (ProfilWzmacnijacy)
        {
            // ilePol is the number of passes of the bar loop in GetElementKonstrukcji, and it
            // multiplies the bar count reported to the caller.
            ilePol = 2;
        }
        else
        {
            ilePol = 1;
        }

        #endregion ilość pól

        #region klamka

        // Hk is measured up from the bottom edge; the lock point is later placed at PktWstaw.Y + H
        // - Hk.
        if (H <= 1210)
        {
            // Below 1210 the handle height drops one-to-one with the gate height; e.g. H = 1100
            // gives 940 - 110 = 830.
            Hk = 940 - (1210 - H);
        }
        else if (H <= 1300)
        {
            // Bands above 1210: up to 1300 gives 940, up to 1600 gives 1020, and anything taller
            // gives 1100. For example, H = 1450 gives 1020.
            Hk = 940;
        }
        else if (H <= 1600)
        {
            Hk = 1020;
        }
        else if (H > 1600)
        {
            // The last branch catches every remaining height, so Hk is set for any H.
            Hk = 1100;
        }

        #endregion klamka

        #region od półpod klamki
        //obliczanie wysokosci półpodu uzależnione od wysokosci bramy
        if (H <= 1240)
        {
            // Bands as written: up to 1240 gives a600, above that up to 1300 gives a680, up to
            // 1320 gives a600, up to 1380 gives a680, and above 1380 gives a800. For example, H =
            // 1310 gives a600.
            antaba = RodzajAntaba.a600;
        }
        else if (H <= 1300)
        {
            antaba = RodzajAntaba.a680;
        }
        else if (H <= 1320)
        {
            antaba = RodzajAntaba.a600;
        }
        else if (H <= 1380)
        {
            antaba = RodzajAntaba.a680;
        }
        else
        {
            antaba = RodzajAntaba.a800;
        }
        #endregion od półpod

        #region inne wielkości

        // H1 is used only for the outer hinge-side uprights, the channel mounting strips and the
        // hinge masks. The meeting uprights and the stop angle keep the full H.
        if (CzyLuk == true)
        {
            // On an arched gate the outer hinge-side uprights and mounting channels stop below the
            // arch.
            H1 = H - wysLuku;   //wysokość bramy na którą liczone są profile zamknięcia. Obecnie w bramie łukowej profile nie idą pod łuk.
        }
        else
        {
            H1 = H;
        }

        #endregion inne wielkości

        #region domyk

        // Gates with a drive, or prepared for a drive but without a lock, get a narrow 30x30 stop
        // angle; all others get the 50x41 angle that carries the lock.
        if (this.NapedBramy == RodzajNapeduBramy.Naped || (this.NapedBramy == RodzajNapeduBramy.PodNaped && this.zamek == RodzajZamka.brak))
        {
            // LKatownikDomyk is the drawn width of the stop angle; it also sets how far the plain
            // stop angle is moved back from the centre line.
            LKatownikDomyk = 30;
            ProfilKatownikDomyk = "30x30";
        }
        else
        {
            LKatownikDomyk = 50;
            ProfilKatownikDomyk = "50x41";
        }

        HkatownikDomyk = H;

        #endregion domyk
    }

    /// <summary>
    /// Wyznacza pręty wszystkie,
    /// zawiera wszystkie metody wyznaczające wszystkie podatne pręty, zawiera także podmetodę na sprawdzenie rozstawu
    /// </summary>
    private void PoliczPrety()
    {
        // These limits go to VerticalSpacing as the smallest and largest allowed gap from the
        // frame to the first bar.
        o1_ZakresMin = 41; // 1 * 41
        o1_ZakresMax = 141;     //1 * 141
        // Rough bar count from the whole inner width, e.g. 1860 / 125 gives 14; PoliczRozstaw
        // replaces it from the field width.
        ilPret = (int)(SoL / rozstaw);
        // Whatever ilPret was estimated above is replaced inside PoliczRozstaw, so the estimate
        // only matters if the solver does not set BarCount.
        PoliczRozstaw();    //wykorzystuje dane wcześniejsze z WyznaczParametry

    }
    /// <summary>
    /// Wyznaacza odległość między prętami oraz od prętów do punktów odniesienia o1 i o1 bis
    /// </summary>

    public void PoliczRozstaw()
    {
        // The spacing solver keeps the side gap between 41 and 141 and overwrites the bar count,
        // pitch and first-bar offset estimated earlier.
        VerticalSpacing spacing = new VerticalSpacing(o1_ZakresMin, o1_ZakresMax, rozstaw, 2);
        // Only the field width is passed. With a reinforcing upright, each of the two fields on a
        // leaf gets the same bar count and pitch.
        spacing.SetWidth(szerPola);
        this.ilPret = spacing.BarCount;
        this.rozstaw = spacing.BarSpacing;
        this.o1 = spacing.SpacingToFirstBar;
        // The width of the outermost bars follows o1: gaps under 50 or over 90 use narrower 60 mm
        // end bars, and gaps from 50 to 90 keep the full 80 mm width.
        if (o1 < 50)
        {
            // Under 50 the end bars are 60 wide. In the drawing the first bar moves 10 toward the
            // field centre and the last bar moves 10 the other way, as written in the bar loop.
            szerSkrajnychProfili = 60;
        }
        else if (o1 > 90)
        {
            szerSkrajnychProfili = 60;
            // Example: o1 = 100 becomes 37.5, and a field that had 14 bars now gets 15.
            ilPret += 1;
            // When the side gap o1 exceeds 90, one more bar is added and the gap drops by 62.5,
            // half of the nominal 125 spacing, so that both outer gaps stay near the middle of the
            // allowed range.
            o1 -= 62.5;
        }
        else
        {
            szerSkrajnychProfili = 80;
        }
        // Both leaves are symmetric, so the gap at the far end of a field equals the gap at the
        // start.
        o1bis = o1;
    }

    /// <summary>
    /// Elements are added in a fixed order: left leaf frame and rails, left drive parts, left
    /// hinges, right leaf frame and rails, right drive parts, right hinges, channel strips, stop
    /// angle, reinforcing uprights, infill bars, lock and handle, hinge masks and mailbox.
    /// </summary>
    public override ElementKonstrukcji GetElementKonstrukcji()
    {
        // The variables are recorded before the validity check, so even the placeholder result
        // carries the bar count and drive rail height.
        elemBD = new ElementKonstrukcji();

        #region Zmienne wewnętrzne

        // The total bar count covers both leaves and every field of each leaf.
        DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.IlePretow, ilPret * 2 * ilePol);
        if (NapedBramy != RodzajNapeduBramy.Reczna)
        {
            // Height of the drive rail reported to the caller: bottom rail height plus 100 plus
            // the frame width.
            DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.PolozeniePoprzeczkiNapedowej, wysPD + 100 + DRamy);
        }

        #endregion

        // An invalid configuration returns only a placeholder drawing for individual design,
        // without any gate elements.
        if (!SprawdzPoprawnosc(ref elemBD))
        {
            elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
            return elemBD;
        }

        #region rama główna

        // Drawing starts after the hinge space on the left side.
        double XWstaw = PktWstaw.X + DZawias; //poczatek miejsca wstawienia bramy

        // One variable is reused for four profiles. Each object is added before the next one is
        // assigned, so the list keeps four distinct elements.
        ProfilRamy profil;
        // The bottom edge is at PktWstaw.Y + H and the length runs upward, so on an arched gate
        // this upright ends wysLuku below the top.
        profil = new ProfilZewSL()
        {
            XWstaw = XWstaw,
            DlugoscProfil = H1,
            PrzekrojProfil = PrzekrojKonstrukcji,
            RysowacWypelnienie = true,
            SzerokoscProfil = DRamy,
            YDolnejKrawedzi = PktWstaw.Y + H
        };
        elemBD.AddToList(profil);
        // Its left edge is XWstaw + DRamy + SoL. Because SoL = SsL - 2 * DRamy, its right edge is
        // XWstaw + SsL, the leaf's meeting edge; with XWstaw = 50 and SsL = 1940 that is 1990.
        profil = new ProfilWewSL()
        {
            XWstaw = XWstaw + DRamy + SoL,
            DlugoscProfil = H,
            PrzekrojProfil = PrzekrojKonstrukcji,
            RysowacWypelnienie = true,
            SzerokoscProfil = DRamy,
            YDolnejKrawedzi = PktWstaw.Y + H
        };
        elemBD.AddToList(profil);
        // A short 5 mm black piece is anchored at PktWstaw.Y over each upright; the top rail below
        // starts at PktWstaw.Y + 5.
        profil = new ProfilLewy()
        {
            XWstaw = XWstaw,
            DlugoscProfil = 5,
            SzerokoscProfil = DRamy,
            RysowacWypelnienie = true,
            YDolnejKrawedzi = PktWstaw.Y,
            PrzekrojProfil = PrzekrojKonstrukcji,
            Kolor = Brushes.Black
        };
        elemBD.AddToList(profil);
        profil = new ProfilPrawy()
        {
            XWstaw = XWstaw + DRamy + SoL,
            DlugoscProfil = 5,
            SzerokoscProfil = DRamy,
            RysowacWypelnienie = true,
            YDolnejKrawedzi = PktWstaw.Y,
            PrzekrojProfil = PrzekrojKonstrukcji,
            Kolor = Brushes.Black
        };
        elemBD.AddToList(profil);

        #endregion rama główna

        #region poprzeczki

        List<Poprzeczka> listaPoprzeczki = new List<Poprzeczka>();

        // The top rail fills only the clear width between the two uprights, starting at XWstaw +
        // DRamy.
        Poprzeczka poprzeczkaGorna = new PoprzeczkaGorna()
        {
            Dp = SoL,
            Gp = DRamy,
            X = XWstaw + DRamy,
            wysokoscMontazu = PktWstaw.Y + 5,
            RysowacWypelnienie = true,
            PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
        };
        elemBD.AddToList(poprzeczkaGorna);
        listaPoprzeczki.Add(poprzeczkaGorna);

        if (!ProfilWzmacnijacy)
        {
            // With one field, a single angle rail sits directly under the top rail, 5 shorter than
            // SoL and inset 2.5 at each end.
            Poprzeczka poprzeczkaDodatkowaGorna = new PoprzeczkaDodatkowa()
            {
                Dp = SoL - 5,
                Gp = DKontow,
                X = XWstaw + DRamy + 2.5,
                wysokoscMontazu = PktWstaw.Y + DRamy + 5,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaDodatkowaGorna);
            listaPoprzeczki.Add(poprzeczkaDodatkowaGorna);
        }
        else
        {
            Poprzeczka poprzeczkaDodatkowaGorna_L = new PoprzeczkaDodatkowa()
            {
                Dp = szerPola - 5,
                Gp = DKontow,
                X = XWstaw + DRamy + 2.5,
                wysokoscMontazu = PktWstaw.Y + DRamy + 5,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaDodatkowaGorna_L);
            listaPoprzeczki.Add(poprzeczkaDodatkowaGorna_L);

            // The right half rail starts after the first field and the 80 mm reinforcing upright.
            // For example, with szerPola = 890 and DRamy = 40, that is XWstaw + 40 + 890 + 80 +
            // 2.5 = XWstaw + 1012.5.
            Poprzeczka poprzeczkaDodatkowaGorna_P = new PoprzeczkaDodatkowa()
            {
                Dp = szerPola - 5,
                Gp = DKontow,
                X = XWstaw + DRamy + szerPola + 2.5 + szerProfilWyp,
                wysokoscMontazu = PktWstaw.Y + DRamy + 5,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaDodatkowaGorna_P);
            listaPoprzeczki.Add(poprzeczkaDodatkowaGorna_P);
        }

        // The top edge is at PktWstaw.Y + H - DRamy - 5, so the rail ends 5 above the bottom edge,
        // the same 5 mm gap the top rail keeps at the top.
        Poprzeczka poprzeczkaDolna = new PoprzeczkaDolna()
        {
            Dp = SoL,
            Gp = DRamy,
            X = XWstaw + DRamy,
            wysokoscMontazu = PktWstaw.Y + H - DRamy - 5,
            RysowacWypelnienie = true,
            PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
        };
        elemBD.AddToList(poprzeczkaDolna);
        listaPoprzeczki.Add(poprzeczkaDolna);

        if (!ProfilWzmacnijacy)
        {
            // It sits directly on top of the bottom rail, DKontow higher. Bars start at this
            // rail's top edge, PktWstaw.Y + H - DRamy - DKontow - 5.
            Poprzeczka poprzeczkaDodatkowaDolna = new PoprzeczkaDodatkowa()
            {
                Dp = SoL - 5,
                Gp = DKontow,
                X = XWstaw + DRamy + 2.5,
                wysokoscMontazu = PktWstaw.Y + H - DRamy - DKontow - 5,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaDodatkowaDolna);
            listaPoprzeczki.Add(poprzeczkaDodatkowaDolna);
        }
        else
        {
            Poprzeczka poprzeczkaDodatkowaDolna_L = new PoprzeczkaDodatkowa()
            {
                Dp = szerPola - 5,
                Gp = DKontow,
                X = XWstaw + DRamy + 2.5,
                wysokoscMontazu = PktWstaw.Y + H - DRamy - DKontow - 5,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaDodatkowaDolna_L);
            listaPoprzeczki.Add(poprzeczkaDodatkowaDolna_L);

            Poprzeczka poprzeczkaDodatkowaDolna_P = new PoprzeczkaDodatkowa()
            {
                Dp = szerPola - 5,
                Gp = DKontow,
                X = XWstaw + DRamy + szerPola + 2.5 + szerProfilWyp,
                wysokoscMontazu = PktWstaw.Y + H - DRamy - DKontow - 5,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaDodatkowaDolna_P);
            listaPoprzeczki.Add(poprzeczkaDodatkowaDolna_P);
        }

        // For driven gates and gates prepared for a drive, a 60-high drive rail and 60-wide
        // stiffeners under it are added to the left leaf.
        if (NapedBramy != RodzajNapeduBramy.Reczna)
        {
            double ddd = 0;
			// Dividing by poz = 3 puts the stiffeners near one third and two thirds of the bar
			// grid. ilPret / poz is integer division before ddd is added.
			int poz = 3;
			// With ilPret equal to 11, the extra 0.5 shifts the second motor stiffener by half a
			// spacing: 2 * (11 / 3 + 0.5) = 2 * 3.5 = 7 spacings instead of 6.
			if (ilPret == 11)
			{
				ddd = 0.5;
			}
			else
			{
				ddd = 0;
			}

			// Its top edge is 300 + 60 above the bottom rail's top edge, so the rail's lower edge
			// lies exactly 300 above the bottom rail.
			Poprzeczka poprzeczkaPod = new PoprzeczkaDodatkowa()
            {
                Dp = SoL,
                Gp = 60,
                X = XWstaw + DRamy,
                wysokoscMontazu = PktWstaw.Y + H - DRamy - 5 - 300 - 60, //wysokosc podnapedowej poprzeczki = 60
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaPod);
            listaPoprzeczki.Add(poprzeczkaPod);

            // The X matches bar index (ilPret - 1) / 3 of the first field. For example, ilPret =
            // 10 gives index 3, and the second stiffener gets 2 * (10 / 3) = 6 spacings. The
            // length 300 - DKontow fills the space from the lower angle rail up to the drive rail.
            KsztaltownikPionowy ksztaltPionowy = new KsztaltownikPionowy()
            {
                DlugoscKszt = 300 - (DKontow),
                RysowacWypelnienie = true,
                SzerokoscKszt = 60,
                XWstaw = XWstaw + DRamy + o1 + ((ilPret - 1) / poz) * rozstaw,
                YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - 5 - DKontow,     //Y + H - D - 5 - Dk
                Przekroj = ProfilWypelnienia
            };
               elemBD.AddToList(ksztaltPionowy);

               KsztaltownikPionowy ksztaltPionowy2 = new KsztaltownikPionowy()
               {
                   DlugoscKszt = 300 - (DKontow),
                   RysowacWypelnienie = true,
                   SzerokoscKszt = 60,
                   XWstaw = XWstaw + DRamy + o1 + 2 * ((ilPret / poz + ddd) * rozstaw),
                   YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - 5 - DKontow, //Y + H - D - 5 - Dk
                   Przekroj = ProfilWypelnienia
               };
               elemBD.AddToList(ksztaltPionowy2);

               if (ProfilWzmacnijacy)
               {
                // The second-field stiffeners add szerPola + szerProfilWyp, the same offset the
                // bar loop uses for field two, so they land on the same bar indices there.
                KsztaltownikPionowy ksztaltPionowy3 = new KsztaltownikPionowy()
                   {
                       DlugoscKszt = 300 - (DKontow),
                       RysowacWypelnienie = true,
                       SzerokoscKszt = 60,
                       XWstaw = XWstaw + DRamy + o1 + szerPola + szerProfilWyp + ((ilPret - 1) / poz) * rozstaw,
                       YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - 5 - DKontow, //Y + H - D - 5 - Dk
                       Przekroj = ProfilWypelnienia
                   };
                   elemBD.AddToList(ksztaltPionowy3);

                   KsztaltownikPionowy ksztaltPionowy4 = new KsztaltownikPionowy()
                   {
                       DlugoscKszt = 300 - (DKontow),
                       RysowacWypelnienie = true,
                       SzerokoscKszt = 60,
                       XWstaw = XWstaw + DRamy + o1 + szerPola + szerProfilWyp + 2 * ((ilPret / poz + ddd) * rozstaw),
                       YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - 5 - DKontow, //Y + H - D - 5 - Dk
                       Przekroj = ProfilWypelnienia
                   };
                   elemBD.AddToList(ksztaltPionowy4);
               }
        }


        #endregion poprzeczki

        #region zawias do prawej cześci

        // Placeholders only; each point is reassigned below before use.
        Point punktKotwyZS = new Point(0, 0);
        Point punktKotwyZD = new Point(0, 0);
        Point punktKotwyZDGora = new Point(0, 0);

        // Left hinges are measured from the outer edge of the opening, PktWstaw.X, not from the
        // leaf start. With neither channel strips nor 180-degree hinges, they stay at that edge.
        double xstawPS = PktWstaw.X;
        if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
        {
            // Channel mounting strips are 20 mm wide, so the hinges move in by that amount.
            xstawPS = xstawPS + 20;
        }
        if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
        {
            // The 180-degree hinges sit at the inner edge of the hinge space.
            xstawPS = xstawPS + DZawias;
        }
        if (CzyLuk)
        {
            // On an arched gate the hinge points shift down by the arch height, because the top
            // rail sits below the arch.
            punktKotwyZS = new Point(xstawPS, PktWstaw.Y + wysLuku + wysPG + (DRamy / 2));
        }
        else
        {
            punktKotwyZS = new Point(xstawPS, PktWstaw.Y + wysPG + (DRamy / 2));
        }

        // The lower hinge is measured from the bottom edge, offset by half the frame width so it
        // sits on the rail centre.
        punktKotwyZD = new Point(xstawPS, PktWstaw.Y + H - wysPD + (DRamy / 2));
        if (CzyLuk)
        {
            // With DRamy = 40, the upper hinge is 185 below the top edge, the third hinge is 485
            // below it, and the lower hinge is 185 above the bottom edge.
            punktKotwyZDGora = new Point(xstawPS, PktWstaw.Y + wysLuku + wysPG + wysPG2 + (DRamy / 2));
        }
        else
        {
            punktKotwyZDGora = new Point(xstawPS, PktWstaw.Y + wysPG + wysPG2 + (DRamy / 2));
        }

        // Every hinge of both leaves takes the same opening direction from
        // GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180. ZawiasyPrawe false marks all hinges of
        // this leaf as left ones.
        Zawias zawL = new Zawias()
        {
            pktWstawienia = punktKotwyZS,
            typMontazu = typMontazuFurtkaBrama,
            rodzajZawiasu = rodzajZawiasow,
            ZawiasyPrawe = false,
            PrzestrzenNaZawias = this.DZawias,
            KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
            ZawiasWspawany = CzyZawiasWspawany
        };
        elemBD.AddToList(zawL);
        // Glued hinges also get an anchor at the same point; the other mounting types add only the
        // hinge.
        if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
        {
            Kotwa kotwaL = new Kotwa()
            {
                PktWstawienia = punktKotwyZS,
                RodzajZawiasu = rodzajZawiasow, //rodzaj zadeklarowany na górze
                ZawiasyPrawe = false//boolean wartość, potwierdzona na górze
            };
            elemBD.AddToList(kotwaL);
        }

        Zawias zawD = new Zawias()
        {
            pktWstawienia = punktKotwyZD,
            typMontazu = typMontazuFurtkaBrama,
            rodzajZawiasu = rodzajZawiasow,
            ZawiasyPrawe = false,
            PrzestrzenNaZawias = this.DZawias,
            KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
            ZawiasWspawany = CzyZawiasWspawany
        };
        elemBD.AddToList(zawD);
        if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
        {
            Kotwa kotwaD = new Kotwa()
            {
                PktWstawienia = punktKotwyZD,
                RodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false
            };
            elemBD.AddToList(kotwaD);
        }
        // A third hinge is added only on gates that are both taller than 1700 and wider than 5500.
        if (H > 1700 && L > 5500)
        {
            Zawias zawDGora = new Zawias()
            {
                pktWstawienia = punktKotwyZDGora,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = this.DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawDGora);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaDGora = new Kotwa()
                {
                    PktWstawienia = punktKotwyZDGora,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotwaDGora);
            }
        }
        #endregion zawias do prawej cześci

        #region prawa cześć bramy

        // Left edge of the right leaf's hinge-side upright, measured back from the right end of
        // the opening.
        double XWstawPS = PktWstaw.X + L - this.DZawias - this.DRamy;
        // Example: L = 4000, DZawias = 50 and DRamy = 40 give PktWstaw.X + 3910.
        profil = new ProfilZewSP()
        {
            XWstaw = XWstawPS,
            DlugoscProfil = H1,
            PrzekrojProfil = PrzekrojKonstrukcji,
            RysowacWypelnienie = true,
            SzerokoscProfil = DRamy,
            YDolnejKrawedzi = PktWstaw.Y + H
        };
        elemBD.AddToList(profil);
        // XWstawPS + DRamy - SsP is the left edge of the right leaf. In the example above, 3910 +
        // 40 - 1940 = 2010, which leaves the 20 gap after the left leaf's edge at 1990.
        profil = new ProfilWewSP()
        {
            XWstaw = XWstawPS + DRamy - SsP,
            DlugoscProfil = H,
            PrzekrojProfil = PrzekrojKonstrukcji,
            RysowacWypelnienie = true,
            SzerokoscProfil = DRamy,
            YDolnejKrawedzi = PktWstaw.Y + H
        };
        elemBD.AddToList(profil);
        profil = new ProfilLewy()
        {
            XWstaw = XWstawPS,
            DlugoscProfil = 5,
            SzerokoscProfil = DRamy,
            RysowacWypelnienie = true,
            YDolnejKrawedzi = PktWstaw.Y,
            PrzekrojProfil = PrzekrojKonstrukcji,
            Kolor = Brushes.Black
        };
        elemBD.AddToList(profil);
        profil = new ProfilPrawy()
        {
            XWstaw = XWstawPS + DRamy - SsP,
            DlugoscProfil = 5,
            SzerokoscProfil = DRamy,
            RysowacWypelnienie = true,
            YDolnejKrawedzi = PktWstaw.Y,
            PrzekrojProfil = PrzekrojKonstrukcji,
            Kolor = Brushes.Black
        };
        elemBD.AddToList(profil);

        List<Poprzeczka> listaPoprzeczkiPS = new List<Poprzeczka>();
        // The rail starts SoP to the left of the hinge-side upright, which is just right of the
        // meeting upright: 3910 - 1860 = 2050 = 2010 + 40.
        Poprzeczka poprzeczkaGornaPS = new PoprzeczkaGorna()
        {
            Dp = SoP,
            Gp = DRamy,
            X = XWstawPS - SoP,
            wysokoscMontazu = PktWstaw.Y + 5,
            RysowacWypelnienie = true,
            PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
        };
        elemBD.AddToList(poprzeczkaGornaPS);
        listaPoprzeczkiPS.Add(poprzeczkaGornaPS);

        if (!ProfilWzmacnijacy)
        {
            Poprzeczka poprzeczkaDodatkowaGornaPS = new PoprzeczkaDodatkowa()
            {
                Dp = SoP - 5,
                Gp = DKontow,
                X = XWstawPS - SoP + 2.5,
                wysokoscMontazu = PktWstaw.Y + DRamy + 5,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaDodatkowaGornaPS);
            listaPoprzeczkiPS.Add(poprzeczkaDodatkowaGornaPS);
        }
        else
        {
            // Of the two split rails, _L starts szerPola left of the hinge-side upright and _P
            // starts at the clear area's left end, each inset 2.5.
            Poprzeczka poprzeczkaDodatkowaGornaPS_L = new PoprzeczkaDodatkowa()
            {
                Dp = szerPola - 5,
                Gp = DKontow,
                X = XWstawPS - szerPola + 2.5,
                wysokoscMontazu = PktWstaw.Y + DRamy + 5,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaDodatkowaGornaPS_L);
            listaPoprzeczkiPS.Add(poprzeczkaDodatkowaGornaPS_L);

            Poprzeczka poprzeczkaDodatkowaGornaPS_P = new PoprzeczkaDodatkowa()
            {
                Dp = szerPola - 5,
                Gp = DKontow,
                X = XWstawPS - SoP + 2.5,
                wysokoscMontazu = PktWstaw.Y + DRamy + 5,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaDodatkowaGornaPS_P);
            listaPoprzeczkiPS.Add(poprzeczkaDodatkowaGornaPS_P);
        }

        Poprzeczka poprzeczkaDolnaPS = new PoprzeczkaDolna()
        {
            Dp = SoP,
            Gp = DRamy,
            X = XWstawPS - SoP,
            wysokoscMontazu = PktWstaw.Y + H - DRamy - 5,
            RysowacWypelnienie = true,
            PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
        };
        elemBD.AddToList(poprzeczkaDolnaPS);
        listaPoprzeczkiPS.Add(poprzeczkaDolnaPS);

        if (!ProfilWzmacnijacy)
        {
            // Without a reinforcing upright szerPola equals SoL, and SoL equals SoP, so this
            // length is the same as SoP - 5.
            Poprzeczka poprzeczkaDodatkowaDolnaPS = new PoprzeczkaDodatkowa()
            {
                Dp = szerPola - 5,
                Gp = DKontow,
                X = XWstawPS - SoP + 2.5,
                wysokoscMontazu = PktWstaw.Y + H - DRamy - DKontow - 5,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaDodatkowaDolnaPS);
            listaPoprzeczkiPS.Add(poprzeczkaDodatkowaDolnaPS);
        }
        else
        {
            Poprzeczka poprzeczkaDodatkowaDolnaPS_L = new PoprzeczkaDodatkowa()
            {
                Dp = szerPola - 5,
                Gp = DKontow,
                X = XWstawPS - szerPola + 2.5,
                wysokoscMontazu = PktWstaw.Y + H - DRamy - DKontow - 5,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaDodatkowaDolnaPS_L);
            listaPoprzeczkiPS.Add(poprzeczkaDodatkowaDolnaPS_L);

            Poprzeczka poprzeczkaDodatkowaDolnaPS_P = new PoprzeczkaDodatkowa()
            {
                Dp = szerPola - 5,
                Gp = DKontow,
                X = XWstawPS - SoP + 2.5, //5 mm odstępu po prawej stronie profilu wypełnienia.
                wysokoscMontazu = PktWstaw.Y + H - DRamy - DKontow - 5,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaDodatkowaDolnaPS_P);
            listaPoprzeczkiPS.Add(poprzeczkaDodatkowaDolnaPS_P);
        }

        Poprzeczka poprzeczkaDodatkowaPS = null;

        if (NapedBramy != RodzajNapeduBramy.Reczna)
        {
            double ddd = 0;
			int poz = 3;
			if (ilPret == 11)
			{
				ddd = 0.5;
			}
			else
			{
				ddd = 0;
			}


			// Same heights as on the left leaf, so both drive rails line up across the gate.
			poprzeczkaDodatkowaPS = new PoprzeczkaDodatkowa()
            {
                Dp = SoP,
                Gp = 60,
                X = XWstawPS - SoP,
                wysokoscMontazu = PktWstaw.Y + H - DRamy - 5 - 300 - 60, //wysokosc podnapedowej poprzeczki = 60
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaDodatkowaPS);
            listaPoprzeczkiPS.Add(poprzeczkaDodatkowaPS);

            // Right-leaf bars are counted leftward from XWstawPS, at XWstawPS - (o1 + j *
            // rozstaw), so this stiffener sits on the same bar index as on the left leaf.
            KsztaltownikPionowy ksztaltPionowyPS = new KsztaltownikPionowy()
            {
                DlugoscKszt = 300 - (DKontow),
                RysowacWypelnienie = true,
                SzerokoscKszt = 60,
                XWstaw = XWstawPS - o1 - ((ilPret - 1) / poz) * rozstaw,
                YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - 5 - DKontow,     //Y + H - D - 5 - Dk
                Przekroj = ProfilWypelnienia
            };
               elemBD.AddToList(ksztaltPionowyPS);

               KsztaltownikPionowy ksztaltPionowyPS2 = new KsztaltownikPionowy()
               {
                   DlugoscKszt = 300 - (DKontow),
                   RysowacWypelnienie = true,
                   SzerokoscKszt = 60,
                   XWstaw = XWstawPS - o1 - 2 * ((ilPret / poz + ddd) * rozstaw),
                   YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - 5 - DKontow, //Y + H - D - 5 - Dk
                   Przekroj = ProfilWypelnienia
               };
               elemBD.AddToList(ksztaltPionowyPS2);

               if (ProfilWzmacnijacy)
               {
                // The second field on the right leaf lies further left by szerPola +
                // szerProfilWyp, matching xwstawPS - (80 + szerPola) in the bar loop.
                KsztaltownikPionowy ksztaltPionowyPS3 = new KsztaltownikPionowy()
                   {
                       DlugoscKszt = 300 - (DKontow),
                       RysowacWypelnienie = true,
                       SzerokoscKszt = 60,
                       XWstaw = XWstawPS - o1 - szerPola - szerProfilWyp - ((ilPret - 1) / poz) * rozstaw,
                       YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - 5 - DKontow, //Y + H - D - 5 - Dk
                       Przekroj = ProfilWypelnienia
                   };
                   elemBD.AddToList(ksztaltPionowyPS3);

                   KsztaltownikPionowy ksztaltPionowyPS4 = new KsztaltownikPionowy()
                   {
                       DlugoscKszt = 300 - (DKontow),
                       RysowacWypelnienie = true,
                       SzerokoscKszt = 60,
                       XWstaw = XWstawPS - o1 - szerPola - szerProfilWyp - 2 * ((ilPret / poz + ddd) * rozstaw),
                       YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - 5 - DKontow, //Y + H - D - 5 - Dk
                       Przekroj = ProfilWypelnienia
                   };
                   elemBD.AddToList(ksztaltPionowyPS4);
               }
            //końcowka jeżeli jest przewidziany napęd
        }

        #endregion prawa cześć bramy

        #region zawiasy na górze i na dole od pawej skrzydła

        // Reset so that no left-leaf point carries over to the right leaf.
        punktKotwyZS = new Point(0, 0);
        punktKotwyZD = new Point(0, 0);
        punktKotwyZDGora = new Point(0, 0);

        // The right leaf's hinges are mirrored from the right end of the opening.
        xstawPS = PktWstaw.X + L;

        // The offsets are subtracted here because the right hinges are measured inward from
        // PktWstaw.X + L.
        if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
        {
            xstawPS = xstawPS - 20;
        }
        if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
        {
            xstawPS = xstawPS - DZawias;
        }

        if (CzyLuk)
        {
            punktKotwyZS = new Point(xstawPS, PktWstaw.Y + wysLuku + wysPG + (DRamy / 2));
        }
        else
        {
            punktKotwyZS = new Point(xstawPS, PktWstaw.Y + wysPG + (DRamy / 2));
        }

        punktKotwyZD = new Point(xstawPS, PktWstaw.Y + H - wysPD + (DRamy / 2));
        if (CzyLuk)
        {
            punktKotwyZDGora = new Point(xstawPS, PktWstaw.Y + wysLuku + wysPG + wysPG2 + (DRamy / 2));
        }
        else
        {
            punktKotwyZDGora = new Point(xstawPS, PktWstaw.Y + wysPG + wysPG2 + (DRamy / 2));
        }

        // The left-leaf hinge variables are reused; ZawiasyPrawe true marks these as right hinges.
        zawL = new Zawias()
        {
            pktWstawienia = punktKotwyZS,
            typMontazu = typMontazuFurtkaBrama,
            rodzajZawiasu = rodzajZawiasow, //rodzaj zadeklarowany na górze
            ZawiasyPrawe = true,
            PrzestrzenNaZawias = this.DZawias,
            KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
            ZawiasWspawany = CzyZawiasWspawany
        };

        elemBD.AddToList(zawL);
        if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
        {
            Kotwa kotwaL = new Kotwa()
            {
                PktWstawienia = punktKotwyZS,
                RodzajZawiasu = rodzajZawiasow, //rodzaj zadeklarowany na górze
                ZawiasyPrawe = true
            };
            elemBD.AddToList(kotwaL);
        }

        zawD = new Zawias()
        {
            pktWstawienia = punktKotwyZD,
            typMontazu = typMontazuFurtkaBrama,
            rodzajZawiasu = rodzajZawiasow,
            ZawiasyPrawe = true,
            PrzestrzenNaZawias = this.DZawias,
            KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
            ZawiasWspawany = CzyZawiasWspawany
        };
        elemBD.AddToList(zawD);

        if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
        {
            Kotwa kotwaD = new Kotwa()
            {
                PktWstawienia = punktKotwyZD,
                RodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true
            };
            elemBD.AddToList(kotwaD);
        }

        // Same third-hinge rule as the left leaf, so both leaves always have the same number of
        // hinges.
        if (H > 1700 && L > 5500)
        {
            Zawias zawDGora = new Zawias()
            {
                pktWstawienia = punktKotwyZDGora,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                PrzestrzenNaZawias = this.DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawDGora);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaDGora = new Kotwa()
                {
                    PktWstawienia = punktKotwyZDGora,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwaDGora);
            }
        }

        // Each 20-wide strip sits flush with one end of the opening, which matches the 20 mm hinge
        // shift applied for this mounting type.
        if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
        {
            CeownikMontazowyZawias ceownikMontazowyLewy = new CeownikMontazowyZawias()
            {
                XWstaw = PktWstaw.X,
                DlugoscCeownik = H1,
                SzerokoscCeownik = 20,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojCeownik = "60x20",
                RysowacWypelnienie = true
            };
            elemBD.AddToList(ceownikMontazowyLewy);

            CeownikMontazowyZawias ceownikMontazowyPrawy = new CeownikMontazowyZawias()
            {
                XWstaw = PktWstaw.X + L - 20,
                DlugoscCeownik = H1,
                SzerokoscCeownik = 20,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojCeownik = "60x20",
                RysowacWypelnienie = true
            };
            elemBD.AddToList(ceownikMontazowyPrawy);
        }

        #endregion zawiasy na górze i na dole od pawej skrzydła

        #region domyki

        // Without a drive, or with drive preparation and a lock, the cut stop angle with the
        // handle cut-out is used; otherwise a plain stop angle is used.
        if (this.NapedBramy == RodzajNapeduBramy.Reczna || (this.NapedBramy == RodzajNapeduBramy.PodNaped && this.zamek != RodzajZamka.brak))
        {
            // With the left leaf active, the angle starts at the right leaf's left edge (2010 in
            // the example above); otherwise it starts at the left leaf's right edge, XWstaw + SsL
            // (1990).
            KatownikDomykajacyWyciety katowL = new KatownikDomykajacyWyciety()
            {
                XWstaw = (AktywneSkrzydloBD == SkrzydloAktywne.L) ? XWstawPS + DRamy - SsP : XWstaw + SsL,
                YDolnejKrawedzi = PktWstaw.Y + H,
                HKlamki = Hk,
                DlugoscProfil = H,
                RysowacWypelnienie = true,
                SzerokoscProfil = LKatownikDomyk,
                klamkaNaSkrzydleLewym = AktywneSkrzydloBD == SkrzydloAktywne.L,
                PrzekrojProfil = ProfilKatownikDomyk
            };
            elemBD.AddToList(katowL);
        }
        else
        {
            Point punktCeownikDomykajacy = new Point(0, 0);
            // Example: L = 4000, gap 20 and angle width 30 give PktWstaw.X + 1980 with the left
            // leaf active and PktWstaw.X + 1990 otherwise.
            if (AktywneSkrzydloBD == SkrzydloAktywne.L)
            {
                // The plain stop angle is drawn at the meeting edge of the active leaf.
                punktCeownikDomykajacy = new Point(PktWstaw.X + (L / 2) + (SMiedzySkrzydl / 2) - LKatownikDomyk, PktWstaw.Y + H);
            }
            else
            {
                punktCeownikDomykajacy = new Point(PktWstaw.X + (L / 2) - (SMiedzySkrzydl / 2), PktWstaw.Y + H);
            }

            ProfilRamy katownikDomyk_2_5 = new KatownikDomykajacy()
            {
                XWstaw = punktCeownikDomykajacy.X,
                DlugoscProfil = H,
                PrzekrojProfil = ProfilKatownikDomyk,
                RysowacWypelnienie = true,
                SzerokoscProfil = LKatownikDomyk,
                YDolnejKrawedzi = punktCeownikDomykajacy.Y
            };
            elemBD.AddToList(katownikDomyk_2_5);
        }
        #endregion domyki

        #region inne wartości

        // The arch spans the full opening between the outer frame uprights.
        double podstawaLuku = L - (2 * DZawias) - 2 * DRamy;

        // The arch height passed is 150 for an arched gate and 0 otherwise; dlprof is taken from
        // this object in both cases.
        LukWzoru LL = (CzyLuk) ? new LukWzoru(150, podstawaLuku, H) : new LukWzoru(0, podstawaLuku, H);

        double dlprof = H;
        double xWspPion = 0;

        // The profile length is sampled one spacing in from the centre of the span, so on an arch
        // every bar uses that height.
        xWspPion = ((podstawaLuku) / 2) - o1 - (1 * rozstaw) - (szerProfilWyp / 2);   //konieczne z powodu wyznaczenia profilu pionowego, który znajduje się na 2/3 lewej części wysokości bramy

        // Every infill bar then has length dlprof - 2 * DRamy - 2 * DKontow - 10. For example,
        // dlprof = 1500 gives 1500 - 80 - 44 - 10 = 1366.
        dlprof = LL.LiczDlugoscProfiluWPozycji(xWspPion);

        // The colours must be set before any infill profile is drawn after this point.
        KsztaltownikPionowy.SetColors(KolorCeownikow, KolorWyrobu); //ustawienie jako pierwsze

        ProfilRamyPionowyWzmacniajacy prionowyWzmacniajacyPS = new ProfilRamyPionowyWzmacniajacy()
        {

            XWstaw = XWstaw + DRamy + (szerProfilWyp / 2) + (szerPola) - (szerProfilWyp / 2),
            DlugoscProfil = dlprof - 2 * DRamy - 10,
            PrzekrojProfil = ProfilWypelnienia,
            RysowacWypelnienie = true,
            SzerokoscProfil = szerProfilWyp,
            YDolnejKrawedzi = PktWstaw.Y + H - DRamy - 5
        };

        // The right leaf's upright is placed from XWstawPS, with the field width and 80 mm width
        // taken off to the left.
        ProfilRamyPionowyWzmacniajacy prionowyWzmacniajacyPS2 = new ProfilRamyPionowyWzmacniajacy()
        {

            XWstaw = (XWstawPS) - (40 + szerPola) - (szerProfilWyp / 2),
            DlugoscProfil = dlprof - 2 * DRamy - 10,
            PrzekrojProfil = ProfilWypelnienia,
            RysowacWypelnienie = true,
            SzerokoscProfil = szerProfilWyp,
            YDolnejKrawedzi = PktWstaw.Y + H - DRamy - 5
        };
        // The reinforcing uprights are always built, but they are added only when the leaves have
        // two fields.
        if (ProfilWzmacnijacy)
        {
            elemBD.AddToList(prionowyWzmacniajacyPS);
            elemBD.AddToList(prionowyWzmacniajacyPS2);
        }

        #endregion inne wartości

        #region profile pionowe (wypełnienie i przewidziane punkty zamków)
        // A single pass with one field; a second pass for field two only when ilePol is 2.
        for (int i = 1; i <= ilePol; i++)
        {
            // The start positions are restored on every pass, so field two is offset from the leaf
            // start and not from field one.
            double xwstaw = XWstaw;
            double xwstawPS = XWstawPS; //opcja dla prawego wypełnienia
            if (i == 2)
            {
                // The second field starts after the first field and the 80 mm reinforcing upright.
                xwstaw = XWstaw + 80 + szerPola; //zmodyfikowanie wymiaru w przypadku dostosowania się do zmienionego(dodanie 80 mm dla profilu wypełnienia
                xwstawPS = XWstawPS - (80 + szerPola);
            }

            KsztaltownikPionowy kszp = new KsztaltownikPionowy();
            KsztaltownikPionowy kszpPS = new KsztaltownikPionowy();

            // Bar j of the left leaf is at xwstaw + DRamy + o1 + j * rozstaw. With one bar only,
            // it is treated as the first bar; with zero bars nothing is drawn.
            for (int j = 0; j < ilPret; j++)
            {
                // Inner bars always use the 80 mm width; only the first and last bar of a field
                // can be narrowed.
                if (j != 0 && j != ilPret - 1)
                {
                    kszp = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = dlprof - 2 * DRamy - 2 * DKontow - 10,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = xwstaw + DRamy + o1 + j * rozstaw,
                        YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - DKontow - 5,
                        Przekroj = ProfilWypelnienia
                    };
                    elemBD.AddToList(kszp);
                }
                else if (j == 0)
                {
                    // When the end bars keep 80 mm, the first bar is drawn exactly like an inner
                    // bar.
                    if (szerSkrajnychProfili == 80)
                    {
                        kszp = new KsztaltownikPionowy()
                        {
                            DlugoscKszt = dlprof - 2 * DRamy - 2 * DKontow - 10,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp,
                            XWstaw = xwstaw + DRamy + o1 + j * rozstaw,
                            YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - DKontow - 5,
                            Przekroj = ProfilWypelnienia
                        };
                        elemBD.AddToList(kszp);
                    }
                    else
                    {
                        // The narrow first bar moves 10 to the right of its grid position.
                        kszp = new KsztaltownikPionowy()
                        {
                            DlugoscKszt = dlprof - 2 * DRamy - 2 * DKontow - 10,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerSkrajnychProfili,
                            XWstaw = xwstaw + DRamy + o1 + j * rozstaw + 10,
                            YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - DKontow - 5,
                            Przekroj = ProfilWypelnienia
                        };
                        elemBD.AddToList(kszp);
                    }
                }
                else if (j == ilPret - 1)
                {
                    if (szerSkrajnychProfili == 80)
                    {
                        kszp = new KsztaltownikPionowy()
                        {
                            DlugoscKszt = dlprof - 2 * DRamy - 2 * DKontow - 10,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp,
                            XWstaw = xwstaw + DRamy + o1 + j * rozstaw,
                            YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - DKontow - 5,
                            Przekroj = ProfilWypelnienia
                        };
                        elemBD.AddToList(kszp);
                    }
                    else
                    {
                        // The narrow last bar moves 10 to the left of its grid position.
                        kszp = new KsztaltownikPionowy()
                        {
                            DlugoscKszt = dlprof - 2 * DRamy - 2 * DKontow - 10,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerSkrajnychProfili,
                            XWstaw = xwstaw + DRamy + o1 + j * rozstaw - 10,
                            YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - DKontow - 5,
                            Przekroj = ProfilWypelnienia
                        };
                        elemBD.AddToList(kszp);
                    }
                }

                //PS czyli prawe skrzydło
                if (j != 0 && j != ilPret - 1)
                {
                    // Mirrored: the right leaf's offsets are subtracted from xwstawPS, so j
                    // increases leftward.
                    kszpPS = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = dlprof - 2 * DRamy - 2 * DKontow - 10,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = xwstawPS - (o1 + j * rozstaw),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - DKontow - 5,
                        Przekroj = ProfilWypelnienia
                    };
                    elemBD.AddToList(kszpPS);
                }
                else if (j == 0)
                {
                    if (szerSkrajnychProfili == 80)
                    {
                        kszpPS = new KsztaltownikPionowy()
                        {
                            DlugoscKszt = dlprof - 2 * DRamy - 2 * DKontow - 10,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp,
                            XWstaw = xwstawPS - (o1 + j * rozstaw),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - DKontow - 5,
                            Przekroj = ProfilWypelnienia
                        };
                        elemBD.AddToList(kszpPS);
                    }
                    else
                    {
                        // The 10 sits inside the subtracted sum, so this narrow first bar moves 10
                        // to the left, the mirror of the left leaf.
                        kszpPS = new KsztaltownikPionowy()
                        {
                            DlugoscKszt = dlprof - 2 * DRamy - 2 * DKontow - 10,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerSkrajnychProfili,
                            XWstaw = xwstawPS - (o1 + j * rozstaw + 10),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - DKontow - 5,
                            Przekroj = ProfilWypelnienia
                        };
                        elemBD.AddToList(kszpPS);
                    }
                }
                else if (j == ilPret - 1)
                {
                    if (szerSkrajnychProfili == 80)
                    {
                        kszpPS = new KsztaltownikPionowy()
                        {
                            DlugoscKszt = dlprof - 2 * DRamy - 2 * DKontow - 10,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp,
                            XWstaw = xwstawPS - (o1 + j * rozstaw),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - DKontow - 5,
                            Przekroj = ProfilWypelnienia
                        };
                        elemBD.AddToList(kszpPS);
                    }
                    else
                    {
                        // Here the 10 is subtracted inside the sum, so this narrow last bar moves
                        // 10 to the right.
                        kszpPS = new KsztaltownikPionowy()
                        {
                            DlugoscKszt = dlprof - 2 * DRamy - 2 * DKontow - 10,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerSkrajnychProfili,
                            XWstaw = xwstawPS - (o1 + j * rozstaw - 10),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - DKontow - 5,
                            Przekroj = ProfilWypelnienia
                        };
                        elemBD.AddToList(kszpPS);
                    }
                }
            }
        }

        #endregion profile pionowe (wypełnienie i przewidziane punkty zamków)

        #region zamek i antaba

        //zamek lewy
        //punkt wstawienia zamka
        if (RysujZamekBramaDwuskrzydlowa())
        {
            // Both branches below set the point and the side flag; these starting values are never
            // used.
            Point pktZamka = new Point(0, 0);
            bool zamekPoPrawej = false;
            if (this.AktywneSkrzydloBD == SkrzydloAktywne.L)
            {
                // With the left leaf active, the lock sits at the left leaf's meeting edge, offset
                // by the lock body.
                pktZamka = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2 - 24.54, PktWstaw.Y + H - Hk);
                zamekPoPrawej = true;
            }
            //zamek prawy
            else
            {
                // With the right leaf active, the lock sits just inside the right leaf's
                // meeting-edge upright.
                pktZamka = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 + DRamy, PktWstaw.Y + H - Hk);
                zamekPoPrawej = false;
            }
            Zamek zamek = new Zamek()
            {
                czyElektrozaczep = false,
                rodzajKlamki = this.klamka,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = pktZamka
            };
            elemBD.AddToList(zamek);

            //antaba

            if (this.klamka == RodzajKlamki.Antaba)
            {
                // The handle uses the lock point. antabaPoPrawej follows the same rule as
                // zamekPoPrawej and is true when the left leaf is active; the bar size comes from
                // LiczParametry.
                Antaba antabaTBD = new Antaba()
                {
                    pktWstawienia = pktZamka,
                    antabaPoPrawej = this.AktywneSkrzydloBD == SkrzydloAktywne.L,
                    antaba = this.antaba
                };
                elemBD.AddToList(antabaTBD);
            }
        }

        #endregion zamek i antaba

        #region profile maskujące zawias

        if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
        {
            // The left mask starts at PktWstaw.X. The right one ends at XWstawPS + DRamy + DZawias
            // = PktWstaw.X + L, so the two 80-wide masks cover both outer ends.
            MaskownicaZawiasow maskZawiasL = new MaskownicaZawiasow()
            {
                XWstaw = XWstaw - DZawias,
                YDolnejKrawedzi = PktWstaw.Y + H,
                DlugoscCeownik = H1,
                PrzekrojCeownik = "80x30x2.0",
                SzerokoscCeownik = 80,
                RysowacWypelnienie = true
            };
            elemBD.AddToList(maskZawiasL);
            MaskownicaZawiasow maskZawiasP = new MaskownicaZawiasow()
            {
                XWstaw = XWstawPS + DRamy + DZawias - 80,
                YDolnejKrawedzi = PktWstaw.Y + H,
                DlugoscCeownik = H1,
                PrzekrojCeownik = "80x30x2.0",
                SzerokoscCeownik = 80,
                RysowacWypelnienie = true
            };
            elemBD.AddToList(maskZawiasP);
        }

        #endregion profile maskujące zawias

        #region skrzynka pocztowa

        if (SkrzynkaPocztowa != SkrzynkaListy.brak)
        {
            SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

            double ySkrzynki;
            // On gates taller than 1500 the mailbox top is fixed 1450 above the bottom edge; lower
            // gates place it just under the top rail.
            if (this.H > 1500)
            {
                // Example: H = 1800 puts the mailbox at PktWstaw.Y + 350.
                ySkrzynki = PktWstaw.Y + H - 1450;
            }
            else
            {
                ySkrzynki = PktWstaw.Y + DRamy + 5;
                //+ wysokosc z ramy + odstęp od górnej krawędzi
            }

            double xSkrzynki = 0, xPola = 0, szerokoscPola = 0;

            // Placement names containing "SL" put the mailbox on the left leaf; every other value
            // puts it on the right leaf.
            if (PolozenieSkrzynki.ToString().Contains("SL"))
            {
                // The left leaf passes its clear area start and SoL; the other branch passes
                // XWstawPS and SoP to the same placement helper.
                xPola = XWstaw + DRamy;
                szerokoscPola = SoL;
            }
            else
            {
                xPola = XWstawPS;
                szerokoscPola = SoP;
            }
            xSkrzynki = WyznaczXPolozeniaSkrzynka(xPola, skrzynka.GetSzerokoscSkrzynki, szerokoscPola, RodzajWzoru.pionowy);
            skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
            skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

            elemBD.AddToList(skrzynka);
        }

        #endregion skrzynka pocztowa

        return elemBD;
    }
    #endregion METODY
}
}
