/*
 * Supplies one part of the partial Zawias class: a method that returns a hard-coded drawing as a
 * list of ObiektRysunku made of Linia and Luk objects. Nothing is computed or read from state.
 * Every coordinate is a literal, so changing the shape means editing the numbers here and keeping
 * the ends of neighbouring segments and arcs in agreement.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {
		/// <summary>
		/// Returns a new list on each call, so a caller can change or transform the entries without
		/// affecting later calls. Takes no parameters and reads no fields. The drawing spans about
		/// -51.7 to 86.9 in x and -69.6 to 69.6 in y, and each Linia is built from two points and
		/// false. Shapes are laid out as mirror pairs across y = 0, for example the edges at y =
		/// 13.5 and y = -13.5 running between x ≈ 28.129 and x ≈ 62.871. Ends that should meet can
		/// differ in the tenth decimal place, such as 25.9040820577356 and 25.904082057697, so
		/// comparing them exactly would not join them.
		/// </summary>
		private List<ObiektRysunku> GetObiektyGraficzne_M20_90_Stopa_80()
		{
			// Each Luk gets three points and four numbers. The first point lies at the fourth
			// argument's distance from the other two, and the next two numbers are the angles of
			// those two points about the first point, in radians. The last number is the sweep
			// from the first angle to the second. For the first Luk, (25.904 - 45.5, -10) =
			// (-19.6, -10) has length sqrt(384.16 + 100) = 22 and angle atan2(-10, -19.6) + 2π ≈
			// 3.613, giving a sweep of 3.802 - 3.613 ≈ 0.189. When the second angle wraps past
			// zero, 2π is added, as in 0.661 - 5.623 + 2π ≈ 1.321. The long segments at x = 45.5
			// and y ≈ 0 cross at (45.5, 0), the point shared by the first three arcs.
			return new List<ObiektRysunku>{
		new Linia(new System.Windows.Point(12.9999999999418, -9.99999999999955), new System.Windows.Point(25.9040820577356, -9.99999999999955), false),
		new Linia(new System.Windows.Point(24.5, -9.99999999999909), new System.Windows.Point(24.5, 10.0000000000009), false),
		new Linia(new System.Windows.Point(25.9040820577356, 10.0000000000009), new System.Windows.Point(12.9999999999418, 10.0000000000009), false),
		new Linia(new System.Windows.Point(0, 10.0000000000005), new System.Windows.Point(-33, 10.0000000000005), false),
		new Linia(new System.Windows.Point(-35.5, 7.50000000000091), new System.Windows.Point(-35.5, -7.49999999999909), false),
		new Linia(new System.Windows.Point(-33, 10.0000000000009), new System.Windows.Point(-33, -9.99999999999909), false),
		new Linia(new System.Windows.Point(14.5, 10.0000000000009), new System.Windows.Point(14.5, -9.99999999999909), false),
		new Linia(new System.Windows.Point(17, 10.0000000000009), new System.Windows.Point(17, -9.99999999999909), false),
		new Linia(new System.Windows.Point(19.5, 10.0000000000009), new System.Windows.Point(19.5, -9.99999999999909), false),
		new Linia(new System.Windows.Point(22, 10.0000000000009), new System.Windows.Point(22, -9.99999999999909), false),
		new Linia(new System.Windows.Point(24.5, 10.0000000000009), new System.Windows.Point(24.5, -9.99999999999909), false),
		new Linia(new System.Windows.Point(-35.5, -7.49999999999909), new System.Windows.Point(-33, -9.99999999999909), false),
		new Linia(new System.Windows.Point(-35.5, 7.50000000000091), new System.Windows.Point(-33, 10.0000000000009), false),
		new Linia(new System.Windows.Point(56.5, 19.5000000000009), new System.Windows.Point(56.5, 18.0000000000009), false),
		new Linia(new System.Windows.Point(56.5, -17.9999999999991), new System.Windows.Point(56.5, -19.4999999999991), false),
		new Linia(new System.Windows.Point(61.5, 18.0000000000009), new System.Windows.Point(61.5, 13.5000000000009), false),
		new Linia(new System.Windows.Point(61.5, -13.4999999999991), new System.Windows.Point(61.5, -17.9999999999991), false),
		new Linia(new System.Windows.Point(34.5, 19.5000000000009), new System.Windows.Point(34.5, 18.0000000000009), false),
		new Linia(new System.Windows.Point(34.5, -17.9999999999991), new System.Windows.Point(34.5, -19.4999999999991), false),
		new Linia(new System.Windows.Point(29.5, 18.0000000000009), new System.Windows.Point(29.5, 13.5000000000009), false),
		new Linia(new System.Windows.Point(29.5, -13.4999999999991), new System.Windows.Point(29.5, -17.9999999999991), false),
		new Linia(new System.Windows.Point(62.8709527660394, -13.4999999999991), new System.Windows.Point(28.1290472339606, -13.4999999999991), false),
		new Linia(new System.Windows.Point(61.5, -17.9999999999991), new System.Windows.Point(29.5, -17.9999999999991), false),
		new Linia(new System.Windows.Point(28.1290472339606, 13.5000000000009), new System.Windows.Point(62.8709527660394, 13.5000000000009), false),
		new Linia(new System.Windows.Point(29.5, 18.0000000000009), new System.Windows.Point(61.5, 18.0000000000009), false),
		new Linia(new System.Windows.Point(56.5, -19.4999999999991), new System.Windows.Point(34.5, -19.4999999999991), false),
		new Linia(new System.Windows.Point(34.5, 19.5000000000009), new System.Windows.Point(56.5, 19.5000000000009), false),
		new Luk(new System.Windows.Point(45.5, 9.09494701772928E-13), new System.Windows.Point(25.904082057697, -9.99999999992553), new System.Windows.Point(28.129047233889, -13.499999999908), 22, 3.61345449086568, 3.80225043770111, 0.188795946835425),
		new Luk(new System.Windows.Point(45.5, 9.09494701772928E-13), new System.Windows.Point(28.129047233889, 13.4999999999098), new System.Windows.Point(25.904082057697, 9.99999999992736), 22, 2.48093486947848, 2.6697308163139, 0.188795946835425),
		new Luk(new System.Windows.Point(45.5, 9.09494701772928E-13), new System.Windows.Point(62.870952766111, -13.499999999908), new System.Windows.Point(62.870952766111, 13.4999999999099), 22, 5.62252752306827, 0.660657784111313, 1.32131556822263),
		new Linia(new System.Windows.Point(36.3348486100876, 13.5000000000009), new System.Windows.Point(36.3348486100876, -13.4999999999991), false),
		new Linia(new System.Windows.Point(54.6651513899124, 13.5000000000009), new System.Windows.Point(54.6651513899124, -13.4999999999991), false),
		new Linia(new System.Windows.Point(25.9040820577356, -9.99999999999955), new System.Windows.Point(25.9040820577356, 10.0000000000005), false),
		new Linia(new System.Windows.Point(0, -48.5), new System.Windows.Point(0, 48.5), false),
		new Linia(new System.Windows.Point(0, 48.5), new System.Windows.Point(4, 48.5), false),
		new Linia(new System.Windows.Point(4, 48.5), new System.Windows.Point(4, -48.5), false),
		new Linia(new System.Windows.Point(4, -48.5), new System.Windows.Point(0, -48.5), false),
		new Linia(new System.Windows.Point(4, -21), new System.Windows.Point(4, 21), false),
		new Linia(new System.Windows.Point(12.9999999999418, -12.8571428572195), new System.Windows.Point(12.9999999999418, 12.8571428572195), false),
		new Linia(new System.Windows.Point(11.7142857142608, -17.3571428572072), new System.Windows.Point(5.28571428566647, -17.3571428572072), false),
		new Linia(new System.Windows.Point(11.7142857142608, 17.3571428572068), new System.Windows.Point(5.28571428566647, 17.3571428572068), false),
		new Luk(new System.Windows.Point(31.8035714286234, 0), new System.Windows.Point(5.28571428566715, 8.35714285717025), new System.Windows.Point(5.28571428566715, -8.35714285717025), 27.8035714286742, 2.83629399679939, 3.44689131038019, 0.610597313580797),
		new Luk(new System.Windows.Point(-14.803571429482, 0), new System.Windows.Point(11.7142857142444, -8.35714285722002), new System.Windows.Point(11.7142857142444, 8.35714285722001), 27.8035714294236, 5.97788665039581, 0.30529865678378, 0.61059731356756),
		new Luk(new System.Windows.Point(4.48214285695576, 12.8571428572195), new System.Windows.Point(11.7142857142462, 8.35714285721968), new System.Windows.Point(11.7142857142558, 17.357142857204), 8.51785714298239, 5.72658598917854, 0.556599317998931, 1.11319863599998),
		new Linia(new System.Windows.Point(11.7142857142608, 8.35714285717404), new System.Windows.Point(5.28571428566647, 8.35714285717404), false),
		new Luk(new System.Windows.Point(12.5178571429569, 12.8571428572195), new System.Windows.Point(5.28571428566819, 17.3571428572221), new System.Windows.Point(5.28571428567166, 8.3571428572113), 8.51785714298239, 2.58499333558836, 3.698191971592, 1.11319863600365),
		new Linia(new System.Windows.Point(11.7142857142608, -17.3571428572072), new System.Windows.Point(5.28571428566647, -17.3571428572072), false),
		new Luk(new System.Windows.Point(4.48214285695576, -12.8571428572195), new System.Windows.Point(11.7142857142558, -17.357142857204), new System.Windows.Point(11.7142857142462, -8.35714285721968), 8.51785714298239, 5.72658598918065, 0.556599318001051, 1.11319863599998),
		new Linia(new System.Windows.Point(11.7142857142608, -8.35714285717404), new System.Windows.Point(5.28571428566647, -8.35714285717404), false),
		new Luk(new System.Windows.Point(12.5178571429569, -12.8571428572195), new System.Windows.Point(5.28571428567167, -8.3571428572113), new System.Windows.Point(5.28571428566819, -17.3571428572221), 8.51785714298239, 2.58499333558758, 3.69819197159123, 1.11319863600365),
		new Linia(new System.Windows.Point(30, -27.9999999999982), new System.Windows.Point(80, -27.9999999999982), false),
		new Linia(new System.Windows.Point(30, -19.9999999999982), new System.Windows.Point(75.5, -19.9999999999982), false),
		new Linia(new System.Windows.Point(80, -27.9999999999982), new System.Windows.Point(80, 28.0000000000018), false),
		new Linia(new System.Windows.Point(75.5, -19.9999999999982), new System.Windows.Point(75.5, 20.0000000000018), false),
		new Linia(new System.Windows.Point(80, 28.0000000000018), new System.Windows.Point(30, 28.0000000000018), false),
		new Linia(new System.Windows.Point(75.5, 20.0000000000018), new System.Windows.Point(30, 20.0000000000018), false),
		new Linia(new System.Windows.Point(30, 28.0000000000018), new System.Windows.Point(30, 20.0000000000018), false),
		new Linia(new System.Windows.Point(30, -19.9999999999982), new System.Windows.Point(30, -27.9999999999982), false),
		new Linia(new System.Windows.Point(45.5, -69.5999999999981), new System.Windows.Point(45.5, 69.6000000000013), false),
		new Linia(new System.Windows.Point(86.8999999999942, 1.81898940354586E-12), new System.Windows.Point(-51.6999999999971, -1.81898940354586E-12), false),
		new Linia(new System.Windows.Point(60.5, -27.9999999999982), new System.Windows.Point(30.5, -27.9999999999982), false),
		new Linia(new System.Windows.Point(30.5, -27.9999999999982), new System.Windows.Point(30.5, -30.9999999999982), false),
		new Linia(new System.Windows.Point(30.5, -30.9999999999982), new System.Windows.Point(60.5, -30.9999999999982), false),
		new Linia(new System.Windows.Point(60.5, -30.9999999999982), new System.Windows.Point(60.5, -27.9999999999982), false),
		new Linia(new System.Windows.Point(60.5, 31.0000000000018), new System.Windows.Point(30.5, 31.0000000000018), false),
		new Linia(new System.Windows.Point(30.5, 31.0000000000018), new System.Windows.Point(30.5, 28.0000000000018), false),
		new Linia(new System.Windows.Point(30.5, 28.0000000000018), new System.Windows.Point(60.5, 28.0000000000018), false),
		new Linia(new System.Windows.Point(60.5, 28.0000000000018), new System.Windows.Point(60.5, 31.0000000000018), false),
		new Linia(new System.Windows.Point(30.5, -30.9999999999982), new System.Windows.Point(60.5, -30.9999999999982), false),
		new Linia(new System.Windows.Point(30.5, -46.4999999999982), new System.Windows.Point(60.5, -46.4999999999982), false),
		new Linia(new System.Windows.Point(30.5, -46.4999999999982), new System.Windows.Point(30.5, -30.9999999999982), false),
		new Linia(new System.Windows.Point(60.5, -46.4999999999982), new System.Windows.Point(60.5, -30.9999999999982), false),
		new Luk(new System.Windows.Point(45.5, -46.4999999999982), new System.Windows.Point(34, -46.4999999999982), new System.Windows.Point(57, -46.4999999999982), 11.5, 3.14159265358979, 0, 3.14159265358979),
		new Linia(new System.Windows.Point(30.5, 31.0000000000018), new System.Windows.Point(60.5, 31.0000000000018), false),
		new Linia(new System.Windows.Point(30.5, 46.5000000000018), new System.Windows.Point(60.5, 46.5000000000018), false),
		new Linia(new System.Windows.Point(30.5, 46.5000000000018), new System.Windows.Point(30.5, 31.0000000000018), false),
		new Linia(new System.Windows.Point(60.5, 46.5000000000018), new System.Windows.Point(60.5, 31.0000000000018), false),
		new Luk(new System.Windows.Point(45.5, 46.5000000000018), new System.Windows.Point(57, 46.5000000000018), new System.Windows.Point(34, 46.5000000000018), 11.5, 0, 3.14159265358979, 3.14159265358979),
		new Linia(new System.Windows.Point(-33, -9.99999999999955), new System.Windows.Point(0, -9.99999999999955), false)};
		}
	}
}
