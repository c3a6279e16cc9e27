using System;
using System.Windows;

namespace ObleTix
{
    /// <summary>
    /// Angle conversion and double comparison with a fixed absolute tolerance.
    /// </summary>
    public static class MathUtils
    {
        /// <summary>
        /// Konwersja stopni na radiany
        /// </summary>
        /// <param name="katStopnie">Kąt w stopniach</param>
        /// <returns>Kąt w radianach</returns>
        public static Double StopnieNaRadiany(double katStopnie)
        {
            // The factor is pi / 180, so 90 degrees gives about 1.5708 radians.
            return katStopnie * 0.017453292519943295;
        }

        /// <summary>
        /// Konwersja radianów na stopnie
        /// </summary>
        /// <param name="katRadiany">Kąt w radianach</param>
        /// <returns>Kąt w stopniach</returns>
        public static Double RadianyNaStopnie(double katRadiany)
        {
            // The factor is 180 / pi, so pi radians gives 180 degrees.
            return katRadiany * 57.29577951308232;
        }

        /// <summary>
        /// Porównywanie zmiennej typu double z uwzględnieniem błędu zaokrąglenia
        /// </summary>
        /// <param name="val1">Pierwsza zmienna</param>
        /// <param name="val2">Druga zmienna</param>
        /// <returns>True, gdy zmienne są sobie równe</returns>
        public static bool IsAlmostEqual(double val1, double val2)
        {
            // Exact equality is checked first so equal infinities also count as equal, since their
            // difference is NaN.
            if (val1 == val2)
                return true;
            else
            {
                // Fixed absolute tolerance of 1e-6, so 1.0000005 equals 1.0; it does not scale
                // with magnitude.
                if (Math.Abs(val1 - val2) < 0.000001)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when val1 is below val2 or within the 1e-6 tolerance of it.
        /// </summary>
        public static bool IsLessOrAlmostEqual(double val1, double val2)
        {
            if (val1 < val2)
                return true;

            return IsAlmostEqual(val1, val2);
        }

        public static bool IsMoreOrAlmostEqual(double val1, double val2)
        {
            if (val1 > val2)
                return true;

            return IsAlmostEqual(val1, val2);
        }
    }
}
