/*
 * Five static lists of WartosciWlasciwosciEnum values whose members overlap in fixed ways, noted
 * on each list, so adding a value to one list may need matching changes elsewhere; the lists are
 * plain mutable fields shared by every caller, so a change made through one reference is seen
 * everywhere.
 */
using TelmeRo.WlasciwosciClasses;
using System.Collections.Generic;

namespace TelmeRo
{
    public class GlobalneListy
    {
        /// <summary>
        /// Eight values, none of which is in ListaWzorowKtoraPosiadaIloscProfili; together the two
        /// lists give exactly the eighteen values of ListaWzorowZKoloremCeownikow.
        /// </summary>
        public static List<WartosciWlasciwosciEnum> ListaWzorowONiezmiennejIloscProfiliCeownikow = new List<WartosciWlasciwosciEnum> {
            WartosciWlasciwosciEnum.MOF1F, WartosciWlasciwosciEnum.MOF2F, WartosciWlasciwosciEnum.MOF1G, WartosciWlasciwosciEnum.MOF2G, WartosciWlasciwosciEnum.TrawertynMX,
            WartosciWlasciwosciEnum.TrawertynPlus, WartosciWlasciwosciEnum.TrawertynMXPlus, WartosciWlasciwosciEnum.KWARC
        };
        /// <summary>
        /// Ten values, disjoint from ListaWzorowONiezmiennejIloscProfiliCeownikow.
        /// </summary>
        public static List<WartosciWlasciwosciEnum> ListaWzorowKtoraPosiadaIloscProfili = new List<WartosciWlasciwosciEnum>
        {
            WartosciWlasciwosciEnum.MALACHIT60, WartosciWlasciwosciEnum.MALACHIT80, WartosciWlasciwosciEnum.MALACHIT100, WartosciWlasciwosciEnum.MALACHIT120,
            WartosciWlasciwosciEnum.Trawertyn,
            WartosciWlasciwosciEnum.BerylAL, WartosciWlasciwosciEnum.MalachitAL100, WartosciWlasciwosciEnum.MalachitAL140,  WartosciWlasciwosciEnum.TrawertynAL200, WartosciWlasciwosciEnum.TrawertynAL400
        };
        /// <summary>
        /// All eighteen values of the two lists above, in a different order.
        /// </summary>
        public static List<WartosciWlasciwosciEnum> ListaWzorowZKoloremCeownikow = new List<WartosciWlasciwosciEnum> {
            WartosciWlasciwosciEnum.MALACHIT60, WartosciWlasciwosciEnum.MALACHIT80, WartosciWlasciwosciEnum.MALACHIT100, WartosciWlasciwosciEnum.MALACHIT120, WartosciWlasciwosciEnum.MOF1F, WartosciWlasciwosciEnum.MOF2F,
            WartosciWlasciwosciEnum.MOF1G, WartosciWlasciwosciEnum.MOF2G, WartosciWlasciwosciEnum.Trawertyn, WartosciWlasciwosciEnum.TrawertynMX, WartosciWlasciwosciEnum.TrawertynPlus, WartosciWlasciwosciEnum.TrawertynMXPlus,
            WartosciWlasciwosciEnum.KWARC, WartosciWlasciwosciEnum.MalachitAL100, WartosciWlasciwosciEnum.MalachitAL140, WartosciWlasciwosciEnum.TrawertynAL200, WartosciWlasciwosciEnum.TrawertynAL400, WartosciWlasciwosciEnum.BerylAL
        };
        /// <summary>
        /// The four MOF values, a subset of ListaWzorowONiezmiennejIloscProfiliCeownikow.
        /// </summary>
        public static List<WartosciWlasciwosciEnum> ListaWzorowKtorymKopiowacKolor = new List<WartosciWlasciwosciEnum>
        {
            WartosciWlasciwosciEnum.MOF1F, WartosciWlasciwosciEnum.MOF2F, WartosciWlasciwosciEnum.MOF1G, WartosciWlasciwosciEnum.MOF2G
        };
        /// <summary>
        /// Twelve values: ListaWzorowZKoloremCeownikow without the four MOF values of
        /// ListaWzorowKtorymKopiowacKolor and without TrawertynPlus and TrawertynMXPlus, so no
        /// value is in both this list and ListaWzorowKtorymKopiowacKolor.
        /// </summary>
        public static List<WartosciWlasciwosciEnum> ListaWzorowGlownyKolorCeownikowBRAK = new List<WartosciWlasciwosciEnum>
        {
            WartosciWlasciwosciEnum.MALACHIT60, WartosciWlasciwosciEnum.MALACHIT80, WartosciWlasciwosciEnum.MALACHIT100, WartosciWlasciwosciEnum.MALACHIT120, WartosciWlasciwosciEnum.Trawertyn,
            WartosciWlasciwosciEnum.TrawertynMX, WartosciWlasciwosciEnum.KWARC, WartosciWlasciwosciEnum.MalachitAL100, WartosciWlasciwosciEnum.MalachitAL140, 
            WartosciWlasciwosciEnum.TrawertynAL200, WartosciWlasciwosciEnum.TrawertynAL400, WartosciWlasciwosciEnum.BerylAL
        };
    }
}
