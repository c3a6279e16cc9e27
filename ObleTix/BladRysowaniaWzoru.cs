namespace ObleTix
{
    /// <summary>
    /// Typ bledu, ktory uniemozliwil narysowanie wzoru.
    /// </summary>
    public enum BladRysowaniaWzoru
    {
        /// <summary>
        /// Brak bledu
        /// </summary>
        Brak,
        /// <summary>
        /// Wymuszone zostalo narysowanie wzoru z aplikacji
        /// </summary>
        WymuszoneZAplikacji,
        /// <summary>
        /// Blad ogolny wzoru
        /// </summary>
        BladWzoru,
        /// <summary>
        /// Wzór na 2 wypelnienia, dla podanej palicy nie da sie zmiescic tych dwóch wypelnien
        /// </summary>
        BladWzoruRozstawPretowWypelnienia,
        /// <summary>
        /// Niestandardowa wysokosc modułu - nie jest to wysokoscByka + odstepNaBocznySlup
        /// </summary>
        BladWzoruNiestandardowaWysokosc,
        /// <summary>
        /// Nieprawidlowe parametry wejsciowe
        /// </summary>
        NieprawidloweParametryWejsciowe,
        /// <summary>
        /// Blad z wycieciem pod skrzynke
        /// </summary>
        NieprawidloweWycieciePodSkrzynke,
        /// <summary>
        /// Brama aiarymetyczna jednoskrzydlowa nie moze zostac wygenerowana automatycznie
        /// </summary>
        BramaAsymertycznaLubJednoskrzydlowa,
    }
}
