/*
 * Finds how many evenly spaced bars fit across a width, and at which spacing, so that the equal
 * distance from each edge to the outer bar stays within a range. The constructor builds the
 * candidate spacings: the standard one plus and minus each whole step up to the tolerance.
 * SetWidth must be called before the getters; it recalculates count and spacing through calculate.
 * The standard spacing wins when its edge distance is in range. Otherwise the acceptable candidate
 * with the smallest edge distance wins, and failing that the spacing is stretched so both margins
 * equal the minimum.
 */
using System;
using System.Collections.Generic;
using System.Linq;



namespace ObleTix.Wzory
{
    public class VerticalSpacing
    {

        readonly double _spacingToFirstMax;
        readonly double _spacingToFirstMin;
        readonly List<double> _avaliableSpacings;
        readonly double _standardSpacing;
        /// <summary>
        /// Stays 0 until a width is stored, and the getters throw while it is 0.
        /// </summary>
        double _width = 0;

        int _calculatedBars = 0;
        double _calculatedSpacing = 0;

        public void SetWidth(double width)
        {

            // Rejects a width that cannot hold the minimum margin on both sides; a minimum of 50
            // needs a width of at least 100.
            if(width - 2 * _spacingToFirstMin < 0)
            {
                throw new ArgumentException("Podana szerokość jest mniejsza niż odległość do pierwszego pręta");
            }

            _width = width;
            calculate();
        }

        public double BarSpacing
        {
            get
            {
                if (_width == 0)
                    throw new InvalidOperationException("SetWidth must be called first");
                return _calculatedSpacing;
            }
        }

        public int BarCount
        {
            get
            {
                if (_width == 0)
                    throw new InvalidOperationException("SetWidth must be called first");

                return _calculatedBars;
            }
        }

        public double SpacingToFirstBar
        {
            get
            {
                if (_width == 0)
                    throw new InvalidOperationException("SetWidth must be called first");

                // For example, a width of 1000 with 10 bars at 100 gives 50 per side.
                return (_width - (_calculatedBars - 1) * _calculatedSpacing) / 2;
            }
        }

        /// <summary>
        /// Class constructor
        /// 
        /// </summary>
        /// <param name="spacingToFirstMin">Minimum spacing from edge to the first bar</param>
        /// <param name="spacingToFirstMax">Maximum spacing from edge to the first bar</param>
        /// <param name="standardSpacing">Preffered space between bars</param>
        /// <param name="spacingTolerance">
        /// Tolerance factor that allows to have spacing that is certain amount of milimiters smaller/bigger
        /// than standardSpacing. 
        /// </param>
        public VerticalSpacing(
            double spacingToFirstMin, 
            double spacingToFirstMax,
            double standardSpacing,
            int spacingTolerance = 2
            )
        {
            if (spacingToFirstMin > spacingToFirstMax)
            {
                throw new ArgumentException("spacingToFirstMax must be equal to or greather than spacingToFirstMin");
            }

            if (standardSpacing <= 0)
            {
                throw new ArgumentException("standardSpacing must be a positive number");
            }

            if (spacingTolerance < 0)
            {
                throw new ArgumentException("spacingTolerance cannot be less than 0");
            }

            _standardSpacing = standardSpacing;
            _spacingToFirstMax = spacingToFirstMax;
            _spacingToFirstMin = spacingToFirstMin;
            _avaliableSpacings = new List<double> { standardSpacing };

            // For example, standard 100 with tolerance 2 gives 100, 101, 99, 102 and 98.
            for (int i = 1; i <= spacingTolerance; i++)
            {
                _avaliableSpacings.Add(standardSpacing + i);
                _avaliableSpacings.Add(standardSpacing - i);
            }
        }

        private bool isSpacingToFirstBarCorrect(double spacingToFirst)
        {
            return spacingToFirst <= _spacingToFirstMax && spacingToFirst >= _spacingToFirstMin;
        }

        private void calculate()
        {
            var acceptable = _avaliableSpacings
                .Where(s => isSpacingToFirstBarCorrect(calcSpacingToFirst(s)));

            if (acceptable.Contains(_standardSpacing))
            {
                _calculatedSpacing = _standardSpacing;
                _calculatedBars = calcBarCount(_standardSpacing);
                return;
            }
            else if (acceptable.Count() > 0)
            {
                // Among the acceptable spacings, the one with the smallest edge distance wins.
                _calculatedSpacing = acceptable
                    .OrderBy(s => calcSpacingToFirst(s))
                    .First();
                _calculatedBars = calcBarCount(_calculatedSpacing);
                return;
            }

            // No spacing fits: as many bars as the smallest spacing allows (at least two), spaced
            // exactly so both margins equal the minimum; e.g. width 1000, margin 50, smallest 98
            // gives 10 bars at 100.
            _calculatedBars = Math.Max(calcBarCount(_avaliableSpacings.Min()), 2);
            _calculatedSpacing = (_width - 2 * _spacingToFirstMin) / (_calculatedBars - 1);
        }

        /// <summary>
        /// For example, width 1000, minimum 50 and spacing 99 give 10 bars and an edge distance of
        /// (1000 - 891) / 2 = 54.5.
        /// </summary>
        private double calcSpacingToFirst(double spacing)
        {
            int barCount = calcBarCount(spacing);
            return (_width - (barCount - 1) * spacing) / 2;
        }

        private int calcBarCount(double spacing)
        {
            // As many spacings as fit after both minimum margins, plus one bar; for example, (1000
            // - 100) / 100 gives 9, so 10 bars.
            return (int)Math.Floor((_width - 2 * _spacingToFirstMin) / spacing) + 1;
        }
        
    }

}
