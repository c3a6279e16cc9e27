using System;

namespace TelmeRo.Extensions.Double
{
    public static class DoubleExtenstions
    {
        /// <summary>
        /// Zwiększa cenę o stawkę vat.
        /// </summary>
        /// <param name="vat">Podatek vat wyrażony w procentach.</param>
        public static double WithVat(this double value, double vat)
        {
            // Example: 100 with vat 23 gives 100 * 1.23 = 123.
            return value * (1 + vat/100);
        }

        /// <summary>
        /// Redukuje cenę o stawkę vat.
        /// </summary>
        /// <param name="vat">Podatek vat wyrażony w procentach.</param>
        public static double RemoveVat(this double value, double vat)
        {
            // The inverse of WithVat. Example: 123 with vat 23 gives 123 / 1.23 = 100. A vat of
            // -100 divides by zero.
            return value / (1 + vat / 100);
        }

      
    }
}
