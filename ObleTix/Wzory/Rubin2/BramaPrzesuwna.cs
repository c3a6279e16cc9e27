/*
 * Builds the drawing of a Rubin2 sliding gate from XML parameters. The constructor derives the
 * frame dimensions, picks one, two or three fields from the width L, and lays the bars out through
 * RozmieszczeniePretow. It then splits the width into fields and counts the bars before the
 * decorative element. GetElementKonstrukcji reads all of this shared state to add the profiles,
 * bars, ornaments and optional lock and mailbox to one ElementKonstrukcji. Every X offset is
 * multiplied by wspKier, so the same arithmetic draws gates opening to either side.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ElementKonstrukcji = ObleTix.Konstrukcje.ElementKonstrukcji;
using System;
using System.Windows;

namespace ObleTix.Wzory.Rubin2
{
  /// <summary>
  /// Dimensions such as L, H, Lc, DRamy, So, PktStartBrama and PktWstaw, and the drawing helpers,
  /// are not declared here and come from Rubin2Main.
  /// </summary>
  class BramaPrzesuwna : Rubin2Main
  {

    /// <summary>
    /// Created anew on each GetElementKonstrukcji call and returned to the caller, so nothing from
    /// an earlier call is kept in it.
    /// </summary>
    ElementKonstrukcji elemBP;
    /// <summary>
    /// Set in LiczParametry and passed to the drawing-width and start-point calculations, so the
    /// handle changes both So and PktStartBrama.
    /// </summary>
    private bool BramaZKlamka = false;
    /// <summary>
    /// Lets PoliczRozstaw change the bar count at most once; if a second change is needed it sets
    /// ilPret to 0 instead.
    /// </summary>
    bool juzZmienianoIloscPretow = false;
    /// <summary>
    /// Length of the top profile, So + DRamy + Lz, with So truncated to int.
    /// </summary>
    int LGornyProfilRamy;
    private double szerPola2;  // jest to szereoksc drugiego pola (w przypadku jesli są dwa pola) lub srodkowego (w przypadku jesli są 3 pola)
    private double szerPola3;  // jest to szerokosc trzeciego pola dla przypadku dzielenia bramy na 3 pola

    /// <summary>
    /// Filled only in the three-field branch of PoliczSzerokoscPol; ilePretowPolaBoczne is filled
    /// for both two and three fields.
    /// </summary>
    private int ilePretowPoleSrodkowe;
    private int ilePretowPolaBoczne;
    /// <summary>
    /// One-based number of the bar that becomes the vertical divider in a two-field gate; its
    /// zero-based loop index is ktoryPretSrodkowy - 1.
    /// </summary>
    private int ktoryPretSrodkowy;
    private int ilePretowPrzedOzdobnym;
    private int ilePretowPrzedOzdobnymPoleSrodkowe;
    /// <summary>
    /// Copied from RozmieszczeniePretow and added to each step next to a divider, which widens the
    /// gap around it.
    /// </summary>
    private double dodatkowy_odstep_do_srodkowego_preta = 0d;



    /// <summary>
    /// Jest to wspolczynnik ktory decyduje o tym czy brama otwiera sie na lewo lub prawo, jesli otwiera sie na lewo to  jest to -1, w przeciwnym razie 1
    /// </summary>
    int wspKier = 1;

    /// <summary>
    /// The calls must stay in this order: each step reads fields set by the one before it (So and
    /// ilePol feed PoliczPrety, and ilPret and o1bis feed the field widths).
    /// </summary>
    public BramaPrzesuwna(Object xml)
    {
      DekodujParametryXML(xml);
      LiczParametry();
      PoliczIloscPol();
      PoliczPrety();
      PoliczSzerokoscPol();
      PoliczElementOzdobny();
    }

    /// <summary>
    /// Liczy parametry w zaleznosci od typu naciegu
    /// </summary>
    private void LiczParametry()
    {
      // Fixed values for this pattern; rozstaw is only a starting value, because PoliczPrety
      // overwrites it.
      odsunYGora = 5;
      szerProfilWyp = 15;
      ProfilWypelnienia = "15x15";
      rozstaw = 112.2;
      BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();

      WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Pionowe();
      So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());

      // Lprzeciwwaga later becomes the horizontal leg of the bracing angle.
      Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false, "");
      PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

      Hn = 80;
      // Ln is the full gate length, and the bottom profile Ld is shorter by the front profile's
      // DRamy.
      Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false, "");
      Ld = Ln - DRamy;
      Hd = DRamy;
      Hc = H - Hn;
      // Example with H=1500, DRamy=60 and odsunYGora=5: Hc = 1420 and Hko = 1500-80-60-60-5 =
      // 1295, the end profile standing between the bottom and top profiles.
      Hko = H - Hn - Hd - DRamy - odsunYGora;
      Lz = 200;
      LGornyProfilRamy = (int)So + DRamy + Lz;

      // Hk sets the lock and catch height as Y + H - Hk; for H=1200 it becomes 1030-180 = 850, and
      // from 1380 up it stays 1030.
      if (H < 1380)
        Hk = 1030 - (1380 - H);
      else
        Hk = 1030;

      Hp = H + 100;

      // The guide post section and its width Lp depend only on whether a drive is fitted.
      if (NapedBramy != RodzajNapeduBramy.Naped)
      {
        PrzekrojSlupaProwadzacego = "80x80";
        Lp = 80;
      }
      else
      {
        PrzekrojSlupaProwadzacego = "140x140";
        Lp = 140;
      }

      //--------------otwieranie w lewo w prawo
      if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
      {
        wspKier = 1;
      }
      else
      {
        wspKier = -1;
      }

      // Angle of the bracing profile, atan(height / Lprzeciwwaga); a height of 1435 with
      // Lprzeciwwaga 1435 gives 45 degrees.
      double przyprostokatnaCalegoOdcinkaPrzeciwwagi = H - DRamy - odsunYGora;
      KatNaciagRadiany = Math.Atan(przyprostokatnaCalegoOdcinkaPrzeciwwagi / Lprzeciwwaga); // Zmiana na przyprostokatnaCalegoOdcinkaPrzeciwwagi w celu dopasowania do rysunku
      KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);

      // LiczPolozenieElementuOzdobnego must run first; if it leaves YPolozeniaElementuOzdobnego at
      // 0, the ornament is centred in the free vertical space.
      LiczPolozenieElementuOzdobnego();
      przestrzenWPionieDoWypelnienia = H - Hn - Hd - odsunYGora - DRamy;
      wysPolozeniaElemOzd = (YPolozeniaElementuOzdobnego == 0) ? przestrzenWPionieDoWypelnienia / 2 : YPolozeniaElementuOzdobnego;
    }

    // Mija sie z opisem rysunku. 01 powinien wychodzić z krawędzi profilu bocznego na lewo i na prawo. A01 Powinien być na środku pola.
    public void PoliczRozstaw()
    {
      // The edge gaps are the width left after n-1 spacings, split evenly; So=1000 with 8 bars at
      // 112.2 gives (1000-785.4)/2 = 107.3 on each side.
      o1 = Math.Round((So - (ilPret - 1) * rozstaw) / 2, 2);
      o1bis = o1;

      double MinOdlegloscOdlPierwszegoPretaOdKrawedziDoWzghledemKlamki = 0;
      // The LAKQ lock needs at least 122.5 before the first bar; every other lock has no minimum.
      if (zamek == RodzajZamka.LAKQ)
        MinOdlegloscOdlPierwszegoPretaOdKrawedziDoWzghledemKlamki = 122.5;

      if (o1bis < MinOdlegloscOdlPierwszegoPretaOdKrawedziDoWzghledemKlamki)
      {
        // The shortfall is moved from o1 to o1bis, so the total o1 + o1bis and the bar positions
        // stay the same.
        double roznica = Math.Round(MinOdlegloscOdlPierwszegoPretaOdKrawedziDoWzghledemKlamki - o1, 2);
        o1 = Math.Round(o1 - roznica, 2);
        o1bis = Math.Round(o1bis + roznica, 2);
      }
      // A gap that is too wide is fixed by widening rozstaw 1 at a time up to 114.2, then by
      // adding one bar at 112.2; each change recomputes through recursion.
      if (o1 > o1_ZakresMax)
      {
        if (rozstaw >= 114.2) // jesli rozstaw jest wiekszy od 114.2 to nie mozna zrobic bramy, trzeba dodac pret i zmienic odleglosc pomiedzy pretami
        {
          if (juzZmienianoIloscPretow)
          {
            // ilPret = 0 marks that no layout fits after a bar count change has already been
            // tried.
            ilPret = 0;
            return;
          }
          else
          {
            ilPret++;
            rozstaw = 112.2;
            juzZmienianoIloscPretow = true;
          }
        }
        else
          rozstaw += 1;

        PoliczRozstaw();
      }
      // Mirror of the case above: narrow rozstaw down to 110.2, then remove one bar.
      if (o1 < o1_ZakresMin)
      {
        if (rozstaw <= 110.2)
        {
          if (juzZmienianoIloscPretow)
          {
            ilPret = 0;
            return;
          }
          else
          {
            ilPret--;
            rozstaw = 112.2;
            juzZmienianoIloscPretow = true;
          }
        }
        else
          rozstaw -= 1;

        PoliczRozstaw();
      }

    }

    /// <summary>
    /// Needs So and ilePol, so it runs after LiczParametry and PoliczIloscPol; the results
    /// overwrite ilPret, rozstaw and both edge gaps.
    /// </summary>
    public void PoliczPrety()
    {
      // nowy obiekt wyliczania ilosci pretow i ich rozstawienia
      var rozmieszczeniePretow = new RozmieszczeniePretow()
      {
        So = this.So,
        szerokoscPreta = szerProfilWyp,
        szerokoscPretaWzmocnieniowego = 40,
        o1_ZakresMin = 50,
        o1_ZakresMax = 106,
        rozstawKsiazkowy = 112.2,
        ileSzywnoRazyRozstawKsiazkowy = 2,
        rozstawKsiazkowyMax = 114.2,
        rozstawKsiazkowyMin = 110.2,
        dopuszczamySzerszyRozstawNaSrodkowymPrecie = true,
        ilePol = this.ilePol,
        ileElementowOzdobnych = this.ilePol,
        odlegloscDoOsiPretaOdKlamki = zamek == RodzajZamka.LAKQ ? 115 + szerProfilWyp / 2 : 0, // "do osi a do krawedzi a01 + szerProfilWyp / 2 
        wymuszonaLiczbaPretow = RozmieszczeniePretow.WymuszonaLiczbaPretow.dowolna,
          typElementu = RozmieszczeniePretow.TypElementu.bramaP
      };

      rozmieszczeniePretow.Policz();

      this.ilPret = rozmieszczeniePretow.iloscPretow;
      this.rozstaw = rozmieszczeniePretow.rozstaw;
      this.dodatkowy_odstep_do_srodkowego_preta = rozmieszczeniePretow.dodatkoweRozsuniecieNaSrodkowymPrecie;
      this.o1 = rozmieszczeniePretow.odlegloscDoOsiPierszegoPreta;
      this.o1bis = rozmieszczeniePretow.odlegloscDoOsiOstatniegoPreta;
    }

    public void PoliczIloscPol()
    {
      // L up to 3000 gives one field, above 3000 and below 5000 gives two, and from 5000 gives
      // three; L=4000 gives 2.
      ilePol = 1;
      if (L > 3000 && L < 5000)
        ilePol = 2;
      else if (L >= 5000)
        ilePol = 3;
    }

    public void PoliczSzerokoscPol()
    {
      if (ilePol == 1)
        szerPola = (int)So;
      else if (ilePol == 2)
      {
        // With 9 bars the divider is bar 5, and with 10 bars it is bar 6; the bars before it form
        // the side field.
        if (ilPret % 2 != 0)
          ktoryPretSrodkowy = (ilPret + 1) / 2;
        else
          ktoryPretSrodkowy = (ilPret / 2) + 1;

        ilePretowPolaBoczne = ktoryPretSrodkowy - 1;
        // The first field width is built from the bar layout; the second is the remainder of So
        // minus the divider width DRamy.
        szerPola = o1bis + (ktoryPretSrodkowy - 3) * rozstaw + 224.4 - DRamy * 1 / 2 + dodatkowy_odstep_do_srodkowego_preta;
        szerPola2 = So - szerPola - DRamy;
      }
      else if (ilePol == 3)
      {
        // Two bars become dividers, and the other ilPret-2 are shared out: 14 bars give 4+4+4, 15
        // give 4+5+4 and 16 give 5+4+5, with the middle field or the sides taking the extra.
        int modulo = (ilPret - 2) % 3;

        if (modulo == 0)
        {
          ilePretowPoleSrodkowe = (ilPret - 2) / 3;
          ilePretowPolaBoczne = ilePretowPoleSrodkowe;
        }
        else if (modulo == 1)
        {
          ilePretowPoleSrodkowe = (ilPret - 2) / 3 + 1;
          ilePretowPolaBoczne = (ilPret - 2 - ilePretowPoleSrodkowe) / 2;
        }
        else if (modulo == 2)
        {
          ilePretowPoleSrodkowe = (ilPret - 2) / 3;
          ilePretowPolaBoczne = ilePretowPoleSrodkowe + 1;
        }

        szerPola = (o1bis + (ilePretowPolaBoczne - 2) * rozstaw + 224.4 - DRamy * 1 / 2 + dodatkowy_odstep_do_srodkowego_preta);
        szerPola2 = ((ilePretowPoleSrodkowe - 1) * rozstaw + 224.4 - DRamy + 2 * dodatkowy_odstep_do_srodkowego_preta);
        // The third field takes what is left of So after the first two fields and both dividers.
        szerPola3 = So - szerPola - szerPola2 - 2 * DRamy;
      }
    }
    /// <summary>
    /// Uses the same L thresholds as PoliczIloscPol and needs the per-field counts, so it must run
    /// after PoliczSzerokoscPol; a single field with 9 bars gives 4.
    /// </summary>
    private void PoliczElementOzdobny()
    {
      if (L <= 3000)
        ilePretowPrzedOzdobnym = (ilPret - 1) / 2;
      else if (L > 3000 && L < 5000)
      {
        ilePretowPrzedOzdobnym = (ilePretowPolaBoczne - 1) / 2;
      }
      else if (L >= 5000)
      {
        ilePretowPrzedOzdobnym = ilePretowPolaBoczne / 2;
        ilePretowPrzedOzdobnymPoleSrodkowe = ilePretowPoleSrodkowe / 2;
      }
    }
    /// <summary>
    /// Adds the parts in drawing order; if SprawdzPoprawnosc fails, only the drawing for individual
    /// design is returned.
    /// </summary>
    public override ElementKonstrukcji GetElementKonstrukcji()
    {
      elemBP = new ElementKonstrukcji
      {
        IloscPretow = ilPret
      };
      // Stored before the validity check, so the real width So + Lc is recorded even on the
      // early-return path.
      DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, (So + Lc));
      if (!SprawdzPoprawnosc(ref elemBP))
      { //jesli jakas wartos nie przejdzie poprawnosci, element bedzie mial przypisany rysunek techniczny
        elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
        return elemBP;
      }

      // The catch is drawn only for front approach with a lock; its X offset from the start point
      // is -20 for P and -5 otherwise.
      if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
      {
        var chwytakBP = new ChwytakBramyPS()
        {
          pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X - 5, (PktStartBrama.Y + H - Hk)),
          SzerChwytak = 25,
          WysChwytak = 185,
        };
        elemBP.AddToList(chwytakBP);
      }

      // The load profile runs the full length Ln from the start point; the sign of DlugoscProfil
      // makes it extend in the opening direction.
      ProfilRamy profNos = new ProfilNosny
      {
        XWstaw = PktStartBrama.X,
        PrzekrojProfil = "80x80",
        DlugoscProfil = Ln * wspKier,
        RysowacWypelnienie = true,
        SzerokoscProfil = Hn,
        YDolnejKrawedzi = PktStartBrama.Y + H,

      };
      elemBP.AddToList(profNos);

      // Starts after the front profile's width DRamy and sits on top of the load profile, with its
      // bottom edge at H - Hn.
      ProfilRamy profilDol = new ProfilDolny
      {
        XWstaw = PktStartBrama.X + DRamy * wspKier,
        PrzekrojProfil = PrzekrojKonstrukcji,
        DlugoscProfil = (Ln - DRamy) * wspKier,
        RysowacWypelnienie = true,
        SzerokoscProfil = Hd,
        YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
      };
      elemBP.AddToList(profilDol);

      ProfilRamy profilCzolowy = new ProfilCzolowy
      {
        XWstaw = PktStartBrama.X,
        PrzekrojProfil = PrzekrojKonstrukcji,
        DlugoscProfil = Hc,
        RysowacWypelnienie = true,
        SzerokoscProfil = DRamy * wspKier,
        YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
      };
      elemBP.AddToList(profilCzolowy);

      // Placed after the front profile and the drawing width So, standing on the bottom profile.
      ProfilRamy profilKoncowy = new ProfilKoncowy
      {
        XWstaw = PktStartBrama.X + (DRamy + (int)So) * wspKier,
        PrzekrojProfil = PrzekrojKonstrukcji,
        DlugoscProfil = Hko,
        RysowacWypelnienie = true,
        SzerokoscProfil = DRamy * wspKier,
        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd,
      };
      elemBP.AddToList(profilKoncowy);

      // Begins at Lc rather than at the start point and hangs odsunYGora below the top of the
      // frame.
      ProfilRamy profilGorny = new ProfilGorny
      {
        XWstaw = PktStartBrama.X + Lc * wspKier,
        PrzekrojProfil = "60x60x3.0",
        DlugoscProfil = LGornyProfilRamy * wspKier,
        RysowacWypelnienie = true,
        SzerokoscProfil = DRamy,
        YDolnejKrawedzi = PktStartBrama.Y + DRamy + odsunYGora,

      };
      elemBP.AddToList(profilGorny);

      // The diagonal runs from the end of the load profile at Ln up to the top corner at Lc +
      // DRamy + So, at the angle found in LiczParametry.
      ProfilRamy profilNaciag = new ProfilNaciag
      {
        XWstaw = PktStartBrama.X + Ln * wspKier,
        PrzekrojProfil = "60x60x3.0",
        RysowacWypelnienie = true,
        SzerokoscProfil = DRamy,
        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd,
        Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
        Ygora = PktStartBrama.Y + DRamy + odsunYGora,
        katNaciag = KatNaciagRadiany,
        wspK = wspKier
      };
      elemBP.AddToList(profilNaciag);

      double przestrzenNadUchwytami;
      double przestrzenPomiedzyUchwytami;
      {
        // Ordinary bars leave 124.7 free above and below wysPolozeniaElemOzd; these lengths set
        // their upper and lower pieces.
        przestrzenNadUchwytami = wysPolozeniaElemOzd - 124.7;
        przestrzenPomiedzyUchwytami = przestrzenWPionieDoWypelnienia - wysPolozeniaElemOzd - 124.7;

        // Created only to read wysRubin2, the ornament height.
        Rubin2ElOzd elementOzdReferencyjny = new Rubin2ElOzd(new Point(0, 0), 0);

        // Bars that meet an ornament stop at half its height; a position of 600 with wysRubin2 300
        // leaves 450.
        double wysZajetaPozaA = wysPolozeniaElemOzd - elementOzdReferencyjny.wysRubin2 / 2;
        double wysZajetaPozaB = przestrzenWPionieDoWypelnienia - wysPolozeniaElemOzd - elementOzdReferencyjny.wysRubin2 / 2;

        double wartosciDoPionuA = 0;
        double wartosciDoPionuB = 0;
        int indexDoPola = 0;
        double sumaDoOzdobnego = 0;
        // Left edge of the current field; after each divider it moves to the divider's centre, so
        // ornament offsets count from the field edge.
        double origXStatic = PktStartBrama.X + wspKier * DRamy;
        // Bar i stands at X = start + wspKier * (DRamy + o1bis + sumaDoOzdobnego), with
        // sumaDoOzdobnego growing each step.
        for (int i = 0; i < ilPret; i++)
        {
          // With a shift of 1, this matches the bar just after the computed index, where the
          // ornament starts.
          if (CzyJestToPierwszyPretElemOzdobnego(ilPretow: ilPret, ileElemOzdobnych: 1, ilePrzedzialow: ilePol, biezacyIndexPreta: i, przesuniecie: 1))
          {
            wartosciDoPionuA = wysZajetaPozaA;
            wartosciDoPionuB = wysZajetaPozaB;
            indexDoPola++;
            // indexDoPola counts ornaments, so the first uses szerPola, the second szerPola2 and
            // any later one szerPola3.
            double szerPola = indexDoPola == 2 ? szerPola2 : indexDoPola == 1 ? this.szerPola : szerPola3;
            Point pktStart2 = new Point(PktStartBrama.X + wspKier * (DRamy + o1bis + sumaDoOzdobnego), PktWstaw.Y + odsunYGora + DRamy + wysPolozeniaElemOzd);
            // szer is the distance from the field edge to the ornament and mirror is the rest of
            // the field; for wspKier < 0 the two swap, because X falls.
            double szer = Math.Abs(pktStart2.X - origXStatic);
            double mirror = szerPola - szer;

            if (wspKier < 0)
            {
              szer = mirror;
              mirror = szerPola - szer;
            }

            Rubin2ElOzd ozdoby = new Rubin2ElOzd(pktStart2, szer, mirror);
            elemBP.AddToList(ozdoby);
            elemBP.AddToList(ozdoby.GetProfilePrzyRubin2());

          }
          else
          {
            wartosciDoPionuA = przestrzenNadUchwytami;
            wartosciDoPionuB = przestrzenPomiedzyUchwytami;
          }

          // Divider bars become full-height 40x40 profiles; 16 bars in three fields (5, 4, 5) put
          // dividers at indices 5 and 10.
          if ((ilePol == 2 && i == (ktoryPretSrodkowy - 1)) ||
            (ilePol == 3 && (i == ilePretowPolaBoczne || i == ilePretowPolaBoczne + ilePretowPoleSrodkowe + 1)))
          {
            var kszt = new KsztaltownikPionowy
            {
              DlugoscKszt = H - Hn - Hd - DRamy - odsunYGora,
              RysowacWypelnienie = true,
              SzerokoscKszt = DRamy * wspKier,
              XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + sumaDoOzdobnego),
              YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
              Przekroj = "40x40x2.0",
            };
            elemBP.AddToList(kszt);
            origXStatic = kszt.XWstaw + DRamy * wspKier / 2;
          }
          else
          {
            // Ordinary bars are drawn as two pieces: one down from the top frame (negative length)
            // and one up from the bottom profile, leaving the gap.
            var kszt1 = new KsztaltownikPionowy
            {
              DlugoscKszt = -wartosciDoPionuA,
              RysowacWypelnienie = true,
              SzerokoscKszt = szerProfilWyp,
              XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + sumaDoOzdobnego),
              YDolnejKrawedziKszt = PktWstaw.Y + odsunYGora + DRamy,
              Przekroj = ProfilWypelnienia
            };
            elemBP.AddToList(kszt1);
            var kszt2 = new KsztaltownikPionowy
            {
              DlugoscKszt = wartosciDoPionuB,
              RysowacWypelnienie = true,
              SzerokoscKszt = szerProfilWyp,
              XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + sumaDoOzdobnego),
              YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
              Przekroj = ProfilWypelnienia
            };
            elemBP.AddToList(kszt2);
          }

          // The steps into and out of a divider add the extra spacing; steps at an ornament use a
          // fixed 112.2 instead of rozstaw.
          if (
            (ilePol == 2 && i == (ktoryPretSrodkowy - 1)) ||
            (ilePol == 3 && (i == ilePretowPolaBoczne || i == ilePretowPolaBoczne + ilePretowPoleSrodkowe + 1)) ||
            (ilePol == 2 && i == (ktoryPretSrodkowy - 1 - 1)) ||
            (ilePol == 3 && (i == ilePretowPolaBoczne - 1 || i == ilePretowPolaBoczne + ilePretowPoleSrodkowe + 1 - 1))
            )
          {
            if (
              CzyJestToPierwszyPretElemOzdobnego(ilPretow: ilPret, ileElemOzdobnych: 1, ilePrzedzialow: ilePol, biezacyIndexPreta: i, przesuniecie: 0) ||
              CzyJestToPierwszyPretElemOzdobnego(ilPretow: ilPret, ileElemOzdobnych: 1, ilePrzedzialow: ilePol, biezacyIndexPreta: i, przesuniecie: 1)
              )
              sumaDoOzdobnego += 112.2 + dodatkowy_odstep_do_srodkowego_preta;
            else
              sumaDoOzdobnego += rozstaw + dodatkowy_odstep_do_srodkowego_preta;
          }
          else
          {
            if (
              CzyJestToPierwszyPretElemOzdobnego(ilPretow: ilPret, ileElemOzdobnych: 1, ilePrzedzialow: ilePol, biezacyIndexPreta: i, przesuniecie: 0) ||
              CzyJestToPierwszyPretElemOzdobnego(ilPretow: ilPret, ileElemOzdobnych: 1, ilePrzedzialow: ilePol, biezacyIndexPreta: i, przesuniecie: 1)
              )
              sumaDoOzdobnego += 112.2;
            else
              sumaDoOzdobnego += rozstaw;
          }
        }
      }
      // The same check that set BramaZKlamka; the lock goes on the right side when wspKier is -1.
      if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
      {
        Zamek zamekBramy = new Zamek
        {
          czyElektrozaczep = CzyElektrozaczep,
          rodzajKlamki = klamka,
          rodzajZamka = this.zamek,
          zamekPoPrawej = wspKier == 1 ? false : true,
          pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy, PktWstaw.Y + H - Hk),
          ZamekBramyPrzesuwnej = true
        };
        elemBP.AddToList(zamekBramy);
      }

      #region skrzynka
      if (SkrzynkaPocztowa != SkrzynkaListy.brak)
      {
        var skrzynka = new ObleTix.Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

        // A gate taller than 1700 places the mailbox from the bottom, 1250 plus its own height up;
        // a lower gate places it just under the top frame.
        double y = (H > 1700) ? PktWstaw.Y + H - skrzynka.GetWysokoscSkrzynki - 1250 : PktWstaw.Y + odsunYGora + DRamy; ;
        double x = WyznaczXPolozeniaSkrzynka((PktStartBrama.X + wspKier * DRamy), skrzynka.GetSzerokoscSkrzynki, this.So, RodzajWzoru.pionowy, 0);

        skrzynka.pktWstawienia = new Point(x, y);
        skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
        elemBP.AddToList(skrzynka);
      }
      #endregion

      return elemBP;
    }

    /// <summary>
    /// Moves the index back by the shift, then compares it with the ornament bar position for the
    /// field count; counts other than one ornament return false.
    /// </summary>
    private bool CzyJestToPierwszyPretElemOzdobnego(int ilPretow, int ileElemOzdobnych, int ilePrzedzialow, int biezacyIndexPreta, int przesuniecie = 0)
    {
      biezacyIndexPreta -= przesuniecie;
      if (ilePrzedzialow == 1 && ileElemOzdobnych == 1)
      {
        // One field: 9 bars give index 3, and 10 bars also give 10/2 - 1 - 1 = 3.
        int przes = ilPretow % 2 == 0 ? 1 : 0;

        if (biezacyIndexPreta == (ilPretow / 2) - 1 - przes)
          return true;
      }
      else if (ilePrzedzialow == 2 && ileElemOzdobnych == 1)
      {
        // In two fields each side is handled apart; with divider 5, the left ornament is at index
        // (5-3)/2 = 1, and with 9 bars the right one is at 5 + (4-3)/2 = 5.
        if (biezacyIndexPreta < ktoryPretSrodkowy)
        {
          if (ktoryPretSrodkowy % 2 == 0)
          {
            if (biezacyIndexPreta == (ktoryPretSrodkowy - 3) / 2)
              return true;
          }
          else
          {
            if (biezacyIndexPreta == (ktoryPretSrodkowy - 3) / 2)
              return true;
          }
        }
        else
        {
          int tmp = ilPretow - ktoryPretSrodkowy;
          if (tmp % 2 == 0)
          {
            if (biezacyIndexPreta == ktoryPretSrodkowy + (tmp - 3) / 2)
              return true;
          }
          else
          {
            if (biezacyIndexPreta == ktoryPretSrodkowy + (tmp - 3) / 2)
              return true;
          }
        }
      }
      else if (ilePrzedzialow == 3 && ileElemOzdobnych == 1)
      {

        // Three fields: one candidate index for each field, and any match returns true.
        if (biezacyIndexPreta == (ilePretowPolaBoczne / 2) - 1)
          return true;

        if (biezacyIndexPreta == ilPretow - ilePretowPolaBoczne - ((ilePretowPoleSrodkowe / 2) + 2) - 1)
          return true;

        if (biezacyIndexPreta == (ilPretow - (ilePretowPolaBoczne / 2)) - 2)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Picks the before or after measure by direction, so the result is always the on-screen left
    /// distance.
    /// </summary>
    private double OdlegloscNaLewoOdOzdobnego(int ktoryOzdobny, double XWstawieniaOzdobnego)
    {
      if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
        return LiczOdlegoloscPrzedWzorem(ktoryOzdobny, XWstawieniaOzdobnego);
      else
        return LiczOdlegloscZaWzorem(ktoryOzdobny, XWstawieniaOzdobnego);
    }

    private double OdlegloscNaPrawoOdOzodnego(int ktoryOzdobny, double XWstawieniaOzdobnego)
    {
      if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.L)
        return LiczOdlegoloscPrzedWzorem(ktoryOzdobny, XWstawieniaOzdobnego);
      else
        return LiczOdlegloscZaWzorem(ktoryOzdobny, XWstawieniaOzdobnego);
    }

    /// <summary>
    /// Distance from the ornament X to the start of field 1, 2 or 3; other numbers give 0.
    /// </summary>
    private double LiczOdlegoloscPrzedWzorem(int ktoryOzdobny, double XWstawieniaOzdobnego)
    {
      if (ktoryOzdobny == 1)
        return Math.Abs(XWstawieniaOzdobnego - (PktStartBrama.X + wspKier * DRamy));

      if (ktoryOzdobny == 2)
        return Math.Abs(XWstawieniaOzdobnego - (PktStartBrama.X + wspKier * (DRamy + o1bis + ilePretowPolaBoczne * rozstaw + DRamy / 2)));

      if (ktoryOzdobny == 3)
        return Math.Abs(XWstawieniaOzdobnego - (PktStartBrama.X + wspKier * (DRamy + o1bis + (ilePretowPolaBoczne + 1 + ilePretowPoleSrodkowe) * rozstaw + DRamy / 2)));

      return 0;
    }
    private double LiczOdlegloscZaWzorem(int ktoryOzdobny, double XWstawieniaOzdobnego)
    {
      // The last field ends at DRamy + So; earlier fields end at the next divider's centre.
      if (ktoryOzdobny == 1 && ilePol == 1 || ktoryOzdobny == 2 && ilePol == 2 || ktoryOzdobny == 3 && ilePol == 3)
        return Math.Abs(PktStartBrama.X + wspKier * (DRamy + So) - XWstawieniaOzdobnego);
      if (ktoryOzdobny == 1 && ilePol > 1)
        return Math.Abs(PktStartBrama.X + wspKier * (DRamy + o1bis + ilePretowPolaBoczne * rozstaw + DRamy / 2) - XWstawieniaOzdobnego);
      if (ktoryOzdobny == 2 && ilePol > 1)
        return Math.Abs(PktStartBrama.X + wspKier * (DRamy + o1bis + (ilePretowPolaBoczne + 1 + ilePretowPoleSrodkowe) * rozstaw + DRamy / 2) - XWstawieniaOzdobnego);

      return 0;
    }
  }
}
