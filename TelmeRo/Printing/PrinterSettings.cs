using System.Printing;
using System.Windows.Controls;

namespace TelmeRo.Printing
{
	/// <summary>
	/// Klasa zawiera kilka metod i właściwości związanych z drukowaniem na drukarce
	/// </summary>
	public class PrinterSettings
	{
		public PrintDialog printDialog;

		public double xMin { get; set; }
		public double yMin { get; set; }

		public double xMax { get; set; }
		public double yMax { get; set; }
		
		/// <summary>
		/// Szerokość strony
		/// </summary>
		public double pageWidth { get; set; }
		/// <summary>
		/// Wysokość strony
		/// </summary>
		public double pageHeight { get; set; }
		/// <summary>
		/// Margines na numer strony dla stron
		/// </summary>
		public double marginForPageNumber = 17;

		/// <summary>
		/// Metoda ustawia właściwości X min, Y min, X max i Y max
		/// </summary>
		public void SetXYMinMax()
		{
			// Without a dialog or a print queue the four limits and page sizes keep their previous
			// values, so callers may read zeros.
			if (printDialog == null || printDialog.PrintQueue == null)
			{
				return;
			}

			var printCapabilities = printDialog.PrintQueue.GetPrintCapabilities();
            // When the default capabilities carry no imageable area, the capabilities for the
            // dialog's current print ticket are asked instead.
            PageImageableArea pageImageableArea = printCapabilities.PageImageableArea ?? printDialog.PrintQueue.GetPrintCapabilities(printDialog.PrintTicket).PageImageableArea;
			
			//Ustawienie wartości minimalnych i maksymalnych dla aktualnego rozmiaru strony
			xMin = pageImageableArea.OriginWidth;
			yMin = pageImageableArea.OriginHeight;
			xMax = pageImageableArea.ExtentWidth;
			yMax = pageImageableArea.ExtentHeight;
			pageWidth = printDialog.PrintableAreaWidth;
			pageHeight = printDialog.PrintableAreaHeight;
		}

		/// <summary>
		/// Width defaults to the full extent; pass true to reserve marginForPageNumber, e.g. 800 -
		/// 17 = 783.
		/// </summary>
		public double GetPageWidthPortrait(bool uwzglednijNumerStrony = false)
		{
			if (!uwzglednijNumerStrony)
			{
				return xMax;
			}
			else
			{
				return xMax - marginForPageNumber;
			}
		}

		/// <summary>
		/// Unlike the width, the height reserves the page-number margin by default, e.g. 1100 - 17
		/// = 1083.
		/// </summary>
		public double GetPageHeightPortrait(bool uwzglednijNumerStrony = true)
		{
			if (!uwzglednijNumerStrony)
			{
				return yMax;
			}
			else
			{
				return yMax - marginForPageNumber;
			}
		}
	}
}
