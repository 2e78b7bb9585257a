/*
 * Keeps the application menu's simulation item in step with the main window. Initialize subscribes
 * to the window's PropertyChanged event, and each change of SimulationMode relabels the item and
 * swaps its icon between the stop and play images. Until Initialize is called with the window, the
 * item does not follow mode changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.ComponentModel;

namespace Simulo.GUI.Resources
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

        public void Initialize(MainWindow mw)
        {
            mw.PropertyChanged += new PropertyChangedEventHandler(MainWindow_PropertyChanged);
        }

        private void MainWindow_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SimulationMode")
            {
                MainWindow mw = sender as MainWindow;
                // The Image already in the item's Icon is reused; only its Source is replaced
                // below.
                Image img = _simulationItem.Icon as Image;

                ResourceDictionary dict = new ResourceDictionary();

                // The image dictionary is loaded from this pack URI on every mode change, then
                // read by key.
                dict.Source = new Uri("pack://application:,,,/Resources/Styles/Images.xaml", UriKind.Absolute);

                if (mw.SimulationMode)
                {
                    _simulationItem.Header = "Stop Simulation";
                    img.Source = dict["imgStop"] as BitmapImage;
                }
                else
                {
                    _simulationItem.Header = "Start Simulation";
                    img.Source = dict["imgPlay"] as BitmapImage;
                }
            }
        }
    }
}
