namespace ObleTix.Konstrukcje.Pozostale
{
    /// <summary>
    /// Cap on top of a post of the universal system: the same flat plate as the aluminium profile
    /// cap, SzerokoscZakonczenia wide and WysokoscZakonczenia high, standing on pktWstawienia.
    /// </summary>
    public class ZaslepkaUniwersalny : ZakonczenieKsztaltownikowAluminium
    {
    }
}
