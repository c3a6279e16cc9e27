/*
 * Builds the drawing of a two-leaf gate as one ElementKonstrukcji made of positioned parts. The
 * constructor fills the inherited fields from the XML and then runs two steps in a fixed order.
 * LiczParametry fixes the profiles, the hinge mounting, the leaf and opening widths, the lock
 * height, the handle size and the closing angle. PoliczPrety then uses SoL from that step to count
 * the infill bars and centre them. GetElementKonstrukcji reads all of these fields and adds
 * hinges, anchors, posts, rails, the closing angle, the bars (trimmed to an optional arch), the
 * lock, hinge covers and a letterbox. If the inherited validation fails, it returns only a
 * placeholder for individual design.
 */
using System;
using System.Linq;
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.Rama;

namespace ObleTix.Wzory.SodalitMD4
{
    class BramaDwuskrzydlowa : SodalitMD4Main
    {
        #region define

        /// <summary>
        /// Result container. It is replaced with a new instance at the start of every
        /// GetElementKonstrukcji call, so repeated calls do not pile up parts.
        /// </summary>
        ElementKonstrukcji elemBD;
        /// <summary>
        /// Remembers a masonry-post mount after typMontazuFurtkaBrama has been overwritten. It adds
        /// 40 to the hinge space and draws a 40-wide mounting channel at each end.
        /// </summary>
        bool slupekMurkowy;
        /// <summary>
        /// Handle size chosen from H in LiczParametry. It is used only when the handle type is
        /// Antaba.
        /// </summary>
        RodzajAntaba antaba;

        #endregion

        #region constructor

        /// <summary>
        /// The order matters: PoliczPrety divides SoL, which LiczParametry sets from values decoded
        /// out of the XML.
        /// </summary>
        public BramaDwuskrzydlowa(Object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }
        /// <summary>
        /// Derives every dimension from L, H and the decoded options. Later statements depend on
        /// earlier ones: DZawias feeds SsL, SsL feeds SoL, and H1 feeds Hk.
        /// </summary>
        private void LiczParametry()
        {
            #region dobor parametrow podstawowych
            // A masonry-post mount is first mapped to zawiasy180. The next check then maps
            // zawiasy180 to zawiasyTrzpieniowe, so either input ends up as pin hinges.
            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)
            {
                this.slupekMurkowy = true;
                this.typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
            }

            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                this.typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
            }
            // Opening toward the street overrides whatever mount was chosen above with glued pin
            // hinges.
            if (this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias.KierunkiOtwierania.NaUlice)
            {
                this.typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;                
            }

            // Fixed profile set: 40-wide infill bars and a 60-wide frame, with the same 60x60
            // section for the cross rail and the posts.
            this.szerProfilWyp = 40;
            this.ProfilWypelnienia = "40x80x1.5";

            this.DRamy = 60;
            this.ProfilPoprzeczki = "60x60x2.0";
            this.PrzekrojKonstrukcji = "60x60x2.0";

            // Step between the left edges of neighbouring bars. PoliczPrety divides the opening by
            // it.
            this.rozstaw = 120;

            this.rodzajZawiasow = RodzajZawiasu.M16;

            this.SMiedzySkrzydl = this.ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();

            
            
            // Space reserved for the hinge at each outer end. A masonry post adds 40 for the
            // channel drawn later.
            this.DZawias = GetPrzestrzenNaZawias();

            if (this.slupekMurkowy)
            {
                this.DZawias = this.DZawias + 40;
            }
            

            // Each leaf gets half the width minus half the centre gap and one hinge space. For
            // example, with L=4000, a gap of 20 and DZawias=50: SsL=2000-10-50=1940, and
            // SoL=1940-120=1820, which is the clear opening between the two 60-wide posts.
            this.SsL = this.L / 2 - this.SMiedzySkrzydl / 2 - this.DZawias;
            this.SsP = this.SsL;

            this.SoL = this.SsL - this.DRamy * 2;
            this.SoP = this.SoL;
            // H1 is the height of the straight outer posts. With an arch, the arch height is taken
            // off; the inner posts still use the full H.
            if (this.CzyLuk)
            {                
                this.H1 = this.H - this.wysLuku;
            }
            else
            {
                this.H1 = this.H;
            }
            // Lock height above the bottom, in steps: above 1600 gives 1100, (1300,1600] gives
            // 1020, (1210,1300] gives 940. Lower still, it drops by the shortfall, e.g. H1=1100
            // gives 940-110=830.
            if (this.H1 > 1600)
            {
                this.Hk = 1100;
            }
            else
            {
                if (this.H1 > 1300)
                {
                    this.Hk = 1020;
                }
                else
                {
                    if (this.H1 > 1210)
                    {
                        this.Hk = 940;
                    }
                    else
                    {
                        this.Hk = 940 - (1210 - this.H1);
                    }
                }
            }


           // Handle size from the full H: up to 1240 gives a600, (1240,1300] gives a680,
           // (1300,1320] gives a600, (1320,1380] gives a680, and above 1380 gives a800.
           if (H <= 1240)
           {
                antaba = RodzajAntaba.a600;
           }
           else
           {
               if (H <= 1300)
               {
                   antaba = RodzajAntaba.a680;
               }
               else
               {
                   if (H <= 1320)
                   {
                       antaba = RodzajAntaba.a600;
                   }
                   else
                   {
                       if (H <= 1380)
                       {
                           antaba = RodzajAntaba.a680;
                       }
                       else
                       {
                           antaba = RodzajAntaba.a800;
                       }
                   }
               }
           }
           // A smaller 30x30 closing angle is used with a drive, or with a drive prepared and no
           // lock. Otherwise the angle is 60x41. This condition is the complement of the one
           // that draws the lock below.
           if (this.NapedBramy == RodzajNapeduBramy.Naped || (this.NapedBramy == RodzajNapeduBramy.PodNaped && this.zamek == RodzajZamka.brak))
           {                
               LKatownikDomyk = 30;
               ProfilKatownikDomyk = "30x30";
           }
           else
           { 
              LKatownikDomyk = 60;
              ProfilKatownikDomyk = "60x41"; 
           }
           // The closing angle always spans the full gate height, not H1.
           HkatownikDomyk = H;
            

            #endregion

        }
        /// <summary>
        /// Counts the bars per leaf and the margin before the first one. A leftover of 70 or more
        /// adds a bar. For SoL=1820: 1820/120 gives 15, and the remainder 20 keeps 15 bars, so
        /// o1=(1820-14*120)/2=70. For SoL=1900: 15 bars, the remainder 100 raises it to 16, so
        /// o1=(1900-15*120)/2=50. An opening under 70 gives zero bars, and the drawing loop then
        /// adds none.
        /// </summary>
        private void PoliczPrety()
        {
            ilPret = (int)(SoL / this.rozstaw);
            if (SoL % this.rozstaw >= 70)
            {
                ilPret = ilPret + 1;
            }
            o1 = (SoL - (ilPret - 1) * this.rozstaw) / 2;

        }

        #endregion

        #region override

        /// <summary>
        /// Assembles the whole gate. The left leaf is built rightwards from x1 and the right leaf
        /// leftwards from x2. Each hinge gets the same mount, hinge type, hinge space, opening
        /// direction and welded flag.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();            
            // Any gate that is not manual records where the drive cross rail sits: 100 plus one
            // frame depth below wysPD.
            if (this.NapedBramy != RodzajNapeduBramy.Reczna)
            {                
                base.DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.PolozeniePoprzeczkiNapedowej, this.wysPD + 100 + this.DRamy);
            }
            
            // When validation fails, only the individual-design drawing is added and nothing else.
            // This keeps impossible dimensions from reaching the geometry below.
            if (!this.SprawdzPoprawnosc(ref this.elemBD))
            {
                elemBD.AddToListaPrymitywow(this.RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            // x1 is the outer face of the left outer post, one hinge space in from the gate edge.
            double x1 = this.PktWstaw.X + this.DZawias;
            Point pz = new Point(0, 0);
            Point pz1 = new Point(0, 0);
            // xTemp is the hinge axis on the left. A masonry post moves it inward past the 40-wide
            // channel.
            double xTemp = this.PktWstaw.X;
            if (this.slupekMurkowy)
            {
                xTemp += 40;
            }

            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                xTemp = xTemp + this.DZawias;                
            }
            // The upper hinge sits 40 above the bottom edge of the middle rail (Y+H/2+150). The
            // lower hinge sits 120 above the gate bottom, with Y growing downward.
            pz = new Point(xTemp, PktWstaw.Y + H / 2 + 150 - 40);
            pz1 = new Point(xTemp, PktWstaw.Y + H - 120);
            ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias zawias1 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias() { pktWstawienia = pz, typMontazu = this.typMontazuFurtkaBrama, rodzajZawiasu = this.rodzajZawiasow, ZawiasyPrawe = false, PrzestrzenNaZawias = GetPrzestrzenNaZawias(),   KierunekOtwierania =this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = this.CzyZawiasWspawany };
            elemBD.AddToList(zawias1);
            // Anchors are added only for the glued mount, at the same points as the hinges. Pin
            // and welded variants need none.
            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {                
                ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa kotwa1 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa() { PktWstawienia = pz, RodzajZawiasu = this.rodzajZawiasow, ZawiasyPrawe = false };                
                elemBD.AddToList(kotwa1);
            }
            ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias zawias2 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias() { pktWstawienia = pz1, typMontazu = this.typMontazuFurtkaBrama, rodzajZawiasu = this.rodzajZawiasow, ZawiasyPrawe = false, PrzestrzenNaZawias = GetPrzestrzenNaZawias(),  KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = CzyZawiasWspawany  };                        
            elemBD.AddToList(zawias2);
            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {                
                ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa elem1 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa() { PktWstawienia = pz1, RodzajZawiasu = this.rodzajZawiasow, ZawiasyPrawe = false };
                elemBD.AddToList(elem1);
            }
            
            // The outer post is H1 tall and bottom-aligned, so under an arch it stops at Y+H-H1.
            // Its 4-high end cap is placed exactly there.
            ProfilRamy element = new ProfilZewSL() { XWstaw = x1, DlugoscProfil = this.H1, PrzekrojProfil = this.PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = this.DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            elemBD.AddToList(element);                
           

            ObleTix.Konstrukcje.Pozostale.ZakonczenieKsztaltownikowAluminium element1 = new ObleTix.Konstrukcje.Pozostale.ZakonczenieKsztaltownikowAluminium() { pktWstawienia = new Point(x1 + DRamy / 2, PktWstaw.Y + H - H1), SzerokoscZakonczenia = DRamy, WysokoscZakonczenia = 4 };
            elemBD.AddToList(element1);                

            // The inner post stands right after the opening, at x1+DRamy+SoL, so the left leaf
            // ends at x1+SsL. It always uses the full H, so its cap sits at PktWstaw.Y.
            ProfilRamy element2 = new ProfilWewSL() { XWstaw = x1 + DRamy + this.SoL, DlugoscProfil = this.H, PrzekrojProfil = this.PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = this.DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            elemBD.AddToList(element2);
            
            ObleTix.Konstrukcje.Pozostale.ZakonczenieKsztaltownikowAluminium element3 = new ObleTix.Konstrukcje.Pozostale.ZakonczenieKsztaltownikowAluminium() { pktWstawienia = new Point(x1 + DRamy + this.SoL + DRamy / 2, PktWstaw.Y), SzerokoscZakonczenia = DRamy, WysokoscZakonczenia = 4 };
            elemBD.AddToList(element3);
           

            // A 180-wide bottom rail, raised by odsunYDol, and an 80x20 middle rail whose bottom
            // edge is at Y+H/2+150. Both span only the opening between the posts.
            ProfilRamy element16 = new ProfilDolny() { XWstaw = x1 + DRamy, YDolnejKrawedzi = PktWstaw.Y + H - this.odsunYDol, PrzekrojProfil = "180x40x1.5", RysowacWypelnienie = true, DlugoscProfil = this.SoL, SzerokoscProfil = 180 };
            elemBD.AddToList(element16);

            ProfilRamy element16_ = new ProfilDolny() { XWstaw = x1 + DRamy, YDolnejKrawedzi = PktWstaw.Y + H / 2 + 150, PrzekrojProfil = "80x20x1.5", RysowacWypelnienie = true, DlugoscProfil = this.SoL, SzerokoscProfil = 80 };
            elemBD.AddToList(element16_);
            
            // x2 is the inner face of the right outer post. Right-leaf rails start there and use
            // the negative length -SoP, so they run leftwards.
            double x2 = PktWstaw.X + L - this.DZawias - this.DRamy;
            Point pktGornegoZawiasu = new Point(0, 0);
            Point pktDolnegoZawiasu = new Point(0, 0);
            
            // The same hinge logic as on the left, mirrored from the right gate edge.
            xTemp = PktWstaw.X + L;
            if (this.slupekMurkowy)
            {
                xTemp -= 40;
            }
            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                xTemp = xTemp - this.DZawias;
            }
            pktGornegoZawiasu = new Point(xTemp, PktWstaw.Y + H / 2 + 150 - 40);
            pktDolnegoZawiasu = new Point(xTemp, PktWstaw.Y + H - 120);
            ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias element7 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias() { pktWstawienia = pktGornegoZawiasu, typMontazu = this.typMontazuFurtkaBrama, rodzajZawiasu = this.rodzajZawiasow, ZawiasyPrawe = true, PrzestrzenNaZawias = GetPrzestrzenNaZawias(), KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = CzyZawiasWspawany };
            elemBD.AddToList(element7);
            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {                
                ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa element8 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa() { PktWstawienia = pktGornegoZawiasu, RodzajZawiasu = this.rodzajZawiasow, ZawiasyPrawe = true };                
                elemBD.AddToList(element8);
            }
            ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias element9 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias() { pktWstawienia = pktDolnegoZawiasu, typMontazu = this.typMontazuFurtkaBrama, rodzajZawiasu = this.rodzajZawiasow, ZawiasyPrawe = true, PrzestrzenNaZawias = GetPrzestrzenNaZawias(), KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = CzyZawiasWspawany };
            elemBD.AddToList(element9);
            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {                
                ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa element10 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa() { PktWstawienia = pktDolnegoZawiasu, RodzajZawiasu = this.rodzajZawiasow, ZawiasyPrawe = true };                
                elemBD.AddToList(element10);
            }
            ProfilRamy element4 = new ProfilZewSP() { XWstaw = x2, DlugoscProfil = this.H1, PrzekrojProfil = this.PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = this.DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            elemBD.AddToList(element4);           

            ObleTix.Konstrukcje.Pozostale.ZakonczenieKsztaltownikowAluminium element5 = new ObleTix.Konstrukcje.Pozostale.ZakonczenieKsztaltownikowAluminium() { pktWstawienia = new Point(x2 + DRamy / 2, PktWstaw.Y + H - H1), SzerokoscZakonczenia = DRamy, WysokoscZakonczenia = 4 };
            elemBD.AddToList(element5);

            // x2+DRamy-SsP equals X+L-DZawias-SsL. The space between the two inner posts is
            // therefore L-2*DZawias-2*SsL, which is exactly SMiedzySkrzydl.
            ProfilRamy element6 = new ProfilWewSP() { XWstaw = x2 + DRamy - this.SsP, DlugoscProfil = this.H, PrzekrojProfil = this.PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = this.DRamy, YDolnejKrawedzi = PktWstaw.Y + H };
            elemBD.AddToList(element6);

            ObleTix.Konstrukcje.Pozostale.ZakonczenieKsztaltownikowAluminium element7_ = new ObleTix.Konstrukcje.Pozostale.ZakonczenieKsztaltownikowAluminium() { pktWstawienia = new Point(x2 + DRamy - this.SsP + DRamy / 2, PktWstaw.Y), SzerokoscZakonczenia = DRamy, WysokoscZakonczenia = 4 };
            elemBD.AddToList(element7_);

            ProfilRamy element19 = new ProfilDolny() { XWstaw = x2, YDolnejKrawedzi = PktWstaw.Y + H - this.odsunYDol, PrzekrojProfil = "180x40x1.5", RysowacWypelnienie = true, DlugoscProfil = -this.SoP, SzerokoscProfil = 180 };
            elemBD.AddToList(element19);
            ProfilRamy element20 = new ProfilDolny() { XWstaw = x2, YDolnejKrawedzi = PktWstaw.Y + H / 2 + 150, PrzekrojProfil = "80x20x1.5", RysowacWypelnienie = true, DlugoscProfil = -this.SoP, SzerokoscProfil = 80 };
            elemBD.AddToList(element20);
            // The channels occupy the 40 added to DZawias: one at X, and one ending at X+L.
            if (this.slupekMurkowy)
            {
                ObleTix.Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias element21 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias(){XWstaw=this.PktWstaw.X, DlugoscCeownik = this.H1, SzerokoscCeownik = 40, YDolnejKrawedzi = this.PktWstaw.Y + H, PrzekrojCeownik = "60x40", RysowacWypelnienie = true};
                elemBD.AddToList(element21);
                ObleTix.Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias element22 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias() { XWstaw = this.PktWstaw.X + this.L - 40, DlugoscCeownik = this.H1, SzerokoscCeownik = 40, YDolnejKrawedzi = this.PktWstaw.Y + H, PrzekrojCeownik = "60x40", RysowacWypelnienie = true };
                elemBD.AddToList(element22);
            }            

            // With the left leaf active, the angle's right edge lines up with the right leaf's
            // inner edge. Otherwise its left edge lines up with the left leaf's inner edge. Either
            // way it covers the centre gap.
            Point pz7 = new Point(0, 0);
            if (this.AktywneSkrzydloBD == SkrzydloAktywne.L)
            {
                pz7 = new Point(PktWstaw.X + L / 2 + this.SMiedzySkrzydl / 2 - LKatownikDomyk, PktWstaw.Y + H );
            }
            else
            {
                pz7 = new Point(PktWstaw.X + L / 2 - this.SMiedzySkrzydl / 2, PktWstaw.Y + H );
            }

            ProfilRamy zamknietyProfil11 = new KatownikDomykajacy() { XWstaw = pz7.X, DlugoscProfil = H, PrzekrojProfil = this.ProfilKatownikDomyk, RysowacWypelnienie = true, SzerokoscProfil = this.LKatownikDomyk, YDolnejKrawedzi = pz7.Y };            
            elemBD.AddToList(zamknietyProfil11);
            

            // Distance between the inner faces of both outer posts, i.e. 2*SoL+2*DRamy plus the
            // gap. The arch is computed over this span so both leaves share one curve.
            double dlugoscDolegajacychPrzetlok = L - 2 * this.DZawias - 2 * this.DRamy;
            LukWzoru lukWzoru;

            if (this.CzyLuk)
            {                                                
                lukWzoru = new LukWzoru(150, dlugoscDolegajacychPrzetlok, H);//150 to odsuniecie luku licznone w material designie          
            }
            else
            {
                lukWzoru = new LukWzoru(0, dlugoscDolegajacychPrzetlok, H);
            }

            // Each pass draws one bar in each leaf at the same index, so both leaves always get
            // ilPret bars.
            for (int i = 0; i < this.ilPret; i++)
            {
                double dlPret = this.H;
                double x = 0;                
                // x is the distance from the span centre to this bar's centre: half the span,
                // minus the margin, minus i steps, minus half the bar width.
                // LiczDlugoscProfiluWPozycji turns it into the bar height under the arch; without
                // an arch the offset given is 0.
                x = dlugoscDolegajacychPrzetlok / 2 - o1 - (i * rozstaw) - this.szerProfilWyp / 2;                
                dlPret = lukWzoru.LiczDlugoscProfiluWPozycji(x);
                // The end fitting is placed at the bar top. WybierzZakonczeniePreta returns the
                // variant actually used, and that variant's shortening is taken off the bar
                // length.
                ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta element25 = new ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta(new Point(x1 + this.DRamy + o1 + i *rozstaw, PktWstaw.Y + H - dlPret)) {grot = Grot.AL, szerokoscZaslepki = this.szerProfilWyp};
                element25 = element25.WybierzZakonczeniePreta();
                KsztaltownikPionowy elem = new KsztaltownikPionowy() { DlugoscKszt = dlPret - element25.SkrocPretODlugosc(), RysowacWypelnienie = true, SzerokoscKszt = this.szerProfilWyp, XWstaw = x1 + this.DRamy + o1 + i * rozstaw, YDolnejKrawedziKszt = PktWstaw.Y + H, Przekroj = this.ProfilWypelnienia };
                // For a closed top, both ends are pulled in by DRamy+5. The length loses
                // 2*DRamy+10 and the bottom rises by DRamy+5. The end fitting is then left out.
                if (this.CzyZakonczenieZamkniete)
                {
                    elem.DlugoscKszt -= (2 * DRamy + 10);
                    elem.YDolnejKrawedziKszt -= (DRamy + 5);
                }
                elemBD.AddToList(elem);
                if (!this.CzyZakonczenieZamkniete)
                {
                    elemBD.AddToList(element25);
                }
                // The right-leaf bar mirrors the left one about x2, using the same length dlPret.
                ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta element26 = new ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta(new Point(x2 - (o1 + i * rozstaw), PktWstaw.Y + H - dlPret)) {grot = Grot.AL, szerokoscZaslepki = this.szerProfilWyp};
                element26 = element26.WybierzZakonczeniePreta();
                KsztaltownikPionowy elem1 = new KsztaltownikPionowy() { DlugoscKszt = dlPret - element26.SkrocPretODlugosc(), RysowacWypelnienie = true, SzerokoscKszt = this.szerProfilWyp, XWstaw = x2 - (o1 + i * rozstaw), YDolnejKrawedziKszt = PktWstaw.Y + H, Przekroj = this.ProfilWypelnienia };
                if (this.CzyZakonczenieZamkniete)
                {
                    elem1.DlugoscKszt -= (2 * DRamy + 10);
                    elem1.YDolnejKrawedziKszt -= (DRamy + 5);
                }                
                elemBD.AddToList(elem1);
                if (!this.CzyZakonczenieZamkniete)
                {                
                    elemBD.AddToList(element26);
                }                
            }
            // With a drive no lock is drawn. When prepared for a drive, a lock is drawn only if
            // one was chosen.
            if (this.NapedBramy == RodzajNapeduBramy.Reczna || (this.NapedBramy == RodzajNapeduBramy.PodNaped && this.zamek != RodzajZamka.brak))
            {
                Point p10 = new Point(0, 0);
                bool czyZamek2 = false;
                // The lock goes 24.54 beyond the gap edge into the active leaf, at Hk above the
                // bottom. The side flag is true when the left leaf is active.
                if (this.AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    p10 = new Point(PktWstaw.X + L / 2 - this.SMiedzySkrzydl / 2 - 24.54, PktWstaw.Y + H - this.Hk);
                    czyZamek2 = true;
                }
                else
                {
                    p10 = new Point(PktWstaw.X + L / 2 + this.SMiedzySkrzydl / 2 + 24.54, PktWstaw.Y + H - this.Hk);
                    czyZamek2 = false;
                }

                ObleTix.Konstrukcje.PozostaleKonstrukcja.Zamek element27 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zamek() { czyElektrozaczep = false, rodzajKlamki = this.klamka, rodzajZamka = this.zamek, zamekPoPrawej = czyZamek2, pktWstawienia = p10 };
                elemBD.AddToList(element27);
                // The pull handle shares the lock's point, and its side flag follows the same rule
                // as the lock's.
                if (this.klamka == RodzajKlamki.Antaba)
                {
                    bool antabaSkrzydloPrawa = false;
                    if (this.AktywneSkrzydloBD == SkrzydloAktywne.L)
                    {
                        antabaSkrzydloPrawa = true;
                    }                    
                    ObleTix.Konstrukcje.PozostaleKonstrukcja.Antaba elem = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Antaba() { pktWstawienia = p10, antabaPoPrawej = antabaSkrzydloPrawa, antaba = this.antaba};
                    elemBD.AddToList(elem);
                }

            }
            

            // The 80-wide hinge covers sit flush with the gate edges. The left one starts at
            // x1-DZawias=X, and the right one ends at x2+DRamy+DZawias=X+L.
            if (this.CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                ObleTix.Konstrukcje.PozostaleKonstrukcja.MaskownicaZawiasow zamknietyProfil9 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.MaskownicaZawiasow() { XWstaw = x1 - this.DZawias, YDolnejKrawedzi = PktWstaw.Y + H, DlugoscCeownik = this.H1, PrzekrojCeownik = "80x30x2.0", SzerokoscCeownik = 80, RysowacWypelnienie = true };
                elemBD.AddToList(zamknietyProfil9);
                ObleTix.Konstrukcje.PozostaleKonstrukcja.MaskownicaZawiasow zamknietyProfil10 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.MaskownicaZawiasow() { XWstaw = x2 + this.DRamy + this.DZawias - 80, YDolnejKrawedzi = PktWstaw.Y + H, DlugoscCeownik = this.H1, PrzekrojCeownik = "80x30x2.0", SzerokoscCeownik = 80, RysowacWypelnienie = true };
                elemBD.AddToList(zamknietyProfil10);
            }
                                                

            // By default the letterbox goes below the top rail, at wysPG plus one frame depth. The
            // leaf is picked by whether the position name contains "SL"; otherwise it goes on the
            // right leaf, from x2 with width SoP.
            if (this.SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                ObleTix.Konstrukcje.Pozostale.SkrzynkaNaListy skrzynkaNaListy = new ObleTix.Konstrukcje.Pozostale.SkrzynkaNaListy(this.SkrzynkaPocztowa, this.SkrzynkaPocztowaInnaWymiary);
                double ySkrzynki = PktWstaw.Y + this.wysPG + this.DRamy;
                double xSkrzynki = 0;
                double xStartSkrzydla = 0;
                double szerokoscSkrzydla = 0;
                if (this.PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xStartSkrzydla = x1 + DRamy;
                    szerokoscSkrzydla = this.SoL;
                }
                else
                {
                    xStartSkrzydla = x2;
                    szerokoscSkrzydla = this.SoP;
                }
                // A closed top moves the box by height band. (1500,1600] and above 1800 put it
                // 1450 above the bottom, and (1600,1800] puts it just under wysPG2. At 1500 or
                // below the default is kept.
                if (CzyZakonczenieZamkniete)
                {
                    if(H > 1500 && H <= 1600)
                    {
                        ySkrzynki = PktWstaw.Y + H - 1450;
                    }
                    else if(H > 1600 && H <= 1800)
                    {
                        ySkrzynki = PktWstaw.Y + DRamy + wysPG2 + 5;
                    }
                    else if (H > 1800)
                    {
                        ySkrzynki = PktWstaw.Y + H - 1450;
                    }
                }
                // Centres the box horizontally within the chosen leaf, given its own width. The
                // vertical position is already fixed above.
                xSkrzynki = WyznaczXPolozeniaSkrzynka(xStartSkrzydla, skrzynkaNaListy.GetSzerokoscSkrzynki, szerokoscSkrzydla, RodzajWzoru.pionowy, 0);
                skrzynkaNaListy.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynkaNaListy.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynkaNaListy);
            }                                                                            

            return elemBD;
        }
        
        #endregion


    }
}
