/*
 * Edits a collection of PomiarTerenu supplied by the owner through the Pomiary dependency
 * property, adding and removing entries directly in that collection so the owner sees every
 * change.
 */
using TelmeRo.ProjectClasses.Inne;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace VelvoVo.Controls
{
    /// <summary>
    /// Interaction logic for PomiaryCtrl.xaml
    /// </summary>
    public partial class PomiaryCtrl : UserControl
    {
        public PomiaryCtrl()
        {
            InitializeComponent();
        }

        public ObservableCollection<PomiarTerenu> Pomiary
        {
            get { return (ObservableCollection<PomiarTerenu>)GetValue(PomiaryProperty); }
            set { SetValue(PomiaryProperty, value); }
        }

        public static readonly DependencyProperty PomiaryProperty =
            DependencyProperty.Register("Pomiary", typeof(ObservableCollection<PomiarTerenu>), typeof(Controls.PomiaryCtrl), new PropertyMetadata(null));

        private void AddClick(object sender, RoutedEventArgs e)
        {
            // Nothing is added while Pomiary is unset, its default being null.
            if (Pomiary != null)
            {
                Pomiary.Add(new PomiarTerenu());
            }
        }

        private void RemoveClick(object sender, RoutedEventArgs e)
        {
            object selection = this.PomiaryGrid.SelectedItem;

            // A selection that is not a PomiarTerenu, including no selection at all, is ignored.
            if (selection is PomiarTerenu)
            {
                Pomiary.Remove((PomiarTerenu)selection);
            }
        }
    }
}
