/*
 * Declares the program's value lists as plain int-backed enums. The large WartosciWlasciwosciEnum
 * sits in the nested WlasciwosciClasses namespace. SystemOgrodzen, JezykAplikacji, WalutaAplikacji
 * and MiejsceWstawienia sit directly in TelmeRo. Only wysOgro_200 has an explicit value (0); every
 * other member takes its predecessor's value plus one. As a result, each enum's first member is
 * what a zero-initialized field holds, and inserting or reordering members renumbers every later
 * one.
 */
namespace TelmeRo
{
	namespace WlasciwosciClasses {
	/// <summary>
	/// The nested namespace gives this the full name
	/// TelmeRo.WlasciwosciClasses.WartosciWlasciwosciEnum, the same namespace NazwaAkcesoriumEnum
	/// and TypWlasciwosci use. The compiler treats each member as a distinct int constant whatever
	/// its spelling. ToString and Enum.Parse work with the exact identifier, so text matching must
	/// include leading underscores and accented letters as written.
	/// </summary>
	public enum WartosciWlasciwosciEnum
	{
		/// <summary>
		/// The wysOgro series steps by 10 in its suffix and by 1 in value, so value = (suffix −
		/// 200) / 10; for example, wysOgro_1000 is (1000 − 200) / 10 = 80. A suffix that is not a
		/// multiple of 10 or lies outside 200–2100 has no member.
		/// </summary>
		wysOgro_200 = 0, wysOgro_210, wysOgro_220, wysOgro_230, wysOgro_240, wysOgro_250, wysOgro_260, wysOgro_270, wysOgro_280, wysOgro_290, wysOgro_300, wysOgro_310, wysOgro_320, wysOgro_330, wysOgro_340, wysOgro_350, wysOgro_360, wysOgro_370, wysOgro_380, wysOgro_390, wysOgro_400, wysOgro_410, wysOgro_420, wysOgro_430, wysOgro_440, wysOgro_450, wysOgro_460, wysOgro_470, wysOgro_480, wysOgro_490, wysOgro_500, wysOgro_510, wysOgro_520, wysOgro_530, wysOgro_540, wysOgro_550, wysOgro_560, wysOgro_570, wysOgro_580, wysOgro_590, wysOgro_600, wysOgro_610, wysOgro_620, wysOgro_630, wysOgro_640, wysOgro_650, wysOgro_660, wysOgro_670, wysOgro_680, wysOgro_690, wysOgro_700, wysOgro_710, wysOgro_720, wysOgro_730, wysOgro_740, wysOgro_750, wysOgro_760, wysOgro_770, wysOgro_780, wysOgro_790, wysOgro_800, wysOgro_810, wysOgro_820, wysOgro_830, wysOgro_840, wysOgro_850, wysOgro_860, wysOgro_870, wysOgro_880, wysOgro_890, wysOgro_900, wysOgro_910, wysOgro_920, wysOgro_930, wysOgro_940, wysOgro_950, wysOgro_960, wysOgro_970, wysOgro_980, wysOgro_990, wysOgro_1000, wysOgro_1010, wysOgro_1020, wysOgro_1030, wysOgro_1040, wysOgro_1050, wysOgro_1060, wysOgro_1070, wysOgro_1080, wysOgro_1090, wysOgro_1100, wysOgro_1110, wysOgro_1120, wysOgro_1130, wysOgro_1140, wysOgro_1150, wysOgro_1160, wysOgro_1170, wysOgro_1180, wysOgro_1190, wysOgro_1200, wysOgro_1210, wysOgro_1220, wysOgro_1230, wysOgro_1240, wysOgro_1250, wysOgro_1260, wysOgro_1270, wysOgro_1280, wysOgro_1290, wysOgro_1300, wysOgro_1310, wysOgro_1320, wysOgro_1330, wysOgro_1340, wysOgro_1350, wysOgro_1360, wysOgro_1370, wysOgro_1380, wysOgro_1390, wysOgro_1400, wysOgro_1410, wysOgro_1420, wysOgro_1430, wysOgro_1440, wysOgro_1450, wysOgro_1460, wysOgro_1470, wysOgro_1480, wysOgro_1490, wysOgro_1500, wysOgro_1510, wysOgro_1520, wysOgro_1530, wysOgro_1540, wysOgro_1550, wysOgro_1560, wysOgro_1570, wysOgro_1580, wysOgro_1590, wysOgro_1600, 
		/// <summary>
		/// The line break changes nothing: wysOgro_1610 is 141, following wysOgro_1600 at 140.
		/// wysOgro_2100 ends the series at 190, so AGAT is 191 and every later member counts on
		/// from there.
		/// </summary>
		wysOgro_1610, wysOgro_1620, wysOgro_1630, wysOgro_1640, wysOgro_1650, wysOgro_1660, wysOgro_1670, wysOgro_1680, wysOgro_1690, wysOgro_1700, wysOgro_1710, wysOgro_1720, wysOgro_1730, wysOgro_1740, wysOgro_1750, wysOgro_1760, wysOgro_1770, wysOgro_1780, wysOgro_1790, wysOgro_1800, wysOgro_1810, wysOgro_1820, wysOgro_1830, wysOgro_1840, wysOgro_1850, wysOgro_1860, wysOgro_1870, wysOgro_1880, wysOgro_1890, wysOgro_1900, wysOgro_1910, wysOgro_1920, wysOgro_1930, wysOgro_1940, wysOgro_1950, wysOgro_1960, wysOgro_1970, wysOgro_1980, wysOgro_1990, wysOgro_2000, wysOgro_2010, wysOgro_2020, wysOgro_2030, wysOgro_2040, wysOgro_2050, wysOgro_2060, wysOgro_2070, wysOgro_2080, wysOgro_2090, wysOgro_2100, AGAT, Aluminiowy, Ametyst, Antaba, Antaba800, Antaba1400, Antracyt, AntracytDB, AntracytVS, 
		Asymetryczna, Automatyczny, Beryl, BezPodmurowki, BezPrzetloczenia, BezZasilacza, BezSterownikaLED, Bezprzewodowe, BialoPomaranczowy, Bialy, Brak, D0Zaslepka, D1Kula, D2Koperta, 
		D6Zaslepka, ALUZaslepka, DoZabetonowania, DwaPrzyciski, Elektrozaczep, ElementPaxBox, ElementCenterBox, FAAC, Fortis2W, Fortis4W, 
		FortisSpecjal, Fox2W, Fox3W, FoxSpecjal, GNS, FORTYLOCK, GNSElektrozaczep, GNSKlamki, Gladka, Inna, Jantar, Jaspis, 
		JedenPrzycisk, Jednoskrzydlowa, KlamkaKlamka, KlamkaPochwyt, KotwaM16, KotwaM20, Kotwy, L, LED, LPO, LUL, Lewo, 
		LewoSkrzydloLewe, LewoSkrzydloPrawe, ListwaCeownikowa, ListwaCeownikowa_60_20_2_0_M16, ListwaCeownikowa_60_20_2_0_M20, ListwaCeownikowa_60_20_3_0_M16, ListwaCeownikowa_60_20_3_0_M20, ListwaMontazowa, ListwaMontazowaM16, 
		ListwaMontazowaM20, LocinoxAluminiowyKlamka, LocinoxAluminiowyKlamki, LocinoxElektrozaczepPochwyt, M16_180, M16_90, M20_180, M20_90, MALACHIT120, MALACHIT100, MALACHIT60, 
		MALACHIT80, MOF1F, MOF1G, MOF2F, MOF2G, Mammoth, Marantec515, Marantec515L, Marantec860, Marantec861, ROGER_TW90_600_HS, 
		Roger_BM30_500, ROGER_MONOS4, ROGER_BE20, Genius, ModernBrown, NOFpionowe, NOFpoziome, SystemUniwersalny, NajazdBoczny, 
		NaroznaInox, NaroznaOcynk, Nie, Niestandardowa, OPAL, KWARC, Ocynk, OdbiornikBezsluchawkowy, OdbiornikSluchawkowy, 
		OdCzola, OdCzolaSlupa, OdKonca, Onyks, Ornamentowy, P, P0, P1, P2, P3, P4, P5, P6, 
		PO, PPO, PUL, Panel2D, Panel55, PanelFortis, PanelFox, Plukana, PochwytPochwyt, PodNaped, PodwojnieZgrzewane2D, Pomaranczowy, Posrednia, 
		PosredniaInox, PosredniaOcynk, Prawo, PrawoSkrzydloLewe, PrawoSkrzydloPrawe, Profil15x15, Profil20x20, Profil25x25diagonalnie, Prosta, 
        Przewodowe, RAL1023POLYSK, RAL3020POLYSK, RAL5010POLYSK, RAL6005MAT, RAL6005POLYSK, RAL7016MAT, RAL7016POLYSK, RAL7016STRUKTURA, RAL7024MAT, RAL7024POLYSK, 
		RAL7030MAT, RAL7030POLYSK, RAL7040MAT, RAL8017MAT, RAL8017POLYSK, RAL8019MAT, RAL9005MAT, RAL9005POLYSK, RAL9005VS, RAL9006POLYSK, RAL9010MAT, 
		RAL9010POLYSK, RAL9005STRUKTURA, RAL9011SM, ANTYCZNESREBRO, ALUMINIUM, RAL6005ANTYCZNY, MIEDZANTYCZNA, SUROWY, Reczna, Rubin1, Rubin2, 
		SlupJaspis, SlupZwykly, Solid, BerylAL, MalachitAL100, MalachitAL140, SodalitMD1, SodalitMD3, SodalitMD4, SodalitMD7, SodalitMD8, 
		TrawertynAL200, TrawertynAL400, Specjal, Srodek, SrodekSkrzydloLewe, SrodekSkrzydloPrawe, Standard, Master, StartowaInox, StartowaLewa, StartowaOcynk, StartowaPrawa, 
		Stopa, Symetryczna, Szafir3, Szmaragd, SzyfratorDwaPrzyciski, SzyfratorJedenPrzycisk, TOP, Tak, Tiger, Trawertyn, TrawertynMX, TrawertynMXPlus, TrawertynPlus, 
		Turkus, Typ3, Typ7, Typ8, U1, U2, U3, U4, U5, U6, U7, U8, UL, Uniwersalny, Wibroprasowana, WideomonitorBezsluchawkowy3_5, WideomonitorSluchawkowy4_0, WideomonitorCzarny7_0, WideomonitorBialy7_0, 
		Wlightbox, WylZmierzchowyTwilightSwitch, Wypukla, Zamknieta, ZPrzetloczeniem, ZamekHakowyZklamkami, ZamekLocinox, Zasilacz35LPV, Zasilacz60LPV, Zasilacz100LPV, Zasilacz150LPV, Zawiasy180, 
		/// <summary>
		/// Identifiers cannot start with a digit, which is why these members carry a leading
		/// underscore; the underscore is part of the name ToString returns.
		/// </summary>
		Zawiasy90, ZawiasyM16NaKotwach, ZawiasyM20NaKotwach, ZawiasyWklejane, SlupekMurkowy, ZestawBrazowy, ZestawKlienta, ZestawSrebrny, ZestawZloty, ZestawHikvision, _1000, _100x100, 
		_100x100x2, _100x100x3, _100x100x4, _100x150, _1030, _1200, _120x120, _120x120x2, _120x120x3, _120x120x4, _120x120x3podwojny, _1230, _1360, 
		_1400, _140x140, _140x140x3, _140x140x4, _200x100x4, _1430, _1500, _1560, _1600, _160x160x3, _1630, 
		_1760, _1830, _1960, _200x2500x40G, _200x2500x40W, _200x2500x60G, _200x2500x60P, _200x2980x60G, _200x2980x60P, _2030, _2160, _2230, 
		_2360, _2430, _250x2480x40, _250x250, _250x2500x40, _2560, _25x25_15x15, _300x2500x60G, _300x2500x60P, _300x2980x60, _300x60x2, _300x60x3, 
		_40x200x35, _40x200x35Ocynk, _40x200x35duplex, _40x250x35, _40x250x35Ocynk, _40x250x35duplex, _500x2480x60, _50x30_20x20, _50x30_25x25, _60x200x35, _60x200x35Ocynk, _60x200x35duplex, 
		_60x250x35, _60x250x35Ocynk, _60x250x35duplex, _60x300x35, _60x300x35Ocynk, _60x300x35duplex, _60x40x125, _60x40x150, _60x40x20, _60x500x35, _60x500x35Ocynk, _60x500x35duplex, 
		_60x60x2, _630, _80x80, _80x80x2, _80x80x3, _80x80x4, _830, GladkaAntracyt, WibroprasowanaAntracyt, Pelna,  _200x2500x40GA, _250x2500x40GA, _200x2500x40WA, _250x2500x40WA, 
        _200x2500x60PE, _300x2500x60PE, ZlotyDab, Sosna, SrebrnyDab, CzarnaWisnia, OdPosesji, OdUlicy, ZPortalux, Klasyczne, PrzesuniecieLiniiOgrodzenia, Centerbox, PaxBox, INOX,
        // Values the 004 views read and no other member stands for.
        BramaPrzesuwnaSMDomyslny_436, BramaSystemUniwersalnyFTS60SposóbMontażuDwaSzeregi, Dana, DoLiniiSlupyBezp1_BezpStd3m, Dwuspadowy, Lux_PSDWW_PLux220Opis, Lux_PSDWW_PLux226, Ogniowy1Dodatkowe, PionowyZaokraglony, PosesjaWewnatrz, PowloczkaPrzyslupowaTak, ProfilNadprozaPrzyslupowegoOkragly, ProfilNadprozaPrzyslupowegoZbrojony, PrzeciwskreOtwierane1, PrzekrojSlupaCienkościenny140x200x2, PrzekrojSlupaCienkościenny140x200x3, PrzeslonoBezprzerwyBez1, SlupStalowyTypId_PType2, SposobMontazuWPoziomie, Stala, TakNaSzerokoscFurtki, TakiJakSasiad, Wzor_PlaskiFurtkowy_SolidJFurtką, Zmienna,
        // Values the 003 elements read and no other member stands for.
        PodNapedRoger100, PodNapedRoger82, ListwaJaskolczyOgonWindows, ListwaJaskolczyOgon, ListwaJaskolczyOgon2, Vidos_S560W, Vidos_S563B, Vidos_S562W_C, Vidos_S566B_C, Vidos_S567B_C,
        /// <summary>
        /// These are ordinary distinct identifiers, and the doubled underscore has no meaning to
        /// the compiler. They are the last members, so appending after them leaves every existing
        /// value unchanged.
        /// </summary>
        _80x40x2__80x40x2, _80x60x2__80x40x2, _80x40x2__80x60x2, _80x60x2__80x60x2
	}
	}

    /// <summary>
    /// Stal is 0 and so is the value of any unset field. WybierzSystem is 3 and appears only when
    /// assigned explicitly.
    /// </summary>
    public enum SystemOgrodzen
    {
        Stal,
        Aluminium,
        Panele,
        WybierzSystem
    }

	/// <summary>
	/// PL is 0, so default(JezykAplikacji) and any uninitialized field read PL.
	/// </summary>
	public enum JezykAplikacji
	{
		PL,
		DE,
		EN,
		CZ
	}
	/// <summary>
	/// PLN is 0 and EUR is 1; an uninitialized field reads PLN.
	/// </summary>
	public enum WalutaAplikacji
	{
		PLN,
		EUR
	}
    /// <summary>
    /// Brak is 0 and so is the default value. This Brak is a separate constant from the Brak
    /// members of WartosciWlasciwosciEnum and TypWlasciwosci, and casting between these enums maps
    /// by number, not by name.
    /// </summary>
    public enum MiejsceWstawienia
    {
        Brak,  
        MiejscePoLewej,
        MiejscePoPrawej,
        RzednaPoLewej,        
        RzednaPoPrawej,        
        RzednaOs        
    }
}
