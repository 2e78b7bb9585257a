/*
 * Shows the about window; clicking its button sets DialogResult to true, which closes the window
 * when it was opened with ShowDialog.
 */
using System.Windows;
using System.Windows.Controls;

namespace Simulo.GUI
{
    /// <summary>
    /// Interaction logic for AboutDialogue.xaml
    /// </summary>
    public partial class AboutDialogue : Window
    {
        public AboutDialogue()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

    }
}
