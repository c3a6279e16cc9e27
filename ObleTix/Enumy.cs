/*
 * Plain enumerations of the options used across ObleTix. Only PrzekrojSlupa assigns explicit
 * values. Every other enum numbers its members from 0 in the order they are declared, so inserting
 * or reordering members changes the integers behind them. A field of such a type that is never
 * assigned holds the first member.
 */
namespace ObleTix
{
    public enum CenterBoxDomofon
    {
        brak,
        FAM_P,
        FAM_PV,
        FAM_PV_HK,
    }

    /// <summary>
    /// default(DaszekDlaSlupa) is D0Zaslepka, not Brak, because Brak is the last member with value
    /// 6.
    /// </summary>
    public enum DaszekDlaSlupa
    {
        D0Zaslepka,
        D1Kula,
        D2Koperta,
        D6Zaslepka,
        LED,
        ALUZaslepka,
        Brak,
    }

    public enum Grot
    {
        Brak,
        P0,
        P1,
        P2,
        P3,
        P4,
        P5,
        P6,
        AL,
        ALParametryczne,
    }

    public enum KierunekOtwieraniaBD
    {
        NaPosesje,
        NaUlice,
    }

    /// <summary>
    /// KierunekOtwieraniaBP and SkrzydloAktywne both have members L and P with values 0 and 1, but
    /// they are separate types and convert to each other only by an explicit cast.
    /// </summary>
    public enum KierunekOtwieraniaBP
    {
        L,
        P,
    }

    public enum KierunekOtwieraniaFurtka
    {
        P_PO,
        L_PO,
        L_UL,
        P_UL,
    }

    public enum Najazd
    {
        OdCzola,
        Boczny,
    }

    public enum PolozenieSkrzynkiNaListy
    {
        srodek,
        lewo,
        prawo,
        srodekSL,
        lewoSL,
        prawoSL,
        srodekSP,
        lewoSP,
        prawoSP,
        odCzola,
        odKonca,
    }

    /// <summary>
    /// The x60 to x200 values equal the number in their names, x60x40 is 40 and jaspis is 201,
    /// above every other value. No member is 0, so default(PrzekrojSlupa) matches no named member.
    /// </summary>
    public enum PrzekrojSlupa
    {
        x60x40 = 40,
        x60 = 60,
        x80 = 80,
        x100 = 100,
        x120 = 120,
        x140 = 140,
        x160 = 160,
        x200 = 200,
        jaspis = 201,
    }

    public enum RodzajAntaba
    {
        a600,
        a680,
        a800,
        a800kolor,
        a1400kolor,
        sodalit,
        /// <summary>
        /// unknown is the last member (6), so default(RodzajAntaba) is a600 rather than unknown.
        /// </summary>
        unknown,
    }

    public enum RodzajBramySkrzydlowej
    {
        symetryczna,
        jednoskrzydlowa,
        asymetryczna,
    }

    public enum RodzajKlamki
    {
        brak,
        Klamka_Klamka,
        Pochwyt_Pochwyt,
        Klamka_Pochwyt,
        Antaba,
        Antaba800,
        Antaba1400,
    }

    public enum RodzajNapeduBramy
    {
        Reczna,
        PodNaped,
        Naped,
    }

    public enum RodzajSlupka
    {
        posesyjny,
        panelowy,
    }

    public enum RodzajWzoru
    {
        pionowy,
        poziomy,
    }

    public enum RodzajZamka
    {
        brak,
        LAKY,
        LAKQ,
        GNS,
        FORTYLOCK,
    }

    public enum RodzajZawiasu
    {
        M16,
        M20,
    }

    public enum SamozamykaczFurtka
    {
        brak,
        tiger,
        mammoth,
    }

    public enum SkrzydloAktywne
    {
        L,
        P,
    }

    public enum SkrzynkaListy
    {
        brak,
        Typ3,
        Typ7,
        Typ8,
        inna,
    }

    public enum SposobCieciaProfiliPoziomych
    {
        Gora,
        Dolem,
    }

    public enum SposobCiecieProfiliPionowych
    {
        Lewo,
        Prawo,
    }

    /// <summary>
    /// Modul_ProfilePoziome tests three of these members. Przeslo omits the side channels,
    /// BramaPrzesuwna uses its own count rule, and BramaDwuskrzydlowa with a drive crossbar widens
    /// the second profile to the full module width.
    /// </summary>
    public enum TypElementu
    {
        Przeslo,
        Furtka,
        BramaDwuskrzydlowa,
        BramaPrzesuwna,
    }

    public enum TypMontazuFurtkaBrama
    {
        brak,
        zawiasy90,
        zawiasy180,
        zawiasyTrzpieniowe,
        zawiasyTrzpienioweWklejane,
        listwyCeownikowe,
        zawiasyWklejane,
        slupekMurkowy,
    }

    public enum TypMontazuSlupa
    {
        wkopany,
        stopa100,
        stopa250,
        stopaJaspis,
    }

    public enum TypSlupa
    {
        SlupStalowy,
        Centerbox,
        SlupMurowany,
        Portalux,
    }

    public enum TypSlupka
    {
        Posredni,
        StartowyPrawy,
        StartowyLewy,
    }

    public enum WariantWypelnieniaAgat
    {
        v15_15,
        v20_20,
        v25_25,
    }

    public enum WersjaRubin
    {
        Rubin1,
        Rubin2,
    }

    public enum WzorPanel
    {
        PodwojnieZgrzewane2D,
        Fox3W,
        Fox2W,
        FoxSpecjal,
        Fortis4W,
        Fortis2W,
        FortisSpecjal,
    }

    public enum ZmienneElementy
    {
        PolozeniePoprzeczkiNapedowej,
        PolozenieElementOzdobny,
        IlePretow,
        PretyDodatkowe,
        RzeczywistaSzerokoscBP,
        IloscCeownikow1,
        IloscCeownikow2,
    }
}
