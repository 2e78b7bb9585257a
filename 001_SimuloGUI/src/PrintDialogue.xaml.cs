/*
 * Lets the user choose a printer and preview the master designer canvas on one A4 page before
 * printing it. The constructor lists the local and connected print queues by name and preselects
 * the default queue. The Loaded handler then builds the preview document, which also creates the
 * PrintVisualCreator that the orientation buttons change. Changing the selected printer copies its
 * status, driver and port into the dependency properties. Once the dialogue has closed with a true
 * result, PrintDiagram sends that same document to whichever printer is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Printing;
using DiagramDesigner;

namespace Simulo.GUI
{
    /// <summary>
    /// Interaction logic for PrintDialogue.xaml
    /// </summary>
    public partial class PrintDialogue : Window
    {
        #region static dependency properties
        /// <summary>
        /// Each registered property defaults to an empty string (or an empty Thickness), so the
        /// getters return that value until a printer's details are copied in.
        /// </summary>
        public static readonly DependencyProperty PrinterStatusProperty = DependencyProperty.Register(
            "PrinterStatus", typeof(string), typeof(PrintDialogue), new PropertyMetadata(""));
        public static readonly DependencyProperty PrinterTypeProperty = DependencyProperty.Register(
            "PrinterType", typeof(string), typeof(PrintDialogue), new PropertyMetadata(""));
        public static readonly DependencyProperty PrinterWhereProperty = DependencyProperty.Register(
            "PrinterWhere", typeof(string), typeof(PrintDialogue), new PropertyMetadata(""));
        public static readonly DependencyProperty PrinterMarginProperty = DependencyProperty.Register(
            "PrinterMargin", typeof(Thickness), typeof(PrintDialogue), new PropertyMetadata(new Thickness()));
        #endregion

        #region private fields
        private PrintQueueCollection _printers;
        private DesignerCanvas _designerCanvas;
        private FixedDocument _document;
        private PrintVisualCreator _printVisualCreator;
        #endregion

        #region properties
        /// <summary>
        /// Matches the combo box's selected name against the enumerated queues; List.Find yields
        /// null when no queue has that name, and a null SelectedItem makes the ToString call throw.
        /// </summary>
        private PrintQueue SelectedPrinter
        {
            get { return _printers.ToList().Find(pq => pq.Name == (comboBox.SelectedItem.ToString())); }
        }

        /// <summary>
        /// Status of a selected printer.
        /// </summary>
        public string PrinterStatus
        {
            get { return GetValue(PrinterStatusProperty) as string; }
            set { SetValue(PrinterStatusProperty, value); }
        }

        /// <summary>
        /// Type of a selected printer.
        /// </summary>
        public string PrinterType
        {
            get { return GetValue(PrinterTypeProperty) as string; }
            set { SetValue(PrinterTypeProperty, value); }
        }

        /// <summary>
        /// Whereabout of a selected printer.
        /// </summary>
        public string PrinterWhere
        {
            get { return GetValue(PrinterWhereProperty) as string; }
            set { SetValue(PrinterWhereProperty, value); }
        }

        public Thickness PrinterMargin
        {
            get { return (Thickness)GetValue(PrinterMarginProperty); }
            set { SetValue(PrinterMarginProperty, value); }
        }
        #endregion

        #region ctor
        public PrintDialogue()
        {
            InitializeComponent();

            Loaded += PrintDialogue_Loaded;

            // Only local and connected queues are enumerated; the collection is kept so that
            // SelectedPrinter can map the chosen name string back to its queue object.
            _printers = new PrintServer().GetPrintQueues(new EnumeratedPrintQueueTypes[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections });
            List<string> printerNames = new List<string>();
            foreach (PrintQueue pq in _printers)
                printerNames.Add(pq.Name);
            comboBox.ItemsSource = printerNames;
            // Preselects the default queue by name; because the items are plain strings, this
            // matches only if that name is among the enumerated queues.
            comboBox.SelectedItem = LocalPrintServer.GetDefaultPrintQueue().Name;

            // The dialogue prints the shared master canvas rather than a canvas passed in.
            _designerCanvas = DesignerCanvas.MasterDesignerCanvas;
        }
        #endregion

        #region event handlers
        void PrintDialogue_Loaded(object sender, RoutedEventArgs e)
        {
            // The orientation handlers write to _printVisualCreator, which exists only after
            // CreateDocument has run; attaching them here rather than in the constructor keeps
            // Checked events raised during construction from reaching them.
            autoRotateButton.Checked += autoRotateButton_Checked;
            portraitButton.Checked += portraitButton_Checked;
            landscapeButton.Checked += landscapeButton_Checked;

            // The document is built once per load and stored, so the preview and PrintDiagram use
            // the same page.
            _document = CreateDocument();
            viewer.Document = _document;
            viewer.ViewThumbnails();
            //disable context menu and selection
            viewer.ContextMenuOpening += viewer_ContextMenuOpening;
            viewer.PreviewMouseDown += viewer_PreviewMouseDown;
        }

        #endregion
        #region event handlers logic
        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PrintQueue pq = SelectedPrinter;
            // Copies the queue's status, driver name and port name into the dependency properties;
            // this relies on SelectedPrinter having found a queue.
            PrinterStatus = pq.QueueStatus.ToString();
            PrinterType = pq.QueueDriver.Name;
            PrinterWhere = pq.QueuePort.Name;
        }

        private void autoRotateButton_Checked(object sender, RoutedEventArgs e)
        {
            // Only the creator's mode changes here; this handler does not rebuild the document
            // that was already created.
            _printVisualCreator.OrientationMode = PrintOrientation.AutoRotate;
        }

        private void portraitButton_Checked(object sender, RoutedEventArgs e)
        {
            _printVisualCreator.OrientationMode = PrintOrientation.Portrait;
        }

        private void landscapeButton_Checked(object sender, RoutedEventArgs e)
        {
            _printVisualCreator.OrientationMode = PrintOrientation.Landscape;
        }

        private void Button_Click_Print(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void Button_Click_Cancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private FixedDocument CreateDocument()
        {
            var newPage = new FixedPage();
            // The page size comes from PrintFormats.DinA4; the layout below keeps a 30-unit margin
            // on every side and reserves 25 more units at the top for the header line.
            newPage.Width = PrintFormats.DinA4.Width;
            newPage.Height = PrintFormats.DinA4.Height;

            // The drawing area is the page minus both side margins in width, and minus both
            // margins plus the 25-unit header band in height: a page W by H gives W-60 by H-85.
            PrintVisualCreator pc = new PrintVisualCreator(_designerCanvas, new Size(newPage.Width - 2 * 30, newPage.Height - 2 * 30 - 25));
            _printVisualCreator = pc;
            var content = pc.CreatePrintVisual();
            FixedPage.SetLeft(content, 30);
            // The top offset 55 is the 30-unit margin plus the 25-unit header band, so the drawing
            // starts just below the file name and the date.
            FixedPage.SetTop(content, 55);
            newPage.Children.Add(content);

            TextBlock dfn = new TextBlock();
            // Owner must be a MainWindow, and its DocumentFileNameAbs value becomes the header at
            // the top left.
            dfn.Text = (Owner as MainWindow).DocumentFileNameAbs;
            FixedPage.SetLeft(dfn, 30);
            FixedPage.SetTop(dfn, 30);
            newPage.Children.Add(dfn);

            TextBlock dt = new TextBlock();
            dt.Text = DateTime.Today.ToShortDateString();
            FixedPage.SetTop(dt, 30);
            // Anchoring to the right edge places today's date at the top right, opposite the file
            // name.
            FixedPage.SetRight(dt, 30);
            newPage.Children.Add(dt);

            var document = new FixedDocument();
            var pageContent = new PageContent();
            ((IAddChild)pageContent).AddChild(newPage);
            document.Pages.Add(pageContent);

            return document;
        }

        /// <summary>
        /// Actually printing to printer. Call this, if user clicks OK on the dialogue.
        /// </summary>
        public void PrintDiagram()
        {
            // Writes the document built at load time, as XPS, to the printer currently selected in
            // the combo box.
            System.Windows.Xps.XpsDocumentWriter dw = PrintQueue.CreateXpsDocumentWriter(SelectedPrinter);
            dw.Write(_document);
        }


        private void viewer_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the tunnelling mouse-down as handled stops the viewer from reacting to any
            // click, so nothing in the preview can be selected.
            e.Handled = true;
        }

        private void viewer_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            e.Handled = true;
        }
        #endregion
    }
}
