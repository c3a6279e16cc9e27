using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows.Controls;

namespace TelmeRo.Printing
{
	public class SystemPrintMethods
	{
		/// <summary>
		/// Metoda zwraca listę dostępnych drukarek w systemie
		/// </summary>
		/// <returns></returns>
		public static List<string> ListaDostepnychDrukarek()
		{
			// Returns an empty list rather than throwing when no usable printer exists.
			if (!IsAnyPrinterInstalled())
			{
				return new List<string>();
			}

			var printServer = new LocalPrintServer();
			return printServer.GetPrintQueues(
				new[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections })
				.Select(v => v.Name).ToList();
		}

		/// <summary>
		/// Metoda zwraca nazwę domyślej drukarki w systemie
		/// </summary>
		/// <returns></returns>
		public static string DefaultPrinter()
		{
			if (!IsAnyPrinterInstalled())
			{
				// Callers get an empty name, never null, when no printer is usable.
				return string.Empty;
			}

			return LocalPrintServer.GetDefaultPrintQueue().Name;
		}

		/// <summary>
		/// Metoda sprawdza czy jakakolwiek drukarka jest dostępna w systemie
		/// </summary>
		/// <returns></returns>
		public static bool IsAnyPrinterInstalled()
		{
			var localPrintServer = new LocalPrintServer();
			var localPrinterCollection = localPrintServer.GetPrintQueues(
				new[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections });

			if (localPrinterCollection == null || localPrinterCollection.Count() == 0)
			{
				return false;
			}

			// A queue can be listed yet fail on capability lookup, so a printer counts only if the
			// default dialog can read its imageable area; any exception means none.
			try
			{
				var dialog = new PrintDialog();
				_ = dialog.PrintQueue.GetPrintCapabilities().PageImageableArea;
			}
			catch
			{
				return false;
			}

			return true;
		}
	}
}
