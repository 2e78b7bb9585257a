/*
 * Holds a shared page size of 8.5 by 11 inches, at WPF's 96 units per inch.
 */
using System.Windows;

namespace Simulo.GUI
{
    public static class PrintFormats
    {
        public static Size DinA4 = new Size(96 * 8.5, 96 * 11);
    }
}
