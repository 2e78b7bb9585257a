/*
 * Mirrors MainWindow's SimulationMode on the toolbar's simulation button. Once Initialize hooks
 * the window's PropertyChanged, each change of that property swaps the button's tooltip and image
 * between stop and play, using the same image keys as the application menu.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.ComponentModel;

namespace Simulo.GUI.Resources.Controls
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

        /// <summary>
        /// Subscribes to the main window's changes; calling it again adds a second handler.
        /// </summary>
        public void Initialize(MainWindow mw)
        {
            mw.PropertyChanged += MainWindow_PropertyChanged;
        }

        void MainWindow_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SimulationMode")
            {
                var mw = sender as MainWindow;

                // The button's Content must be an Image; only its Source is replaced, and the
                // Image element itself stays in place.
                var bi = _simulationButton.Content as Image;
                var dic = new ResourceDictionary();
                dic.Source = new Uri("pack://application:,,,/Resources/Styles/Images.xaml", UriKind.Absolute);
                if (mw.SimulationMode)
                {
                    _simulationButton.ToolTip = "Stop Simulation (F5)";
                    bi.Source = dic["imgStop"] as BitmapImage;
                }
                else
                {
                    _simulationButton.ToolTip = "Start Simulation (F5)";
                    bi.Source = dic["imgPlay"] as BitmapImage;
                }
            }
        }
    }
}
