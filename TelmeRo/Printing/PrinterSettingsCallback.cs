/*
 * Delegate type for methods taking a PrinterSettings and returning nothing.
 */
using System.Management;

namespace TelmeRo.Printing
{
    public delegate void PrinterSettingsCallback(PrinterSettings printerSettings);
}
