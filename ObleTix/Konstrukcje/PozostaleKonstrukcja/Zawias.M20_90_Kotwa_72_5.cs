/*
 * Builds one fixed outline for Zawias from straight Rysunek.Linia segments and Rysunek.Luk arcs.
 * Every coordinate is a literal, so the result depends on no argument, field or shared state. The
 * shape sits in its own local frame and is largely mirrored about the horizontal axis y = 0: most
 * segments at some y have a twin at -y, and one long Linia runs along y ≈ 0 from x = 79.4 to x =
 * -59.2.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {

        /// <summary>
        /// Being private, it can only be called from inside Zawias, and it takes no arguments. Each
        /// call creates a new list and new shape objects, so a caller that edits the returned list
        /// or its entries leaves later calls unaffected. The list keeps the initializer's order
        /// exactly, since nothing sorts or merges the entries. Every Linia passes false as its
        /// third argument.
        /// </summary>
        private List<Rysunek.ObiektRysunku> GetObiektyGraficzne_M20_90_Kotwa_72_5()
        {
            // Corners shared by two segments use identical literals, so moving a corner means
            // changing the same value in every entry that touches it. For example,
            // 72.5000000000437, -27.9999999999982 ends the first Linia and starts the third. In
            // each Luk, the second and third points lie at the given radius from the first point.
            // For the arc around (38, 0) with radius 22, the point (55.371, -13.5) is sqrt(17.371²
            // + 13.5²) ≈ 22 away. Its first angle, 5.6225, is atan2(-13.5, 17.371) + 2π, which is
            // the direction of that point from (38, 0). The last number is the second angle minus
            // the first, plus 2π when the difference would be negative: 0.6607 − 5.6225 + 2π ≈
            // 1.3213. The same rule gives the half-circle arcs of radius 11.5: π − 0 = π for the
            // one ending at angle 0 from π, and 0 − π + 2π = π for its mirror.
            return new List<Rysunek.ObiektRysunku>
            {
                new Rysunek.Linia(new Point(22.5000000000437, -27.9999999999982), new Point(72.5000000000437, -27.9999999999982), false),
                new Rysunek.Linia(new Point(22.5000000000437, -19.9999999999982), new Point(68.0000000000437, -19.9999999999982), false),
                new Rysunek.Linia(new Point(72.5000000000437, -27.9999999999982), new Point(72.5000000000437, 28.0000000000018), false),
                new Rysunek.Linia(new Point(68.0000000000437, -19.9999999999982), new Point(68.0000000000437, 20.0000000000018), false),
                new Rysunek.Linia(new Point(72.5000000000437, 28.0000000000018), new Point(22.5000000000437, 28.0000000000018), false),
                new Rysunek.Linia(new Point(68.0000000000437, 20.0000000000018), new Point(22.5000000000437, 20.0000000000018), false),
                new Rysunek.Linia(new Point(22.5000000000437, 28.0000000000018), new Point(22.5000000000437, 20.0000000000018), false),
                new Rysunek.Linia(new Point(22.5000000000437, -19.9999999999982), new Point(22.5000000000437, -27.9999999999982), false),
                new Rysunek.Linia(new Point(79.4000000000378, 1.8189894035458565E-12), new Point(-59.199999999953434, -1.8189894035458565E-12), false),
                new Rysunek.Linia(new Point(53.0000000000437, -27.9999999999982), new Point(23.0000000000437, -27.9999999999982), false),
                new Rysunek.Linia(new Point(23.0000000000437, -27.9999999999982), new Point(23.0000000000437, -30.9999999999982), false),
                new Rysunek.Linia(new Point(23.0000000000437, -30.9999999999982), new Point(53.0000000000437, -30.9999999999982), false),
                new Rysunek.Linia(new Point(53.0000000000437, -30.9999999999982), new Point(53.0000000000437, -27.9999999999982), false),
                new Rysunek.Linia(new Point(53.0000000000437, 31.0000000000018), new Point(23.0000000000437, 31.0000000000018), false),
                new Rysunek.Linia(new Point(23.0000000000437, 31.0000000000018), new Point(23.0000000000437, 28.0000000000018), false),
                new Rysunek.Linia(new Point(23.0000000000437, 28.0000000000018), new Point(53.0000000000437, 28.0000000000018), false),
                new Rysunek.Linia(new Point(53.0000000000437, 28.0000000000018), new Point(53.0000000000437, 31.0000000000018), false),
                new Rysunek.Linia(new Point(23.0000000000437, -30.9999999999982), new Point(53.0000000000437, -30.9999999999982), false),
                new Rysunek.Linia(new Point(23.0000000000437, -46.4999999999982), new Point(53.0000000000437, -46.4999999999982), false),
                new Rysunek.Linia(new Point(23.0000000000437, -46.4999999999982), new Point(23.0000000000437, -30.9999999999982), false),
                new Rysunek.Linia(new Point(53.0000000000437, -46.4999999999982), new Point(53.0000000000437, -30.9999999999982), false),
                new Rysunek.Luk(new Point(38.0000000000437, -46.4999999999982), new Point(26.5000000000437, -46.4999999999982), new Point(49.5000000000437, -46.4999999999982), 11.5, Math.PI, 0, Math.PI),
                new Rysunek.Linia(new Point(23.0000000000437, 31.0000000000018), new Point(53.0000000000437, 31.0000000000018), false),
                new Rysunek.Linia(new Point(23.0000000000437, 46.5000000000018), new Point(53.0000000000437, 46.5000000000018), false),
                new Rysunek.Linia(new Point(23.0000000000437, 46.5000000000018), new Point(23.0000000000437, 31.0000000000018), false),
                new Rysunek.Linia(new Point(53.0000000000437, 46.5000000000018), new Point(53.0000000000437, 31.0000000000018), false),
                new Rysunek.Luk(new Point(38.0000000000437, 46.5000000000018), new Point(49.5000000000437, 46.5000000000018), new Point(26.5000000000437, 46.5000000000018), 11.5, 0, Math.PI, Math.PI),
                new Rysunek.Linia(new Point(-40.4999999999563, -10), new Point(-9.09494701772928E-13, -9.99999999999943), false),
                new Rysunek.Linia(new Point(8.99999999998545, -10), new Point(18.4040820577793, -10), false),
                new Rysunek.Linia(new Point(17.0000000000437, -10), new Point(17.0000000000437, 10), false),
                new Rysunek.Linia(new Point(18.4040820577793, 10), new Point(8.99999999998545, 10), false),
                new Rysunek.Linia(new Point(-9.09494701772928E-13, 10), new Point(-40.4999999999563, 10), false),
                new Rysunek.Linia(new Point(-42.9999999999563, 7.5), new Point(-42.9999999999563, -7.5), false),
                new Rysunek.Linia(new Point(-40.4999999999563, 10), new Point(-40.4999999999563, -10), false),
                new Rysunek.Linia(new Point(12.0000000000437, 10), new Point(12.0000000000437, -10), false),
                new Rysunek.Linia(new Point(14.5000000000437, 10), new Point(14.5000000000437, -10), false),
                new Rysunek.Linia(new Point(17.0000000000437, 10), new Point(17.0000000000437, -10), false),
                new Rysunek.Linia(new Point(-42.9999999999563, -7.5), new Point(-40.4999999999563, -10), false),
                new Rysunek.Linia(new Point(-42.9999999999563, 7.5), new Point(-40.4999999999563, 10), false),
                new Rysunek.Linia(new Point(49.0000000000437, 19.5), new Point(49.0000000000437, 18), false),
                new Rysunek.Linia(new Point(49.0000000000437, -18), new Point(49.0000000000437, -19.5), false),
                new Rysunek.Linia(new Point(54.0000000000437, 18), new Point(54.0000000000437, 13.5), false),
                new Rysunek.Linia(new Point(54.0000000000437, -13.5), new Point(54.0000000000437, -18), false),
                new Rysunek.Linia(new Point(27.0000000000437, 19.5), new Point(27.0000000000437, 18), false),
                new Rysunek.Linia(new Point(27.0000000000437, -18), new Point(27.0000000000437, -19.5), false),
                new Rysunek.Linia(new Point(22.0000000000437, 18), new Point(22.0000000000437, 13.5), false),
                new Rysunek.Linia(new Point(22.0000000000437, -13.5), new Point(22.0000000000437, -18), false),
                new Rysunek.Linia(new Point(55.3709527660831, -13.5), new Point(20.6290472340042, -13.5), false),
                new Rysunek.Linia(new Point(54.0000000000437, -18), new Point(22.0000000000437, -18), false),
                new Rysunek.Linia(new Point(20.6290472340042, 13.5), new Point(55.3709527660831, 13.5), false),
                new Rysunek.Linia(new Point(22.0000000000437, 18), new Point(54.0000000000437, 18), false),
                new Rysunek.Linia(new Point(49.0000000000437, -19.5), new Point(27.0000000000437, -19.5), false),
                new Rysunek.Linia(new Point(27.0000000000437, 19.5), new Point(49.0000000000437, 19.5), false),
                new Rysunek.Luk(new Point(38.0000000000437, 0), new Point(18.4040820577296, -9.99999999990462), new Point(20.629047233907, -13.4999999998758), 22.0, 3.61345449086457, 3.8022504376992, 0.188795946834634),
                new Rysunek.Luk(new Point(38.0000000000437, 0), new Point(20.629047233907, 13.4999999998759), new Point(18.4040820577296, 9.99999999990462), 22.0, 2.48093486948038, 2.66973081631502, 0.188795946834634),
                new Rysunek.Luk(new Point(38.0000000000437, 0), new Point(55.3709527661804, -13.4999999998759), new Point(55.3709527661804, 13.4999999998758), 22.0, 5.62252752307018, 0.660657784109408, 1.32131556821882),
                new Rysunek.Linia(new Point(28.8348486101313, 13.500000000), new Point(28.8348486101313, -13.500000000), false),
                new Rysunek.Linia(new Point(47.165151389956, 13.500000000), new Point(47.165151389956,-13.500000000), false),
                new Rysunek.Linia(new Point(18.4040820577793, -10), new Point(18.4040820577793, 10), false),
                new Rysunek.Linia(new Point(8.99999999998545, -12.8571428572195), new Point(8.99999999998545, 12.8571428572195), false),
                new Rysunek.Linia(new Point(7.71428571430442, -17.3571428572086), new Point(1.28571428571013, -17.3571428572086), false),
                new Rysunek.Linia(new Point(7.71428571430442, 17.3571428572068), new Point(1.28571428571013, 17.3571428572068), false),
                new Rysunek.Luk(new Point(27.8035714286671, 0), new Point(1.28571428570356, 8.35714285714725), new Point(1.28571428570356, -8.35714285714725), 27.8035714286742,2.83629399680026, 3.44689131037932, 0.610597313579063),
                new Rysunek.Luk(new Point(-18.8035714294383, 0), new Point(7.71428571427399, -8.35714285726465), new Point(7.71428571427399, 8.35714285726464), 27.8035714294236, 5.97788665039412, 0.305298656785463, 0.610597313570926),
                new Rysunek.Luk(new Point(0.482142856999417, 12.8571428572195), new Point(7.7142857142964, 8.35714285723013), new Point(7.7142857143003, 17.3571428572026), 8.51785714298239, 5.72658598917998, 0.556599317998738, 1.11319863599834),
                new Rysunek.Linia(new Point(7.71428571430442, 8.35714285717404), new Point(1.28571428571013, 8.35714285717404), false),
                new Rysunek.Luk(new Point(8.51785714300058, 12.8571428572195), new Point(1.28571428570578, 17.3571428572124), new Point(1.28571428571098, 8.35714285721829), 8.51785714298239, 2.58499333558971, 3.69819197159104, 1.11319863600133),
                new Rysunek.Linia(new Point(7.71428571430442, -17.3571428572086), new Point(1.28571428571013, -17.3571428572086), false),
                new Rysunek.Luk(new Point(0.482142856999417, -12.8571428572195), new Point(7.7142857143003, -17.3571428572026), new Point(7.7142857142964, -8.35714285723014), 8.51785714298239, 5.72658598918085, 0.556599317999605, 1.11319863599834),
                new Rysunek.Linia(new Point(7.71428571430442, -8.35714285717404), new Point(1.28571428571013, -8.35714285717404), false),
                new Rysunek.Luk(new Point(8.51785714300058, -12.8571428572195), new Point(1.28571428570578, -8.35714285722664), new Point(1.28571428570577, -17.3571428572124), 8.51785714298239, 2.58499333558971, 3.69819197158988, 1.11319863600017),
            };
        }
    }
}
