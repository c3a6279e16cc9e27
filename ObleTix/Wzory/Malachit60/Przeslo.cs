/*
 * Builds the drawing model of one Malachit60 Przeslo from XML parameters. The constructor decodes
 * the XML, fixes the frame dimensions and asks the base class for the number of horizontal bars.
 * GetElementKonstrukcji then assembles an ElementKonstrukcji containing the top and bottom frame
 * profiles, the two vertical channels, the side connectors, the bars, a cutout and an optional
 * mailbox. All positions are offsets from PktWstaw, and Y grows downward, so H - odsunYDol is the
 * bottom edge.
 */
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.Pozostale;
using System.Windows.Media;

namespace ObleTix.Wzory.Malachit60
{
  public class Przeslo : Malachit60Main
  {
    public Przeslo(object xml)
    {
      // The XML must be decoded first, because LiczParametry and the bar count read L, H and the
      // other decoded values.
      DekodujParametryXML(xml);
      LiczParametry();
      // Each call resets o1 and rozstaw to 40 before counting. Item1 is the standard bar count and
      // Item2 the non-standard one.
      ilPret = PoliczProfileWypelnienia().Item1;
      ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
    }
    /// <summary>
    /// Metoda zwraca parametry wzoru zależne od wymiarów
    /// </summary>
    private void LiczParametry()
    {
      szerCeownik = 35;
      odsunYDol = 5;
      odsunYGora = 5;
      szerProfilWyp = 60;
      rozstaw = 40;
      // So is the clear width between the two 35-wide channels. For example, L = 2000 gives 1930.
      So = L - 2 * szerCeownik;
      DRamy = 40;
      DRamyDol = DRamy;
      wsuniecieProfliWyp = 30;
    }
    /// <summary>
    /// Metoda obliczająca ilość ppoziomych profili wypełnienia
    /// </summary>
    private (int, int) PoliczProfileWypelnienia()
    {
      o1 = 40;
      rozstaw = 40;
      return PoliczMalachit_60_80(o1, rozstaw, TypElementu.Przeslo);
    }
    private int PoliczProfileWypelnienia2()
    {
      // Hprofile is H minus the 5 + 5 offsets and both 40 frames, i.e. H - 90. The count then
      // takes 40 off at each end and divides by one 100 pitch (bar 60 + gap 40). For H = 1230 this
      // gives 1060 / 100 = 10 with remainder 60, so 11 bars. For H = 1250 the remainder is 80, so
      // the result is 0. This method also overwrites the ilPret field.
      Hprofile = H - odsunYGora - odsunYDol - 2 * DRamy;
      o1 = 40;
      ilPret = (int)((Hprofile - 2 * o1) / (rozstaw + szerProfilWyp));
      if ((Hprofile - 2 * o1) % (rozstaw + szerProfilWyp) == 60)
      {
        ilPret = ilPret + 1;
        return ilPret;
      }
      ilPret = 0;
      return ilPret;
    }
    /// <summary>
    /// Metoda zwracająca obiekt konstrukcyjny elementu
    /// </summary>
    public override ElementKonstrukcji GetElementKonstrukcji()
    {
      elemPrzeslo = new ElementKonstrukcji();
      // The non-standard count is stored only when the standard count is zero and the non-standard
      // one is not.
      if (ilPret == 0 && ilPretNiestandardowych != 0)
      {
        DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPretNiestandardowych);
      }
      else
      {
        DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPret);
      }
      // When the check fails, only the individual-design drawing is added and none of the profiles
      // below are built.
      if (!SprawdzPoprawnosc(ref elemPrzeslo))
      {
        elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
        return elemPrzeslo;
      }

      // The top profile is inset 55 on each side, giving a length of L - 110, and its bottom edge
      // sits just under the top offset and frame.
      ProfilRamy pg = new ProfilGorny
      {
        XWstaw = (PktWstaw.X + 55),
        YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
        PrzekrojProfil = "40x20x1.5",
        RysowacWypelnienie = true,
        DlugoscProfil = L-110,
        SzerokoscProfil = DRamy
      };
      elemPrzeslo.AddToList(pg);
      // dodanie profila ramy dolnej
      ProfilRamy pd = new ProfilDolny
      {
        XWstaw = (PktWstaw.X + szerCeownik),
        YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
        PrzekrojProfil = "40x20x1.5",
        RysowacWypelnienie = true,
        DlugoscProfil = So,
        SzerokoscProfil = DRamyDol
      };
      elemPrzeslo.AddToList(pd);
      // The left and right channels are each H - 55 long and span from the bottom edge upward.
      var cell = new CeownikWypelnieniaPionowy
      {
        XWstaw = (PktWstaw.X),
        YDolnejKrawedzi = PktWstaw.Y + H,
        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
        SzerokoscRys = szerCeownik,
        DlugoscRys = H - 55,
        DlugoscRzeczywista = H - 55,
        RysowacWypelnienie = true
      };
      elemPrzeslo.AddToList(cell);
      var cel = new CeownikWypelnieniaPionowy
      {
        XWstaw = (PktWstaw.X + L - szerCeownik),
        YDolnejKrawedzi = PktWstaw.Y + H,
        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
        SzerokoscRys = szerCeownik,
        DlugoscRys = H - 55,
        DlugoscRzeczywista = H - 55,
        RysowacWypelnienie = true
      };
      elemPrzeslo.AddToList(cel);
      // The connectors sit 5 outside the left and right edges.
      var ulm1 = new UchwytLaczeniowyMalachit
      {
        pktWstawienia = new Point(PktWstaw.X - 5, PktWstaw.Y),
        CzyPoLewejStronieElementu = true
      };
      elemPrzeslo.AddToList(ulm1);
      var ulm2 = new UchwytLaczeniowyMalachit
      {
        pktWstawienia = new Point(PktWstaw.X + L + 5, PktWstaw.Y),
        CzyPoLewejStronieElementu = false
      };
      elemPrzeslo.AddToList(ulm2);
      double yWstp = 0; //punkt startowy pręta
      // dodanie poziomych pretów wypełnieni
      for (int ilp = 0; ilp < ilPret; ilp++)
      {
        if (ilp == 0)
        {
          // The first bar sits o1 above the bottom frame, at Y + H - 85. Each later bar moves up
          // one pitch of 100, so ilp counts upward.
          yWstp = PktWstaw.Y + H - odsunYDol - DRamyDol - o1;
        }
        else
        {
          yWstp = yWstp - (rozstaw + szerProfilWyp);
        }
        var kp = new KsztaltownikPoziomy();
        // Bars are painted dark gray only when a distinct channel colour is set. In that case,
        // either every bar is gray (when ilPret equals IloscCeownikow) or only the band selected
        // below is gray.
        if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
        {
          kp = new KsztaltownikPoziomy
          {
            XWstaw = (PktWstaw.X + szerCeownik),
            YDolnejKrawedzi = yWstp,
            DlugoscKszt = So,
            DlugoscRzeczywista = So + 2*wsuniecieProfliWyp,
            Przekroj = "100x20x1.2",
            RysowacWypelnienie = true,
            SzerokoscKszt = szerProfilWyp,
            Kolor = Brushes.DarkGray
          };
        }
        else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilp > ilPret-2-IloscCeownikow && ilp < ilPret-1)
        {
          kp = new KsztaltownikPoziomy
          {
            XWstaw = (PktWstaw.X + szerCeownik),
            YDolnejKrawedzi = yWstp,
            DlugoscKszt = So,
            DlugoscRzeczywista = So + 2*wsuniecieProfliWyp,
            Przekroj = "100x20x1.2",
            RysowacWypelnienie = true,
            SzerokoscKszt = szerProfilWyp,
            Kolor = Brushes.DarkGray
          };
        } else
        {
          kp = new KsztaltownikPoziomy
          {
            XWstaw = (PktWstaw.X + szerCeownik),
            YDolnejKrawedzi = yWstp,
            DlugoscKszt = So,
            DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp,
            Przekroj = "100x20x1.2",
            RysowacWypelnienie = true,
            SzerokoscKszt = szerProfilWyp
          };
        }
        
        elemPrzeslo.AddToList(kp);
      }
      // The cutout is added in every case, whether or not a mailbox is chosen.
      var wyciecie = new SkrzynkaWyciecie
      {
        pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
        WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
        WyciecieWysokosc = WysWycieciaPodSkrzynke
      };
      elemPrzeslo.AddToList(wyciecie);
      if (SkrzynkaPocztowa != SkrzynkaListy.brak)
      {
        var skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
        double xWstawieniaSkrzynki;
        double yWstawieniaSkrzynki;
        // Up to H = 1600 the mailbox hangs right under the top frame. Above that, its top is
        // placed 945 plus its own height above the bottom edge, which is the bottom offset, frame,
        // o1, 8 gaps and 9 bars.
        if (H <= 1600)
        {
          yWstawieniaSkrzynki = PktWstaw.Y + odsunYGora + DRamy;
          xWstawieniaSkrzynki = yWstawieniaSkrzynki;
        }
        else
        {
          yWstawieniaSkrzynki = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 8 * rozstaw - 9 * szerProfilWyp - skrzynka.GetWysokoscSkrzynki;
          xWstawieniaSkrzynki = yWstawieniaSkrzynki;
        }
        xWstawieniaSkrzynki = yWstawieniaSkrzynki;
        double xSkrzynka = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);
        // The point's Y is the vertical position computed above, and its X comes from
        // WyznaczXPolozeniaSkrzynka within the width So.
        skrzynka.pktWstawienia = new Point(xSkrzynka, xWstawieniaSkrzynki);
        skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
        elemPrzeslo.AddToList(skrzynka);
      }
      return elemPrzeslo;
    }
    /// <summary>
    /// This field is rebuilt on each GetElementKonstrukcji call and is passed by ref to
    /// SprawdzPoprawnosc, so the validity check can replace the instance that gets returned.
    /// </summary>
    ElementKonstrukcji elemPrzeslo;
  }
}
