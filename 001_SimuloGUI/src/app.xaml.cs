/*
 * Creates the startup window, built from the first command-line argument when present, registers
 * it as the application's main window and shows it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Simulo.GUI {
   public partial class App : System.Windows.Application {
      private void Application_Startup(object sender, StartupEventArgs e) {
         MainWindow window;
         // Any arguments after the first are ignored.
         if (e.Args.Length >= 1) {
            window = new MainWindow(e.Args[0]);
         } else {
            window = new MainWindow();
         }
         MainWindow = window;
         window.Show();
      }
   }
}
