/*
 * Keeps the toolbar's simulation button in step with the main window. After Initialize subscribes
 * to the window's PropertyChanged event, each SimulationMode change sets the tooltip and swaps the
 * button image between stop and play. The tooltip names F5 as the shortcut.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.ComponentModel;

namespace Simulo.GUI.Resources
{
    /// <summary>
    /// Interaction logic for ApplicationToolbar.xaml
    /// </summary>
    public partial class ApplicationToolbar : UserControl
    {
        public ApplicationToolbar()
        {
            InitializeComponent();
        }

        public void Initialize(MainWindow mw)
        {
            // Without this call the button keeps whatever tooltip and image it started with.
            mw.PropertyChanged += new PropertyChangedEventHandler(MainWindow_PropertyChanged);
        }

        private void MainWindow_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to any other window property are ignored.
            if (e.PropertyName == "SimulationMode")
            {
                MainWindow mw = sender as MainWindow;
                Image img = _simulationButton.Content as Image;

                ResourceDictionary dict = new ResourceDictionary();

                // Loaded on every mode change, as in the menu's handler, to fetch the imgStop and
                // imgPlay bitmaps by key.
                dict.Source = new Uri("pack://application:,,,/Resources/Styles/Images.xaml", UriKind.Absolute);

                if (mw.SimulationMode)
                {
                    _simulationButton.ToolTip = "Stop Simulation (F5)";
                    img.Source = dict["imgStop"] as BitmapImage;
                }
                else
                {
                    _simulationButton.ToolTip = "Start Simulation (F5)";
                    img.Source = dict["imgPlay"] as BitmapImage;
                }
            }
        }
    }
}
