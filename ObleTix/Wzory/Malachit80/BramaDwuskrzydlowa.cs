/*
 * Builds the construction model of a two-leaf gate with horizontal bars 80 wide, as an
 * ElementKonstrukcji holding frame profiles, channels, bars, hinges, a closing angle, a lock,
 * masks and an optional mailbox. The constructor decodes the XML parameters. LiczParametry turns
 * H, L and the chosen options into sizes kept in inherited fields, and PoliczProfileWypelnienia
 * sets the bar counts and o1. GetElementKonstrukcji reads all of these, so the constructor must
 * have run first. The left leaf is built rightward from PktWstaw.X + DZawias, and the right leaf
 * is mirrored leftward from the right end using negative lengths.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Wypelnienie;
using System;

namespace ObleTix.Wzory.Malachit80
{
	/// <summary>
	/// Only sizes and part placement for two leaves live here. H, L, DRamy, o1, ilPret and the
	/// helper calls come from Malachit80Main.
	/// </summary>
	public class BramaDwuskrzydlowa : Malachit80Main
	{
		#region Deklaracje zmiennych
		/// <summary>
		/// A new element is made on each GetElementKonstrukcji call. SprawdzPoprawnosc takes it by
		/// ref, so the object that receives the parts is whatever that call leaves in the field.
		/// </summary>
		private ElementKonstrukcji elemBD;
		/// <summary>
		/// Set to 185 in LiczParametry. The top hinge sits this far below PktWstaw.Y and the bottom
		/// hinge this far above the gate's bottom line.
		/// </summary>
		private int odsuniecieZawias;
		/// <summary>
		/// Height of the drive crossbar, 80. The bar layout leaves a band of 160 for it, so 40
		/// stays clear above and below.
		/// </summary>
		private int DPoprzeczkiPodNaped;
		#endregion

		/// <summary>
		/// The order matters. DekodujParametryXML supplies H, L and the options that LiczParametry
		/// reads, and LiczParametry sets DRamy, which PoliczProfileWypelnienia needs to choose o1.
		/// </summary>
		public BramaDwuskrzydlowa(object xml)
		{
			DekodujParametryXML(xml);
			// Fills the size fields read later by the bar count and the drawing, and draws
			// nothing. For the handle height, H of exactly 1690 falls to the last branch and gives
			// 1110, while H 1210 gives 940 and anything just above it gives 1020.
			LiczParametry();
			// Both values come from the same calculation, so its results for item 1 and item 2
			// must stay in step.
			ilPret = PoliczProfileWypelnienia().Item1;
			ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
		}

		private void LiczParametry()
		{
			// These base sizes must be set before the hinge and frame sizes below, and before the
			// bar count taken in the constructor.
			szerCeownik = 35; odsunYDol = 5; odsunYGora = 5; szerProfilWyp = 80; rozstaw = 40;

			WyznaczRodzajZawiasowBDWzoryPoziome();
			// A 50 profile is chosen for wide gates: over 5500 at any height, or over 5000 when H
			// is above 1690.
			if ((H <= 1690 && L <= 5500) || (H > 1690 && L <= 5000)) { DRamy = 40; PrzekrojKonstrukcji = "40x40x2.0"; }
			else { DRamy = 50; PrzekrojKonstrukcji = "50x50x2.0"; }
			// The bottom rail and every position measured up from the bottom use DRamyDol. Because
			// it equals DRamy here, top and bottom rails match.
			DRamyDol = DRamy;
			// Each bar goes 30 into the channel at both ends, so its cut length is 60 more than
			// its drawn length.
			wsuniecieProfliWyp = 30;
			odsuniecieZawias = 185;
			// The gap between the leaves and the hinge space must both be known before SsL is
			// worked out below.
			SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
			DZawias = GetPrzestrzenNaZawias();

			// Each leaf gets half the total width, less half the gap between leaves and the hinge
			// space. For L 4000, a gap of 20 and DZawias 30 that is 2000 - 10 - 30 = 1960.
			SsL = L / 2 - SMiedzySkrzydl / 2d - DZawias;
			// Both leaves get the same width. The right leaf is then placed from the right end of
			// L using SsP.
			SsP = SsL;
			// The inner opening is the leaf width less the two side posts.
			SoL = SsL - (DRamy * 2);
			// For L 4000 with SsL 1960 and DRamy 40 the opening is 1960 - 80 = 1880.
			SoP = SoL;

			// Up to 1210 the handle drops millimetre for millimetre with the gate. For H 1100 it
			// sits at 940 - 110 = 830.
			if (H <= 1210) { Hk = 940 - (1210 - H); }
			else if (H > 1210 && H < 1690) { Hk = 1020; }
			else Hk = 1110;

			// A plain 30 angle is used with a drive, and with drive preparation when there is no
			// lock. Otherwise a 50 angle is used, and its cut follows the frame size so that it
			// fits over the post.
			if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak)) { LKatownikDomyk = 30; ProfilKatownikDomyk = "30x30x3.0"; }
			else { LKatownikDomyk = 50; ProfilKatownikDomyk = DRamy == 40 ? "50x43x3.0" : "50x53x3.0"; }
			// The closing angle runs the full gate height.
			HkatownikDomyk = H;

			DPoprzeczkiPodNaped = 80;

			// Up to L 5000 there is a single field as wide as the opening and no reinforcing post.
			ilePol = 1; szerPola = SoL;
			// Above H 1690 the 50 frame and the second field both begin just over L 5000. At lower
			// heights a gate between 5000 and 5500 gets two fields on the 40 frame.
			if (L > 5000)
			{
				ilePol = 2;
				// Two fields split the inner width and take off half a frame width for the
				// reinforcing post between them. For SoL 2300 and DRamy 50 each field is 1150 - 25
				// = 1125.
				szerPola = SoL / 2d - DRamy / 2;
			}
		}

		/// <summary>
		/// Returns the standard and non-standard bar counts from the shared Malachit 60/80 routine.
		/// It also leaves o1 set, and the drawing code reads that value later for bar, crossbar and
		/// mailbox positions.
		/// </summary>
		private (int, int) PoliczProfileWypelnienia()
		{
			// rozstaw is set back to 40, the same value LiczParametry gave it.
			o1 = 40; rozstaw = 40;
			// The 50 frame is wider than the 40 frame by 10, so the first bar's offset from the
			// frame shrinks by the same 10.
			if (DRamy == 50) { o1 = 30; }
			return PoliczMalachit_60_80(o1, rozstaw, TypElementu.BramaDwuskrzydlowa);
		}

		public override ElementKonstrukcji GetElementKonstrukcji()
		{
			// Starting from a fresh element means that calling this method again does not add
			// parts on top of an earlier result.
			elemBD = new ElementKonstrukcji();

			int ilPretCalk = ilPret;
			// When no standard bar count exists the non-standard count is used for the figure
			// passed on. Bars are then not drawn at all, because the horizontal loops run only
			// when ilPretNiestandardowych is zero.
			if (ilPret == 0 && ilPretNiestandardowych != 0) ilPretCalk = ilPretNiestandardowych;
			// With a drive or drive preparation one bar gives way to the drive rail, so the count
			// passed on and drawn is one less than computed.
			if (NapedBramy != RodzajNapeduBramy.Reczna) ilPretCalk -= 1;

			// The bar count goes into the variable dictionary before the dimension check, so it is
			// recorded even when the check fails.
			DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.IlePretow, ilPretCalk);

			// A failed check skips every part below and adds only the individual-design drawing,
			// in the else before the return.
			if (SprawdzPoprawnosc(ref elemBD))
			{
				double wysokoscMontazuPoziomu = PktWstaw.Y + H - 405;
				// lewaStrona and prawaStrona step through the fields of the left and right leaf.
				// yPretu holds the lower edge of the current bar, with Y growing downward from
				// PktWstaw.Y.
				double lewaStrona = 0, prawaStrona = 0, yPretu = 0;

				if (NapedBramy != RodzajNapeduBramy.Reczna)
				{
					// Above the lowest frame edge the bars take o1, then two bar steps of rozstaw
					// + szerProfilWyp, then half a bar and half the drive rail. For DRamy 40, o1
					// 40 and H 1500 that is 1500 - 5 - 40 - 40 - 240 - 40 - 40 = 1095 above
					// PktWstaw.Y.
					wysokoscMontazuPoziomu = PktWstaw.Y + H - odsunYDol - DRamy - o1 - (2 * (rozstaw + szerProfilWyp)) -
						(szerProfilWyp / 2) - DPoprzeczkiPodNaped / 2;
				}

				// The left leaf starts after the hinge space, measured from the insertion point.
				double xWstaw = PktWstaw.X + DZawias;

				#region Slupek lewy
				// The outer post stands on the bottom line PktWstaw.Y + H and is full height. The
				// rails fit between the two posts.
				Konstrukcje.Rama.ProfilRamy rr1 = new Konstrukcje.Rama.ProfilZewSL
				{
					XWstaw = xWstaw,
					DlugoscProfil = H,
					PrzekrojProfil = PrzekrojKonstrukcji,
					RysowacWypelnienie = true,
					SzerokoscProfil = DRamy,
					YDolnejKrawedzi = PktWstaw.Y + H
				};
				elemBD.AddToList(rr1);
				#endregion
				#region Slupek prawy
				// Its right side is at xWstaw + SsL, which equals PktWstaw.X + L/2 -
				// SMiedzySkrzydl/2, the left edge of the centre gap.
				Konstrukcje.Rama.ProfilRamy rr2 = new Konstrukcje.Rama.ProfilWewSL
				{
					XWstaw = xWstaw + DRamy + SoL,
					DlugoscProfil = H,
					PrzekrojProfil = PrzekrojKonstrukcji,
					RysowacWypelnienie = true,
					SzerokoscProfil = DRamy,
					YDolnejKrawedzi = PktWstaw.Y + H
				};
				elemBD.AddToList(rr2);
				#endregion
				#region Rama górna
				// With its lower edge at PktWstaw.Y + 5 + DRamy, the rail's top lies 5 below the
				// tops of the posts.
				Konstrukcje.Rama.ProfilRamy rr4 = new Konstrukcje.Rama.ProfilGornySL
				{
					XWstaw = xWstaw + DRamy,
					DlugoscProfil = SoL,
					PrzekrojProfil = PrzekrojKonstrukcji,
					RysowacWypelnienie = true,
					SzerokoscProfil = DRamy,
					YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
				};
				elemBD.AddToList(rr4);
				#endregion
				#region Rama dolna
				// The lower edge sits odsunYDol, 5, above the bottom line of the posts.
				Konstrukcje.Rama.ProfilRamy rr3 = new Konstrukcje.Rama.ProfilDolnySL
				{
					XWstaw = xWstaw + DRamy,
					DlugoscProfil = SoL,
					PrzekrojProfil = PrzekrojKonstrukcji,
					RysowacWypelnienie = true,
					SzerokoscProfil = DRamyDol,
					YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
				};
				elemBD.AddToList(rr3);
				#endregion

				if (ilePol > 1)
				{
					#region Rama pionowa wzmacniajaca
					// It stands right after the first field, on top of the bottom rail, and runs
					// up Hprofile. The second field starts one DRamy past its left side.
					Konstrukcje.Rama.ProfilRamyPionowy rr7 = new Konstrukcje.Rama.ProfilRamyPionowyWzmacniajacySL
					{
						XWstaw = xWstaw + DRamy + szerPola,
						DlugoscProfil = Hprofile,
						PrzekrojProfil = PrzekrojKonstrukcji,
						RysowacWypelnienie = true,
						SzerokoscProfil = DRamy,
						YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol,
					};
					elemBD.AddToList(rr7);
					#endregion
				}

				lewaStrona = xWstaw + DRamy;
				// Each pass draws one field and then moves lewaStrona past it and past the
				// reinforcing post. The left edge of the second field therefore lines up with the
				// post drawn above.
				for (int i = 0; i < ilePol; i++)
				{
					#region Poprzeczka Podnaped
					// One crossbar per field, spanning szerPola from lewaStrona. The channel
					// segments below end at wysokoscMontazuPoziomu and at 80 below it, so the
					// crossbar fills that band.
					if (NapedBramy != RodzajNapeduBramy.Reczna)
					{
						Konstrukcje.Poprzeczki.Poprzeczka ppn = new Konstrukcje.Poprzeczki.PoprzeczkaDodatkowa
						{
							Dp = szerPola,
							Gp = DPoprzeczkiPodNaped,
							X = lewaStrona,
							wysokoscMontazu = wysokoscMontazuPoziomu,
							RysowacWypelnienie = true,
							PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
						};
						elemBD.AddToList(ppn);
					}
					#endregion
					#region Wypełnienie (pionowa), bez napędu
					if (NapedBramy == RodzajNapeduBramy.Reczna)
					{
						#region Ceownik lewy
						// Without a drive each field has one unbroken channel on each side,
						// running Hprofile up from the top of the bottom rail.
						CeownikWypelnieniaPionowy wp1 = RysujCeownikWypelnienia(
							lewaStrona,
							PktWstaw.Y + H - odsunYDol - DRamyDol,
							Hprofile,
							szerCeownik,
							"Ceownik 35x35 + Ceownik 25x20");

						elemBD.AddToList(wp1);
						#endregion
					}
					#endregion
					#region Wypełnienie (pionowa), z napędem
					else
					{
						#region Ceownik lewy dolny
						// PktWstaw.Y cancels, so the length is o1 + 2·(rozstaw + szerProfilWyp) +
						// szerProfilWyp/2 - DPoprzeczkiPodNaped/2. For o1 40 that is 40 + 240 + 40
						// - 40 = 280, which ends the segment at the crossbar's lower edge.
						CeownikWypelnieniaPionowy wp1 = RysujCeownikWypelnienia(
							lewaStrona,
							PktWstaw.Y + H - odsunYDol - DRamyDol,
							PktWstaw.Y + H - odsunYDol - DRamyDol - (wysokoscMontazuPoziomu + DPoprzeczkiPodNaped),
							szerCeownik,
							"Ceownik 35x35 + Ceownik 25x20");

						elemBD.AddToList(wp1);
						#endregion
						#region Ceownik lewy górny
						// Starts at the crossbar's upper edge. The lower segment (o1 + 240), the
						// crossbar (80) and this length add up to Hprofile, so with a drive the
						// channel line spans the same height as the single channel used without
						// one.
						CeownikWypelnieniaPionowy wp2 = RysujCeownikWypelnienia(
							lewaStrona,
							wysokoscMontazuPoziomu,
							Hprofile - o1 - (2 * (rozstaw + szerProfilWyp)) - (szerProfilWyp / 2) - DPoprzeczkiPodNaped / 2,
							szerCeownik,
							"Ceownik 35x35 + Ceownik 25x20");

						elemBD.AddToList(wp2);
						#endregion
					}
					#endregion
					#region Wypełnienie (pionowa) prawa
					if (NapedBramy == RodzajNapeduBramy.Reczna)
					{
						#region Ceownik prawy
						// Placed at lewaStrona + szerPola - szerCeownik, so the channel's right
						// side meets the end of the field.
						CeownikWypelnieniaPionowy wp1 = RysujCeownikWypelnienia(
							lewaStrona + szerPola - szerCeownik,
							PktWstaw.Y + H - odsunYDol - DRamyDol,
							Hprofile,
							szerCeownik,
							"Ceownik 35x35 + Ceownik 25x20");

						elemBD.AddToList(wp1);
						#endregion
					}
					else
					{
						#region Ceownik prawy dolny
						CeownikWypelnieniaPionowy wp1 = RysujCeownikWypelnienia(
							lewaStrona + szerPola - szerCeownik,
							PktWstaw.Y + H - odsunYDol - DRamyDol,
							PktWstaw.Y + H - odsunYDol - DRamyDol - (wysokoscMontazuPoziomu + DPoprzeczkiPodNaped),
							szerCeownik,
							"Ceownik 35x35 + Ceownik 25x20");

						elemBD.AddToList(wp1);
						#endregion
						#region Ceownik prawy górny
						CeownikWypelnieniaPionowy wp2 = RysujCeownikWypelnienia(
							lewaStrona + szerPola - szerCeownik,
							wysokoscMontazuPoziomu,
							Hprofile - o1 - (2 * (rozstaw + szerProfilWyp)) - (szerProfilWyp / 2) - DPoprzeczkiPodNaped / 2,
							szerCeownik,
							"Ceownik 35x35 + Ceownik 25x20");

						elemBD.AddToList(wp2);
						#endregion
					}
					#endregion
					#region Wypełnienie (poziom)
					yPretu = 0;
					if (ilPretNiestandardowych == 0)
					{
						for (int j = 0; j < ilPretCalk; j++)
						{
							// The first bar's lower edge is o1 above the top of the bottom rail.
							// For DRamy 40, o1 40 and H 1500 that is PktWstaw.Y + 1415, and each
							// later bar is 120 higher.
							if (j == 0) { yPretu = PktWstaw.Y + H - odsunYDol - DRamyDol - o1; }

							else { yPretu = yPretu - (rozstaw + szerProfilWyp); }

							// With a drive the third bar skips one extra bar step. The gap this
							// leaves is the slot for the drive rail placed at
							// wysokoscMontazuPoziomu.
							if (NapedBramy != RodzajNapeduBramy.Reczna && j == 2)
							{ yPretu = yPretu - (rozstaw + szerProfilWyp); }

							// Each bar runs between the two channels of its field. It is drawn
							// szerPola - 70 long and cut 60 longer, so for szerPola 1880 that is
							// 1810 drawn and 1870 cut.
							KsztaltownikPoziomy ksztaltownikWypelnienia;
							// Bars are grey when a distinct channel colour is set and either every
							// bar is a channel or the bar is one of the IloscCeownikow bars just
							// below the top one. The top bar itself, j = ilPretCalk - 1, is
							// excluded by the second test.
							if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPretCalk == IloscCeownikow)
							{
								ksztaltownikWypelnienia = new KsztaltownikPoziomy
								{
									XWstaw = lewaStrona + szerCeownik,
									YDolnejKrawedzi = yPretu,
									DlugoscKszt = szerPola - (szerCeownik * 2),
									DlugoscRzeczywista = szerPola - (szerCeownik * 2) + (wsuniecieProfliWyp * 2),
									Przekroj = "100x20x1.2",
									RysowacWypelnienie = true,
									SzerokoscKszt = szerProfilWyp,
									Kolor = System.Windows.Media.Brushes.DarkGray
								};
							}
							else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && j > (ilPretCalk - 2 - IloscCeownikow) && j < (ilPretCalk - 1))
							{
								// Example: ilPretCalk 10 and IloscCeownikow 3 give j > 5 and j <
								// 9, so bars 6, 7 and 8 are grey. With a drive, ilPretCalk is
								// already one lower when it is compared.
								ksztaltownikWypelnienia = new KsztaltownikPoziomy
								{
									XWstaw = lewaStrona + szerCeownik,
									YDolnejKrawedzi = yPretu,
									DlugoscKszt = szerPola - (szerCeownik * 2),
									DlugoscRzeczywista = szerPola - (szerCeownik * 2) + (wsuniecieProfliWyp * 2),
									Przekroj = "100x20x1.2",
									RysowacWypelnienie = true,
									SzerokoscKszt = szerProfilWyp,
									Kolor = System.Windows.Media.Brushes.DarkGray
								};
							}
							else
							{
								// No Kolor is set here, so the bar keeps the default colour of
								// KsztaltownikPoziomy.
								ksztaltownikWypelnienia = new KsztaltownikPoziomy
								{
									XWstaw = lewaStrona + szerCeownik,
									YDolnejKrawedzi = yPretu,
									DlugoscKszt = szerPola - (szerCeownik * 2),
									DlugoscRzeczywista = szerPola - (szerCeownik * 2) + (wsuniecieProfliWyp * 2),
									Przekroj = "100x20x1.2",
									RysowacWypelnienie = true,
									SzerokoscKszt = szerProfilWyp
								};
							}
							elemBD.AddToList(ksztaltownikWypelnienia);
						}
					}
					#endregion
					lewaStrona += szerPola + DRamy;
				}

				// zawiasy lewe
				System.Windows.Point zdLeftTop = new System.Windows.Point(0, 0);
				System.Windows.Point zdLeftBottom = new System.Windows.Point(0, 0);
				System.Windows.Point zdLeftMiddle = new System.Windows.Point(0, 0);

				// The left hinges start at the gate's left outer line, and the mounting type moves
				// them inward.
				double xPosition = PktWstaw.X;
				// Channel mounting strips are 20 wide, matching SzerokoscCeownik of the strips
				// drawn further down, so the hinges sit on the strip face.
				if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) xPosition += 20;
				// For 180 hinges the shift is the whole hinge space, which puts the hinges at
				// xWstaw, the outer face of the left post.
				if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) xPosition += DZawias;

				// For H 1500 the top hinge is at PktWstaw.Y + 185 and the bottom hinge at
				// PktWstaw.Y + 1315.
				zdLeftTop = new System.Windows.Point(xPosition, PktWstaw.Y + odsuniecieZawias);
				zdLeftBottom = new System.Windows.Point(xPosition, PktWstaw.Y + H - odsuniecieZawias);
				// The middle hinge sits 360 below the top hinge. It is added only on gates taller
				// than 1690 and wider than 5500.
				zdLeftMiddle = new System.Windows.Point(xPosition, PktWstaw.Y + odsuniecieZawias + 360);

				// The hinges of one leaf share mounting, kind, opening direction, hinge space and
				// welding flag. Only the point changes.
				Konstrukcje.PozostaleKonstrukcja.Zawias zd1 = new Konstrukcje.PozostaleKonstrukcja.Zawias
				{
					pktWstawienia = zdLeftTop,
					typMontazu = typMontazuFurtkaBrama,
					rodzajZawiasu = rodzajZawiasow,
					ZawiasyPrawe = false,
					KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
					PrzestrzenNaZawias = DZawias,
					ZawiasWspawany = CzyZawiasWspawany,
				};
				elemBD.AddToList(zd1);
				// Glued hinges also get an anchor at the same point as the hinge.
				if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
				{
					var kotwa = new Konstrukcje.PozostaleKonstrukcja.Kotwa
					{
						PktWstawienia = zdLeftTop,
						RodzajZawiasu = rodzajZawiasow,
						ZawiasyPrawe = false
					};
					elemBD.AddToList(kotwa);
				}

				Konstrukcje.PozostaleKonstrukcja.Zawias zd2 = new Konstrukcje.PozostaleKonstrukcja.Zawias
				{
					pktWstawienia = zdLeftBottom,
					typMontazu = typMontazuFurtkaBrama,
					rodzajZawiasu = rodzajZawiasow,
					ZawiasyPrawe = false,
					KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
					PrzestrzenNaZawias = DZawias,
					ZawiasWspawany = CzyZawiasWspawany,
				};
				elemBD.AddToList(zd2);
				if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
				{
					var kotwa = new Konstrukcje.PozostaleKonstrukcja.Kotwa
					{
						PktWstawienia = zdLeftBottom,
						RodzajZawiasu = rodzajZawiasow,
						ZawiasyPrawe = false
					};
					elemBD.AddToList(kotwa);
				}

				// This condition also selects the 50 frame in LiczParametry, so every gate that
				// gets a third hinge has the heavy frame.
				if (H > 1690 && L > 5500)
				{
					Konstrukcje.PozostaleKonstrukcja.Zawias zd5 = new Konstrukcje.PozostaleKonstrukcja.Zawias
					{
						pktWstawienia = zdLeftMiddle,
						typMontazu = typMontazuFurtkaBrama,
						rodzajZawiasu = rodzajZawiasow,
						ZawiasyPrawe = false,
						KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
						PrzestrzenNaZawias = DZawias,
						ZawiasWspawany = CzyZawiasWspawany,
					};
					elemBD.AddToList(zd5);
					if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
					{
						var kotwa = new Konstrukcje.PozostaleKonstrukcja.Kotwa
						{
							PktWstawienia = zdLeftMiddle,
							RodzajZawiasu = rodzajZawiasow,
							ZawiasyPrawe = false
						};
						elemBD.AddToList(kotwa);
					}
				}

				// prawe skrzydlo
				double xWstawP = PktWstaw.X + L - DZawias - DRamy;

				#region Slupek lewy
				// xWstawP is the left edge of the right leaf's outer post, DZawias + DRamy in from
				// the gate's right line. The rest of the right leaf is built leftward from this
				// point.
				Konstrukcje.Rama.ProfilRamy rp1 = new Konstrukcje.Rama.ProfilZewSP
				{
					XWstaw = xWstawP,
					DlugoscProfil = H,
					PrzekrojProfil = PrzekrojKonstrukcji,
					RysowacWypelnienie = true,
					SzerokoscProfil = DRamy,
					YDolnejKrawedzi = PktWstaw.Y + H
				};
				elemBD.AddToList(rp1);
				#endregion
				#region Slupek prawy
				// Its left side is at xWstawP + DRamy - SsP, which equals PktWstaw.X + L/2 +
				// SMiedzySkrzydl/2. The two inner posts are therefore exactly SMiedzySkrzydl
				// apart.
				Konstrukcje.Rama.ProfilRamy rp2 = new Konstrukcje.Rama.ProfilWewSP
				{
					XWstaw = xWstawP + DRamy - SsP,
					DlugoscProfil = H,
					PrzekrojProfil = PrzekrojKonstrukcji,
					RysowacWypelnienie = true,
					SzerokoscProfil = DRamy,
					YDolnejKrawedzi = PktWstaw.Y + H
				};
				elemBD.AddToList(rp2);
				#endregion
				#region Rama górna
				// The negative length draws the rail leftward from xWstawP over SoP, so it ends
				// against the inner post.
				Konstrukcje.Rama.ProfilRamy rp4 = new Konstrukcje.Rama.ProfilGornySP
				{
					XWstaw = xWstawP,
					DlugoscProfil = -SoP,
					PrzekrojProfil = PrzekrojKonstrukcji,
					RysowacWypelnienie = true,
					SzerokoscProfil = DRamy,
					YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
				};
				elemBD.AddToList(rp4);
				#endregion
				#region Rama dolna
				Konstrukcje.Rama.ProfilRamy rp3 = new Konstrukcje.Rama.ProfilDolnySP
				{
					XWstaw = xWstawP,
					DlugoscProfil = -SoP,
					PrzekrojProfil = PrzekrojKonstrukcji,
					RysowacWypelnienie = true,
					SzerokoscProfil = DRamyDol,
					YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
				};
				elemBD.AddToList(rp3);
				#endregion

				if (ilePol > 1)
				{
					#region Rama pionowa wzmacniajaca
					// It mirrors the left reinforcing post, standing one field width plus its own
					// width to the left of xWstawP.
					Konstrukcje.Rama.ProfilRamyPionowy rp7 = new Konstrukcje.Rama.ProfilRamyPionowyWzmacniajacySP
					{
						XWstaw = xWstawP - szerPola - DRamy,
						DlugoscProfil = Hprofile,
						PrzekrojProfil = PrzekrojKonstrukcji,
						RysowacWypelnienie = true,
						SzerokoscProfil = DRamy,
						YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol,
					};
					elemBD.AddToList(rp7);
					#endregion
				}

				// prawaStrona marks the right end of the current field and moves leftward.
				prawaStrona = xWstawP;
				for (int i = 0; i < ilePol; i++)
				{
					#region Poprzeczka Podnaped
					if (NapedBramy != RodzajNapeduBramy.Reczna)
					{
						// The negative Dp draws the crossbar leftward from prawaStrona, the same
						// way as the rails.
						Konstrukcje.Poprzeczki.Poprzeczka ppn2 = new Konstrukcje.Poprzeczki.PoprzeczkaDodatkowa
						{
							Dp = -szerPola,
							Gp = DPoprzeczkiPodNaped,
							X = prawaStrona,
							wysokoscMontazu = wysokoscMontazuPoziomu,
							RysowacWypelnienie = true,
							PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
						};
						elemBD.AddToList(ppn2);
					}
					#endregion
					#region Wypełnienie (pionowa), bez napędu
					if (NapedBramy == RodzajNapeduBramy.Reczna)
					{
						#region Ceownik lewy
						// The channel labelled left here sits against the outer post, at
						// prawaStrona - szerCeownik, so it forms the right side of the field.
						CeownikWypelnieniaPionowy wp1 = RysujCeownikWypelnienia(
							prawaStrona - szerCeownik,
							PktWstaw.Y + H - odsunYDol - DRamyDol,
							Hprofile,
							szerCeownik,
							"Ceownik 35x35 + Ceownik 25x20");

						elemBD.AddToList(wp1);
						#endregion
					}
					#endregion
					#region Wypełnienie (pionowa), z napędem
					else
					{
						#region Ceownik lewy dolny
						CeownikWypelnieniaPionowy wp1 = RysujCeownikWypelnienia(
							prawaStrona - szerCeownik,
							PktWstaw.Y + H - odsunYDol - DRamyDol,
							PktWstaw.Y + H - odsunYDol - DRamyDol - (wysokoscMontazuPoziomu + DPoprzeczkiPodNaped),
							szerCeownik,
							"Ceownik 35x35 + Ceownik 25x20");

						elemBD.AddToList(wp1);
						#endregion
						#region Ceownik lewy górny
						CeownikWypelnieniaPionowy wp2 = RysujCeownikWypelnienia(
							prawaStrona - szerCeownik,
							wysokoscMontazuPoziomu,
							Hprofile - o1 - (2 * (rozstaw + szerProfilWyp)) - (szerProfilWyp / 2) - DPoprzeczkiPodNaped / 2,
							szerCeownik,
							"Ceownik 35x35 + Ceownik 25x20");

						elemBD.AddToList(wp2);
						#endregion
					}
					#endregion

					#region Wypełnienie (pionowa) prawa
					if (NapedBramy == RodzajNapeduBramy.Reczna)
					{
						#region Ceownik prawy
						// prawaStrona - szerPola is the field's left end, next to the inner post
						// or the reinforcing post.
						CeownikWypelnieniaPionowy wp1 = RysujCeownikWypelnienia(
							prawaStrona - szerPola,
							PktWstaw.Y + H - odsunYDol - DRamyDol,
							Hprofile,
							szerCeownik,
							"Ceownik 35x35 + Ceownik 25x20");

						elemBD.AddToList(wp1);
						#endregion
					}
					else
					{
						#region Ceownik prawy dolny
						CeownikWypelnieniaPionowy wp1 = RysujCeownikWypelnienia(
							prawaStrona - szerPola,
							PktWstaw.Y + H - odsunYDol - DRamyDol,
							PktWstaw.Y + H - odsunYDol - DRamyDol - (wysokoscMontazuPoziomu + DPoprzeczkiPodNaped),
							szerCeownik,
							"Ceownik 35x35 + Ceownik 25x20");

						elemBD.AddToList(wp1);
						#endregion
						#region Ceownik prawy górny
						CeownikWypelnieniaPionowy wp2 = RysujCeownikWypelnienia(
							prawaStrona - szerPola,
							wysokoscMontazuPoziomu,
							Hprofile - o1 - (2 * (rozstaw + szerProfilWyp)) - (szerProfilWyp / 2) - DPoprzeczkiPodNaped / 2,
							szerCeownik,
							"Ceownik 35x35 + Ceownik 25x20");

						elemBD.AddToList(wp2);
						#endregion
					}
					#endregion
					#region Wypełnienie (poziom)
					yPretu = 0;
					if (ilPretNiestandardowych == 0)
					{
						// The bar heights follow the same sequence as in the left leaf, including
						// the skip at j = 2, so the bars line up across the gap.
						for (int j = 0; j < ilPretCalk; j++)
						{
							if (j == 0) { yPretu = PktWstaw.Y + H - odsunYDol - DRamyDol - o1; }
							else
							{ yPretu = yPretu - (rozstaw + szerProfilWyp); }
							if (NapedBramy != RodzajNapeduBramy.Reczna && j == 2)
							{ yPretu -= (rozstaw + szerProfilWyp); }

							KsztaltownikPoziomy ksztaltownikWypelnienia;
							if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPretCalk == IloscCeownikow)
							{
								// XWstaw is the bar's right end and DlugoscKszt is negative, so
								// the bar draws leftward. The cut length stays positive.
								ksztaltownikWypelnienia = new KsztaltownikPoziomy
								{
									XWstaw = prawaStrona - szerCeownik,
									YDolnejKrawedzi = yPretu,
									DlugoscKszt = -(szerPola - (szerCeownik * 2)),
									DlugoscRzeczywista = szerPola - (szerCeownik * 2) + (wsuniecieProfliWyp * 2),
									Przekroj = "100x20x1.2",
									RysowacWypelnienie = true,
									SzerokoscKszt = szerProfilWyp,
									Kolor = System.Windows.Media.Brushes.DarkGray
								};
							}
							else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && j > (ilPretCalk - 2 - IloscCeownikow) && j < (ilPretCalk - 1))
							{
								ksztaltownikWypelnienia = new KsztaltownikPoziomy
								{
									XWstaw = prawaStrona - szerCeownik,
									YDolnejKrawedzi = yPretu,
									DlugoscKszt = -(szerPola - (szerCeownik * 2)),
									DlugoscRzeczywista = szerPola - (szerCeownik * 2) + (wsuniecieProfliWyp * 2),
									Przekroj = "100x20x1.2",
									RysowacWypelnienie = true,
									SzerokoscKszt = szerProfilWyp,
									Kolor = System.Windows.Media.Brushes.DarkGray
								};
							}
							else
							{
								ksztaltownikWypelnienia = new KsztaltownikPoziomy
								{
									XWstaw = prawaStrona - szerCeownik,
									YDolnejKrawedzi = yPretu,
									DlugoscKszt = -(szerPola - (szerCeownik * 2)),
									DlugoscRzeczywista = szerPola - (szerCeownik * 2) + (wsuniecieProfliWyp * 2),
									Przekroj = "100x20x1.2",
									RysowacWypelnienie = true,
									SzerokoscKszt = szerProfilWyp,
								};
							}
							elemBD.AddToList(ksztaltownikWypelnienia);
						}
					}
					#endregion
					// Moves to the right end of the next field, past the reinforcing post.
					prawaStrona -= (szerPola + DRamy);
				}

				// zawiasy prawe
				System.Windows.Point zdRightTop = new System.Windows.Point(0, 0);
				System.Windows.Point zdRightBottom = new System.Windows.Point(0, 0);
				System.Windows.Point zdRightMiddle = new System.Windows.Point(0, 0);

				// The right hinges mirror the left ones from the gate's right outer line,
				// PktWstaw.X + L.
				xPosition = PktWstaw.X + L;
				if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) xPosition -= 20;
				if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) xPosition -= DZawias;

				zdRightTop = new System.Windows.Point(xPosition, PktWstaw.Y + odsuniecieZawias);
				zdRightBottom = new System.Windows.Point(xPosition, PktWstaw.Y + H - odsuniecieZawias);
				zdRightMiddle = new System.Windows.Point(xPosition, PktWstaw.Y + odsuniecieZawias + 360);

				Konstrukcje.PozostaleKonstrukcja.Zawias zd3 = new Konstrukcje.PozostaleKonstrukcja.Zawias
				{
					pktWstawienia = zdRightTop,
					typMontazu = typMontazuFurtkaBrama,
					rodzajZawiasu = rodzajZawiasow,
					ZawiasyPrawe = true,
					KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
					PrzestrzenNaZawias = DZawias,
					ZawiasWspawany = CzyZawiasWspawany,
				};
				elemBD.AddToList(zd3);
				if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
				{
					var kotwa = new Konstrukcje.PozostaleKonstrukcja.Kotwa
					{
						PktWstawienia = zdRightTop,
						RodzajZawiasu = rodzajZawiasow,
						ZawiasyPrawe = true
					};
					elemBD.AddToList(kotwa);
				}

				Konstrukcje.PozostaleKonstrukcja.Zawias zd4 = new Konstrukcje.PozostaleKonstrukcja.Zawias
				{
					pktWstawienia = zdRightBottom,
					typMontazu = typMontazuFurtkaBrama,
					rodzajZawiasu = rodzajZawiasow,
					ZawiasyPrawe = true,
					KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
					PrzestrzenNaZawias = DZawias,
					ZawiasWspawany = CzyZawiasWspawany,
				};
				elemBD.AddToList(zd4);
				if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
				{
					var kotwa = new Konstrukcje.PozostaleKonstrukcja.Kotwa
					{
						PktWstawienia = zdRightBottom,
						RodzajZawiasu = rodzajZawiasow,
						ZawiasyPrawe = true
					};
					elemBD.AddToList(kotwa);
				}

				if (H > 1690 && L > 5500)
				{
					Konstrukcje.PozostaleKonstrukcja.Zawias zd6 = new Konstrukcje.PozostaleKonstrukcja.Zawias
					{
						pktWstawienia = zdRightMiddle,
						typMontazu = typMontazuFurtkaBrama,
						rodzajZawiasu = rodzajZawiasow,
						ZawiasyPrawe = true,
						KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
						PrzestrzenNaZawias = DZawias,
						ZawiasWspawany = CzyZawiasWspawany,
					};
					elemBD.AddToList(zd6);
					if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
					{
						var kotwa = new Konstrukcje.PozostaleKonstrukcja.Kotwa
						{
							PktWstawienia = zdRightMiddle,
							RodzajZawiasu = rodzajZawiasow,
							ZawiasyPrawe = true
						};
						elemBD.AddToList(kotwa);
					}
				}

				if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
				{
					// The strips sit flush with both outer lines, 20 wide and the full height H,
					// which is where the 20 hinge shift comes from.
					Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias cm1 = new Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias
					{
						XWstaw = PktWstaw.X,
						DlugoscCeownik = H,
						SzerokoscCeownik = 20,
						YDolnejKrawedzi = PktWstaw.Y + H,
						PrzekrojCeownik = "60x20",
						RysowacWypelnienie = true,
					};
					elemBD.AddToList(cm1);

					Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias cm2 = new Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias
					{
						XWstaw = PktWstaw.X + L - 20,
						DlugoscCeownik = H,
						SzerokoscCeownik = 20,
						YDolnejKrawedzi = PktWstaw.Y + H,
						PrzekrojCeownik = "60x20",
						RysowacWypelnienie = true,
					};
					elemBD.AddToList(cm2);
				}

				// kątownik domykający
				if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
				{
					// For Reczna, Naped and PodNaped this test is the reverse of the angle choice
					// in LiczParametry, so the cut angle gets the 50 profile. Its X is the right
					// leaf's inner edge when the left leaf is active, and otherwise the left
					// leaf's free edge xWstaw + SsL. Both of these are edges of the centre gap.
					Konstrukcje.Rama.KatownikDomykajacyWyciety rdw = new Konstrukcje.Rama.KatownikDomykajacyWyciety
					{
						XWstaw = AktywneSkrzydloBD == SkrzydloAktywne.L ? xWstawP + DRamy - SsP : xWstaw + SsL,
						YDolnejKrawedzi = PktWstaw.Y + H,
						HKlamki = Hk,
						DlugoscProfil = H,
						RysowacWypelnienie = true,
						SzerokoscProfil = LKatownikDomyk,
						klamkaNaSkrzydleLewym = AktywneSkrzydloBD == SkrzydloAktywne.L,
						PrzekrojProfil = ProfilKatownikDomyk
					};
					elemBD.AddToList(rdw);
				}
				else
				{
					System.Windows.Point pwkd = new System.Windows.Point(0, 0);
					// The plain angle is placed at the middle gap. With the left leaf active it is
					// set back by its own width so that it lies on the right leaf.
					if (AktywneSkrzydloBD == SkrzydloAktywne.L) pwkd = new System.Windows.Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d - LKatownikDomyk, PktWstaw.Y + H);
					else pwkd = new System.Windows.Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d, PktWstaw.Y + H);

					// The plain angle uses the 30 profile chosen in LiczParametry.
					Konstrukcje.Rama.ProfilRamy rkd = new Konstrukcje.Rama.KatownikDomykajacy
					{
						XWstaw = pwkd.X,
						DlugoscProfil = H,
						PrzekrojProfil = ProfilKatownikDomyk,
						RysowacWypelnienie = true,
						SzerokoscProfil = LKatownikDomyk,
						YDolnejKrawedzi = pwkd.Y,
					};
					elemBD.AddToList(rkd);
				}
				#region Zamek i Klamka
				// A lock is added only under the same condition as the cut angle above.
				if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
				{
					System.Windows.Point pk = new System.Windows.Point(0, 0);
					// right is true when the left leaf is active, because the lock then sits at
					// that leaf's right edge.
					bool right = false;
					if (AktywneSkrzydloBD == SkrzydloAktywne.L)
					{
						// The lock sits 24.54 outside the centre gap on the active leaf, at handle
						// height Hk measured up from the bottom.
						pk = new System.Windows.Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d - 24.54, PktWstaw.Y + H - Hk);
						right = true;
					}
					else
					{
						pk = new System.Windows.Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d + 24.54, PktWstaw.Y + H - Hk);
						right = false;
					}
					Konstrukcje.PozostaleKonstrukcja.Zamek zamekK = new Konstrukcje.PozostaleKonstrukcja.Zamek
					{
						czyElektrozaczep = false,
						rodzajKlamki = klamka,
						rodzajZamka = zamek,
						zamekPoPrawej = right,
						pktWstawienia = pk
					};
					elemBD.AddToList(zamekK);

					// The antaba shares the lock's point and takes the same side as the lock.
					if (klamka == RodzajKlamki.Antaba)
					{
						Konstrukcje.PozostaleKonstrukcja.Antaba antaba = new Konstrukcje.PozostaleKonstrukcja.Antaba
						{
							pktWstawienia = pk,
							antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L,
						};
						elemBD.AddToList(antaba);
					}
				}
				#endregion

				if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
				{
					// The masks cover both outer ends, each 80 wide. km1 starts at xWstaw -
					// DZawias = PktWstaw.X, and km2 at xWstawP + DRamy + DZawias - 80 = PktWstaw.X
					// + L - 80.
					Konstrukcje.PozostaleKonstrukcja.MaskownicaZawiasow km1 = new Konstrukcje.PozostaleKonstrukcja.MaskownicaZawiasow
					{
						XWstaw = xWstaw - DZawias,
						YDolnejKrawedzi = PktWstaw.Y + H,
						DlugoscCeownik = H,
						PrzekrojCeownik = "80x30x2.0",
						SzerokoscCeownik = 80,
						RysowacWypelnienie = true
					};
					elemBD.AddToList(km1);

					Konstrukcje.PozostaleKonstrukcja.MaskownicaZawiasow km2 = new Konstrukcje.PozostaleKonstrukcja.MaskownicaZawiasow
					{
						XWstaw = xWstawP + DRamy + DZawias - 80,
						YDolnejKrawedzi = PktWstaw.Y + H,
						DlugoscCeownik = H,
						PrzekrojCeownik = "80x30x2.0",
						SzerokoscCeownik = 80,
						RysowacWypelnienie = true
					};
					elemBD.AddToList(km2);
				}

				// Skrzynka na listy
				if (SkrzynkaPocztowa != SkrzynkaListy.brak)
				{
					Konstrukcje.Pozostale.SkrzynkaNaListy skrzynka = new Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

					double skrzynkaY, skrzynkaX = 0;

					// Up to 1600 the box hangs under the top rail. Above that, for DRamy 40 and o1
					// 40, the point is PktWstaw.Y + H - 1125 minus the box height, which is the
					// top edge of the ninth bar in the layout without a drive.
					if (H <= 1600) skrzynkaY = PktWstaw.Y + odsunYGora + DRamy;
					else skrzynkaY = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 8 * rozstaw - 9 * szerProfilWyp - skrzynka.GetWysokoscSkrzynki;

					double skrzynkaDF = 0, skrzynkaDS = 0;
					// The side is read from the enum name, so any position whose name contains SL
					// is taken as the left leaf.
					if (PolozenieSkrzynki.ToString().Contains("SL"))
					{
						skrzynkaDF = xWstaw + DRamy;
						skrzynkaDS = SoL;
					}
					else
					{
						skrzynkaDF = xWstawP;
						skrzynkaDS = SoP;
					}

					// The helper gets the start and width of the chosen leaf's opening. For the
					// right leaf the start is xWstawP, the right end of its opening and the point
					// from which that leaf's parts are drawn leftward.
					skrzynkaX = WyznaczXPolozeniaSkrzynka(skrzynkaDF, skrzynka.GetSzerokoscSkrzynki, skrzynkaDS, RodzajWzoru.poziomy);

					skrzynka.pktWstawienia = new System.Windows.Point(skrzynkaX, skrzynkaY);
					skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
					elemBD.AddToList(skrzynka);
				}
			}
			else elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
			// It is returned in both cases. After a failed check it holds only the bar count and
			// the individual-design drawing.
			return elemBD;
		}
		#region Rysowanie Ceownik wypełnienia
		/// <summary>
		/// Builds a vertical channel whose drawn and cut lengths are equal. YWstaw is its lower
		/// edge, so the channel extends Dlugosc upward from there.
		/// </summary>
		private CeownikWypelnieniaPionowy RysujCeownikWypelnienia(double XWstaw, double YWstaw, double Dlugosc, double szerokosc, string przekroj)
		{
			return new CeownikWypelnieniaPionowy
			{
				XWstaw = XWstaw,
				YDolnejKrawedzi = YWstaw,
				DlugoscRys = Dlugosc,
				DlugoscRzeczywista = Dlugosc,
				RysowacWypelnienie = true,
				Przekroj = przekroj,
				SzerokoscRys = szerokosc
			};
		}
		#endregion
	}
}
