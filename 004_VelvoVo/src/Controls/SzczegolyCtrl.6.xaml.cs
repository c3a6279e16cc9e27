using System.ComponentModel;
using System.Runtime.Caching;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Media3D;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Administracyjne;
using TelmeRo.ProjectClasses.Serwis;
using TelmeRo.ProjectClasses.Dokumenty;
using TelmeRo.ProjectClasses.GraphicControl;
using TelmeRo.ProjectClasses.Geodezyjne;
using TelmeRo.ProjectClasses.Formy.Obiekty;
using TelmeRo.ProjectClasses.Formy;
using VelvoVo;
using TelmeRo.Struktury;
using TelmeRo.Controls;
using TelmeRo.ProjectClasses.Cenowe;
using TelmeRo;
using TelmeRo.ProjectClasses.Dokumenty.Wlasciwosci;
using Microsoft.Win32;
using TelmeRo.ProjectClasses.Formy.Cechy_i_wlasciwosci_elementow__Interfejsy_;
using TelmeRo.Extensions;
using System.Drawing.Printing;
using TelmeRo.ProjectClasses.GraphicControl.GraphicElement;
using XmlUtils;
using System.Drawing;
using TelmeRo.ProjectClasses.Formy.Obiekty.Profile;
using TelmeRo.ProjectClasses.Formy.Obiekty.Slupki;
using TelmeRo.ProjectClasses.Formy.Obiekty.Elementy_szczegolne;
using TelmeRo.ProjectClasses.Formy.Obiekty.Przeslony;
using TelmeRo.ProjectClasses.Formy.Obiekty.Bramy;
using TelmeRo.ProjectClasses.Formy.Obiekty.Furtki;
using TelmeRo.ProjectClasses.Formy.Obiekty.Centerboxy;
using TelmeRo.ProjectClasses.Formy.Obiekty.Porty;
using System.Diagnostics.Eventing.Reader;
using System.Windows.Threading;

namespace VelvoVo.Controls
{
    /// <summary>
    /// Okno pozwalające prezentować projekt ogrodzenia, wprowadzać zmiany w ogrodzeniu oraz nawigować pomiędzy kolejnymi odcinkami.
    /// </summary>
    public partial class SzczegolyCtrl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Nested helper that holds state for a drag gesture inside this control; it is private to
        /// SzczegolyCtrl and carries only the point where the drag started.
        /// </summary>
        class SzczegolyCtrl_DragObject
        {
            /// <summary>
            /// Starting position of the drag as a WPF point in device-independent units, not a
            /// System.Drawing point, since both namespaces are imported here.
            /// </summary>
            public System.Windows.Point startPoint { get; set; }
            /// <summary>
            /// Takes no arguments; startPoint stays at the default (0,0) until it is assigned.
            /// </summary>
            public SzczegolyCtrl_DragObject()
            {
                
            }
        }
    }
}
