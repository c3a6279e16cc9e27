/*
 * Holds a single start point in a small class nested inside SzczegolyCtrl.
 */
using System.ComponentModel;
using System.Runtime.Caching;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Media3D;
using TelmeRo.ProjectClasses;
using VelvoVo;
using TelmeRo.Controls;
using TelmeRo;
using Microsoft.Win32;
using TelmeRo.Extensions;
using System.Drawing.Printing;
using System.Drawing;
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
        /// Nested and private, so only SzczegolyCtrl code can create or read it.
        /// </summary>
        class SzczegolyCtrl_DragObject
        {
            /// <summary>
            /// The type is written as System.Windows.Point because System.Drawing is also imported
            /// and declares its own Point.
            /// </summary>
            public System.Windows.Point startPoint { get; set; }
            public SzczegolyCtrl_DragObject()
            {
                
            }
        }
    }
}
