/*
 * Binds the control to the current project's investment data. Refresh fetches that object through
 * the property and makes it the DataContext, and every property change on it is written back to
 * the project.
 */
using TelmeRo.Controls;
using TelmeRo.ProjectClasses;
using TelmeRo.ProjectClasses.Podstawowe;
using VelvoVo;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace VelvoVo.Controls.DaneInformacyjne
{
    /// <summary>
    /// Interaction logic for KartaInformacyjnaCtrl.xaml
    /// </summary>
    public partial class KartaInformacyjnaCtrl : UserControl
    {
        private DaneInwestycji daneInwestycji;

        public DaneInwestycji DaneInwestycji
        {
            get { return daneInwestycji; }
            // The setter ignores the assigned value and always takes the project's current
            // investment data object.
            set { daneInwestycji = ProjektService.projekt.daneInwestycji; }
        }
        public KartaInformacyjnaCtrl()
        {

            InitializeComponent();
            this.Refresh();


            // Subscribing comes after Refresh, since the field stays null until Refresh has run.
            DaneInwestycji.PropertyChanged +=new PropertyChangedEventHandler(DaneInwestycji_PropertyChanged);

        }

        void DaneInwestycji_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
            ProjektService.projekt.daneInwestycji = daneInwestycji;

        }
        /// <summary>
        /// odświeża dane wyświetlane w controlu
        /// </summary>
        public void Refresh()
        {
            

            // Because of the setter, this new instance is discarded and the project's object is
            // stored instead.
            DaneInwestycji = new DaneInwestycji();
            this.DataContext = DaneInwestycji;


        }
    }
}
