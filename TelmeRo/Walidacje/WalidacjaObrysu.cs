/*
 * Checks the project in ProjektService.projekt for a name, outline segments, positive segment
 * lengths and a chosen fence system, reading that shared state on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Podstawowe;

namespace TelmeRo.Walidacje
{
    public class WalidacjaObrysu : IDisposable
    {
        public bool IsNazwaEmpty()
        {
            return string.IsNullOrEmpty(ProjektService.projekt.Nazwa);
        }

        public bool CzySaOdcinki()
        {
            return ProjektService.projekt.obrys.SaOdcinki();
        }

        public List<String> OdcinkiBezDlugosci()
        {
            // Zero or negative lengths count as missing, and because the query is lazy, Any and
            // Select each run it.
            var lista = ProjektService.projekt.obrys.odcinki.Where(r => r.Dlugosc <= 0);
            if (lista.Any())
            {
                return lista.Select(r => r.Symbol).ToList();
            }
            else
            {
                // Callers get an empty list rather than null when no segment lacks a length.
                return new List<String>();
            }
        }

        public bool CzyWybranySystemOgrodzenia()
        {
            // The WybierzSystem value counts as no system chosen.
            return ProjektService.projekt.SystemOgrodzen != SystemOgrodzen.WybierzSystem;

        }
        public void Dispose()
        {

        }
    }
}
