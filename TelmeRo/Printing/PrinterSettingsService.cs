/*
 * Builds a WPF PrintDialog, preselecting the named queue on the local print server when a printer
 * name is given. It stores the dialog on the shared settings object and passes that object to the
 * optional callback.
 */
using System.Printing;
using System;
using System.Windows.Controls;

namespace TelmeRo.Printing
{
    public class PrinterSettingsService
    {
        private readonly PrinterSettings printerSettings;

        private readonly PrinterSettingsCallback callback;
        private readonly string defaultPrinter;

        public PrinterSettingsService(PrinterSettings printerSettings, PrinterSettingsCallback callbackDelegate, string defaultPrinter)
        {
            this.defaultPrinter = defaultPrinter;
            // A null argument is replaced with a new instance, so GetPrintDialog can always assign
            // the dialog to it.
            this.printerSettings = printerSettings ?? new PrinterSettings();
            this.callback = callbackDelegate;
        }

        public void GetPrintDialog()
        {
            PrintDialog printDialog = new PrintDialog();
            if (!String.IsNullOrEmpty(defaultPrinter))
            {
                printDialog.PrintQueue = new PrintQueue(new PrintServer(), defaultPrinter);
            }
            printerSettings.printDialog = printDialog;

            // The callback is optional; without it the dialog is only stored on the settings.
            if (this.callback != null)
            {
                this.callback.Invoke(printerSettings);
            }
        }
    }
}
