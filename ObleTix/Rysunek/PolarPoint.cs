using System;

namespace ObleTix.Rysunek
{
    /// <summary>
    /// Punkt we współrzędnych biegunowych: promień i kąt w stopniach liczony od osi X. X i Y to
    /// jego współrzędne kartezjańskie względem bieguna, np. (10, 90°) daje X = 0, Y = 10.
    /// </summary>
    public struct PolarPoint
    {
        public PolarPoint(double promien, double katStopnie)
        {
            double katRadiany = MathUtils.StopnieNaRadiany(katStopnie);
            X = promien * Math.Cos(katRadiany);
            Y = promien * Math.Sin(katRadiany);
        }

        public double X { get; }

        public double Y { get; }
    }
}
