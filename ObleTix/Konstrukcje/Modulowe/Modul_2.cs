/*
 * Lays out a 510-high module around ElementOzdobnyModul_2. The pattern is 1000 wide, or as wide as
 * the module when the module cannot hold 1000 plus two 25-wide posts. The pattern is always added.
 * The posts and the outer horizontal segments of four rows are added only when the nominal width
 * exceeds 1050. Everything is built once in the constructor through AddToList.
 */
using System.Windows;
using ObleTix.Konstrukcje.Rama;


namespace ObleTix.Konstrukcje.Modulowe
{
    /// <summary>
    /// Klasa opisuje konstrukcję 1000x510
    /// </summary>
    internal class Modul_2:ElementModul
    {

        private double xWstaw, yWstaw;
        private readonly double wysokoscModul = 510;
        readonly double szerDomyslnaOzdobny = 1000;
        private readonly double szerProfilPionowyModul = 25;
        private readonly double szerProfilWewPoziomyModul = 15;
        private double szerokosc;
        private readonly int profilZamka;
        private readonly int szerokoscZamka;
        private readonly int kierunekOtwierania;
        private readonly double rozstawProfiliPoziomych_15_15 = 112.2;

        /// <summary>
        /// ProfilZamka is a 1-based row number. The defaults of 0 match no row, so nothing is cut.
        /// </summary>
        public Modul_2(Point pktWstawienia, double szerokosc, TypElementu typElementu, int ProfilZamka = 0, int SzerokoscZamka=0,int KierunekOtwierania=0)
            : base(pktWstawienia, szerokosc, typElementu)
        {
            this.profilZamka = ProfilZamka;
            this.szerokoscZamka = SzerokoscZamka;
            this.kierunekOtwierania = KierunekOtwierania;
            BudujModul();
        }

        /// <summary>
        /// Składanie modułu w formie elementow rysunkowych
        /// </summary>
        private void BudujModul()
        {
            xWstaw = Pwstaw.X;
            yWstaw = Pwstaw.Y;
            double szer = this.szerDomyslnaOzdobny;
			szerokosc = this.szerokoscModul;
            // Fallback for a szerokoscModul of up to 1050, which cannot hold 1000 plus two posts:
            // the pattern takes the module's own width.
            if ((szerokosc - 2 * szerProfilPionowyModul) - szerDomyslnaOzdobny <= 0)
				szer = this.szerokoscModul;
            if (typElementuWKtorymMontowanyJestModul == TypElementu.Przeslo)
            {
                szerokosc = szerokosc + 16;
                xWstaw = xWstaw - 8;
				// This check repeats the test with the widened value, so the pattern gains the 16
				// only when szerokoscModul is at most 1034. Between 1034 and 1050 the pattern
				// keeps the unwidened module width. For example, 900 in a Przeslo gives szer =
				// 916.
				if ((szerokosc - 2 * szerProfilPionowyModul) - szerDomyslnaOzdobny <= 0)
					szer = szer + 16;
			}

            Point pktOrigin = WyznaczPolozenieElementuOzdobnego();

            ElementOzdobnyModul_2 el = new ElementOzdobnyModul_2(pktOrigin, szer);
            AddToList(el);

            // Tests the unwidened szerokoscModul. For example, 1400 in a Przeslo gives szerokosc
            // 1416 and szer 1000, so each outer segment is (1416 - 1000 - 50) / 2 = 183.
            if (szerokoscModul > szerDomyslnaOzdobny + 2 * szerProfilPionowyModul)
            {
                //Stała szerokość ramy wewnętrznej
                double dlugoscProfiluDL = ((szerokosc - szer - 2 * szerProfilPionowyModul) / 2);




                // The left post sits at origin.X - 525 = x + 708 - 525 = x + 183, just after the
                // left segment. The right post starts at x + 1208, where the 1000 span ends.
                ProfilRamyPionowy pionowyLewy = new ProfilRamyPionowy
                               {
                				   XWstaw = pktOrigin.X - szer/2- szerProfilPionowyModul,
								   YDolnejKrawedzi = pktOrigin.Y + 79.2,
                                   SzerokoscProfil = szerProfilPionowyModul,
                                   PrzekrojProfil = "25x25x1.5",
                                   DlugoscProfil = wysokoscModul,
                                   RysowacWypelnienie = true
                               };

                AddToList(pionowyLewy);

                ProfilRamyPionowy pionowyPrawy = new ProfilRamyPionowy
                               {
								   XWstaw = pktOrigin.X + szer/2,
								   YDolnejKrawedzi = pktOrigin.Y + 79.2,
								   SzerokoscProfil = szerProfilPionowyModul,
                                   PrzekrojProfil = "25x25x1.5",
                                   DlugoscProfil = wysokoscModul,
                                   RysowacWypelnienie = true
                               };
                AddToList(pionowyPrawy);

                double localXstart = xWstaw, localYstart = yWstaw;

                for (int iter = 0; iter < 4; iter++)
                {
                    for (int iter2 = 0; iter2 < 3; iter2++)
                    {
                        ProfilRamyPoziomy prp = new ProfilRamyPoziomy
                        {
                            XWstaw = localXstart,
                            YDolnejKrawedzi = localYstart + szerProfilWewPoziomyModul,
                            PrzekrojProfil = "15x15x1.2",
                            SzerokoscProfil = szerProfilWewPoziomyModul,
                            DlugoscProfil = iter2 % 2 == 0 ? dlugoscProfiluDL : szerDomyslnaOzdobny,
                            RysowacWypelnienie = true
                        };
						// Cut as in Modul_1. With -1 the right segment is shortened at its end;
						// with 1 the left segment's start moves right by szerokoscZamka and the
						// segment is shortened by the same amount.
						if (iter2 == 2 && iter + 1 == profilZamka && kierunekOtwierania==-1)
						{
							
								prp.DlugoscProfil = prp.DlugoscProfil - szerokoscZamka;
							
						}
						else if (iter2 == 0 && iter + 1 == profilZamka && kierunekOtwierania==1)
						{
							prp.XWstaw = prp.XWstaw + szerokoscZamka;
							prp.DlugoscProfil = prp.DlugoscProfil - szerokoscZamka;
						}
							
						// The middle 1000 segment is skipped on every row; only the two outer
						// segments are drawn.
						if (iter2 != 1)
						{
                            AddToList(prp);
                        }

						// The cursor advances by nominal lengths, so a cut leaves later segments
						// in place. The right segment starts at x + 183 + 25 + 1000 + 25 = x +
						// 1233.
						if (iter2 % 2 == 0)
                        {
                            localXstart = localXstart + dlugoscProfiluDL + szerProfilPionowyModul;

                        }
                        else
                        {
                            localXstart = localXstart + szerDomyslnaOzdobny + szerProfilPionowyModul;
                        }

                    }
                    localXstart = xWstaw;
                    localYstart += rozstawProfiliPoziomych_15_15;
                }
            }

        }

        /// <summary>
        /// Metoda wyznaczająca punkt wstawienia dla elementu ozdobnego
        /// </summary>
        /// <returns></returns>
        private Point WyznaczPolozenieElementuOzdobnego()
        {
            // Horizontally centred on the possibly widened width, for example x + 708 when the
            // width is 1416.
            return new Point(xWstaw + szerokosc / 2, yWstaw + 351.6);
        }
    }
}
