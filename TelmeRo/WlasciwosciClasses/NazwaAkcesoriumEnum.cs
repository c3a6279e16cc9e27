/*
 * Lists accessory identifiers as one int-backed enum with implicit values that start at 0 and rise
 * by one in declaration order. Some names, such as Zasilacz35LPV and Wlightbox, also exist in
 * WartosciWlasciwosciEnum, but the two types are unrelated. A cast between them keeps the number,
 * not the name, so going from one to the other by name needs ToString and Enum.Parse.
 */
namespace TelmeRo.WlasciwosciClasses
{
    public enum NazwaAkcesoriumEnum
	{
		/// <summary>
		/// AkcesoriumUzytkownika is 0, so a field of this type that was never assigned reads as
		/// AkcesoriumUzytkownika.
		/// </summary>
		AkcesoriumUzytkownika,
		UchwytU1,
		UchwytU2,
		UchwytU3,
		/// <summary>
		/// No UchwytU4 member exists, yet the values do not skip: UchwytU3 is 3 and UchwytU5 is 4.
		/// </summary>
		UchwytU5,
		UchwytU6,
		UchwytU7,
		UchwytU8,
		UchwytKatowy25x25,
		UchwytKatowy50x30,
		UchwytKatowy60x40,
		/// <summary>
		/// Here Zasilacz35LPV is 11 (AkcesoriumUzytkownika 0 through UchwytKatowy60x40 10). Its
		/// namesake in WartosciWlasciwosciEnum has a different number, so an int cast from one to
		/// the other lands on an unrelated member.
		/// </summary>
		Zasilacz35LPV,
		Zasilacz60LPV,
		Zasilacz100LPV,
		Zasilacz150LPV,
		Zasilacz30DR,
		Zasilacz100DR,
		CentralaSterujaca,
		SkrzynkaNaListyTyp3,
		SkrzynkaNaListyTyp7,
		SkrzynkaNaListyTyp8,
		KotwaWklejanaM16,
		KotwaWklejanaM20,
		KotwaChemicznaStandard,
		KotwaChemicznaNiskieTemperatury,
		FotokomorkaFAACprzewodowa,
		FotokomorkaFAACbezprzewodowa,
		SamozamykaczLocinoxMammoth,
		SamozamykaczLocinoxTiger,
		PilotMarantec,
		PlytaGladka200x2500x40,
		PlytaGladka250x2500x40,
		PlytaPlukana200x2500x60,
		PlytaPlukana300x2500x60,
		PlytaPlukana200x2980x60,
		PlytaPlukana300x2980x60,
		PlytaWibroprasowana200x2500x40,
		PlytaWibroprasowana250x2500x40,
		UchwytyDoPlyty40x200x35,
		UchwytyDoPlyty40x250x35,
		UchwytyDoPlyty60x200x35,
		UchwytyDoPlyty60x300x35,
		ZestawACOBrazowy1,
		ZestawACOBrazowy2,
		ZestawACOSrebrny1,
		ZestawACOSrebrny2,
		ZestawACOZloty1,
		ZestawACOZloty2,
		CenterboxFGLZWycieciem,
		CenterboxFPRZWycieciem,
		CenterboxFGLBezWyciecia,
		CenterboxFPRBezWyciecia,
		CenterboxFGLNiestandardoweWyciecie,
		CenterboxFPRNiestandardoweWyciecie,
		LampaLED80Biala,
		LampaLED100Biala,
		LampaLED120Biala,
		LampaLED140Biala,
		LampaLED60x40Biala,
		LampaBOSSPIO500,
		LampaBOSSPIO1000,
		LampaSIMPIO500,
		LampaSIMPIO1000,
		LampaMINISIMPIO500,
		LampaMINISIMPIO1000,
		Wlightbox,
		GateBox,
		ModulZasilajacyCzujnikZmierzchu,
        ModulZasilajacyWiFi,
        KotwaZiemnaH600,
        WkladZasilajacyZModulemWiFi,
		MonitorACO35,
		MonitorACO7,
		UnifonCyfrowyACO,
		RozdzielaczWideoAco,
		BrelokZblizeniowyACO,
		KatownikMaskujacyZawiasy,
		UchwytKatowyCokol,
		ZestawTOPDSMarantec515,
		ZestawTOPDSMarantec515L,
		ZestawFAACDSFAAC414,
		ZestawFAACDSFAAC414LONG,
		ZestawFAAC741Delta3,
		ZestawFAAC844,
		UbezpieczenieNOF,
		CzujnikKontaktronowy,
		WylacznikZmierzchowyTwilightSwitch,
		PrzyciskWyjsciaElfon,
		OdbiornikSluchawkowyINSUPG2,
		OdbiornikBezsluchawkowyUP800Bialy,
		WideomonitorBialyINSMPR4,
		WideomonitorBialyMP80035,
		WideomonitorBialyINSMP7,
		WideomonitorCzarnyINSMP7,
		PrzekaznikSSR10ADC,
        PlytaGladkaAntracyt200x2500x40,
        PlytaGladkaAntracyt250x2500x40,
        PlytaWibroprasowanaAntracyt200x2500x40,
        PlytaWibroprasowanaAntracyt250x2500x40,
		PlytaPelna200x2500x60,
		PlytaPelna300x2500x60,
		UslugaPakowania,
        PaletaDrewnianaNOF,
		FotokomorkaMARANTECprzewodowa,
        AdapterUNI_Fundamentu,
        FundamentUNI_90x35x35,
        /// <summary>
        /// DomofonACO is the last member and the trailing comma is legal; adding new members after
        /// it keeps every existing value stable.
        /// </summary>
        DomofonACO,
    }
}
