/*
 * Helpers that turn text into numbers, points and section parts. Where parsing fails they fall
 * back to 0 or a (0,0) point instead of throwing.
 */
using System;
using System.Windows;

namespace ObleTix
{
    public static class Utils
    {
        /// <summary>
        /// Lowercases and trims before splitting on 'x', so " 60X40 " gives ["60", "40"]. A null
        /// argument throws from ToLower, which sits outside the try.
        /// </summary>
        public static string[] ParsujPrzekroj(string przekroj)
        {

            przekroj = przekroj.ToLower();
            przekroj = przekroj.Trim();

            try
            {
                return przekroj.Split('x');
            }
            catch
            {
                return null;
            }


        }

        public static double ConvertStringToDouble(string wejscie)
        {

            // Both '.' and ',' become the current culture's decimal separator, so "2.5" and "2,5"
            // both parse to 2.5. Unparsable text gives 0.
            double.TryParse(wejscie.Replace(".", System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(",", System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator), out double val);
            return val;
        }

        public static int ConvertStringToInt(string wejscie)
        {
            int.TryParse(wejscie, out int val);
            return val;
        }
        public static Point ConvertStringToPoint(string wejscie)
        {
            Point pkt = new Point(0, 0);

            try
            {
                string[] wspolrzedne;
                wspolrzedne = wejscie.Split(';');
                // Expects "x;y". Null input or fewer than two parts is caught and leaves (0,0).
                pkt = new Point(ConvertStringToDouble(wspolrzedne[0]), ConvertStringToDouble(wspolrzedne[1]));
            }
            catch
            { }

            return pkt;


        }

    }
}
