/*
 * Keeps the simulation entry of the application menu in step with MainWindow's SimulationMode.
 * After Initialize subscribes to the window's PropertyChanged, each change of that property
 * switches the item's header and icon between stop and play.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.ComponentModel;

namespace Simulo.GUI.Resources.Controls
{
    /// <summary>
    /// Interaction logic for ApplicationMenu.xaml
    /// </summary>
    public partial class ApplicationMenu : UserControl
    {
        public ApplicationMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Should be called once with the main window; each call adds another subscription.
        /// </summary>
        public void Initialize(MainWindow mw)
        {
            mw.PropertyChanged += MainWindow_PropertyChanged;
        }

        private void MainWindow_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SimulationMode")
            {
                var mw = sender as MainWindow;

                var bi = _simulationItem.Icon as Image;
                var dic = new ResourceDictionary();
                // The image dictionary is loaded again on every change, and the item's Icon must
                // already be an Image for its new source to be set.
                dic.Source = new Uri("pack://application:,,,/Resources/Styles/Images.xaml", UriKind.Absolute);
                if (mw.SimulationMode)
                {
                    _simulationItem.Header = "Stop Simulation";
                    bi.Source = dic["imgStop"] as BitmapImage;
                }
                else
                {
                    _simulationItem.Header = "Start Simulation";
                    bi.Source = dic["imgPlay"] as BitmapImage;
                }
            }
        }
    }
}
