/*
 * Gives the WPF Point a sentinel empty value of (-1, -1), plus equality by coordinates.
 */
using System.Windows;

namespace TelmeRo.SystemExtension
{
    public static class PointExtension
    {
        public static Point GetEmpty(this Point point)
        {
            // Point is a struct, so only this copy changes, and the caller must use the returned
            // value.
            point.X = -1;
            point.Y = -1;

            return point;
        }

        public static bool IsEmpty(this Point point)
        {
            // Either coordinate at -1 counts as empty, so (-1, 5) is empty too.
            return (point.X == -1 || point.Y == -1);
        }

        public static bool Identyczny(this Point p1, Point p2)
        {
            // Compares the two doubles exactly, with no tolerance.
            return p1.X == p2.X && p1.Y == p2.Y;
        }
    }
}
