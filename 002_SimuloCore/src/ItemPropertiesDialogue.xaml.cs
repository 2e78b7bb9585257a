/*
 * Runs a modal dialog that edits one diagram item's input count and its connector labels on a
 * scaled preview of the item. The constructor reads the type data of the item's parent, configures
 * the preview control cItem and hooks the slider before setting its value. That setting can
 * already fire slider_ValueChanged, which resizes the preview and rebuilds the label boxes. The
 * constructor then sizes the window from the item's size factor and lays out one text box per
 * connector. OK_Click copies the slider value and the non-empty labels back into the item and
 * closes with a true result.
 */
using DiagramDesigner;
using DiagramDesigner.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Media;
using Simulo.Core.Items;

namespace Simulo.Core
{
    /// <summary>
    /// Interaction logic for ItemPropertiesDialogue.xaml
    /// </summary>
    public partial class ItemPropertiesDialog : Window
    {
        /// <summary>
        /// Builds only the XAML tree; _item and _typeData stay unset, though the rest of the class
        /// reads them.
        /// </summary>
        public ItemPropertiesDialog()
        {
            InitializeComponent();
        }

        IntermediateDiagramLogic _item;
        IntermediateTypeData _typeData;

        public ItemPropertiesDialog(IntermediateDiagramLogic item)
        {
            InitializeComponent();
            ResizeMode = System.Windows.ResizeMode.NoResize;
            _item = item;
            _typeData = _item.Parent.TypeData as IntermediateTypeData;
            VariableInputs = _typeData.VariableInputs;
            MinInputs = _typeData.MinInputs;
            MaxInputs = _typeData.MaxInputs;

            cItem.TypeData = _typeData;
            cItem.InputCount = (int)slider.Value;
            cItem.OutputCount = _typeData.HasOutput ? 1 : 0;
            // The handler is attached before slider.Value is set below, so that assignment can run
            // slider_ValueChanged and write _item.ItemSizeFactor before SetWindowSize reads it.
            slider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(slider_ValueChanged);

            // An item with zero inputs starts the slider at the type's minimum.
            if (_item.InputsCount == 0)
            {
                slider.Value = this.MinInputs;
            }
            else
            {
                slider.Value = _item.InputsCount;
            }

            SetWindowSize(_item.ItemSizeFactor);
            CreateTextBoxes();
        }

        /// <summary>
        /// Asks the preview for its connectors and places one text box beside each. Each box is
        /// named after its connector so OK_Click can pair it back. Its text comes from the item's
        /// stored label.
        /// </summary>
        private void CreateTextBoxes()
        {
            DeleteTextBoxes();
            List<ConnectorInfo> resultList = new List<ConnectorInfo>();
            cItem.LoadConnectors(resultList);
            List<ConnectorLabelPair> pairList = _item.ConnectorPairList;
            foreach (ConnectorInfo info in resultList)
            {
                var tb = new TextBox();
                tb.Width = 50;
                var typeface = new Typeface(tb.FontFamily.Source);
                var formattedText = new FormattedText("WPF",
                                       CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, typeface, 12, Brushes.Black);
                // Vertically centres the box on the connector, using the height of a sample text
                // at size 12 plus 5 pixels of padding.
                Canvas.SetTop(tb, info.Position.Y * cItem.Height + Canvas.GetTop(cItem) - (formattedText.Height + 5d) / 2);
                switch (info.Orientation)
                {
                    case ConnectorOrientation.Left:
                        // Puts the box's right edge 20 pixels left of a left-side connector. Other
                        // orientations only get a vertical position.
                        Canvas.SetLeft(tb, info.Position.X * cItem.Width - tb.Width + Canvas.GetLeft(cItem) - 20);
                        break;
                    case ConnectorOrientation.Right:
                        Canvas.SetLeft(tb, info.Position.X * cItem.Width + 20 + Canvas.GetLeft(cItem));
                        break;
                }
                tb.Name = info.Name;
                var pair = pairList.Find(p => p.ConnectorName == info.Name);
                tb.Text = pair.LabelText;
                labelling.Children.Add(tb);
            }
        }

        private void DeleteTextBoxes()
        {
            // Copies the matches into a list first, because removing from Children while
            // enumerating it would break the enumeration. Only text boxes are removed, so cItem
            // stays.
            List<TextBox> result = labelling.Children.OfType<TextBox>().ToList();

            foreach (TextBox tb in result)
            {
                labelling.Children.Remove(tb);
            }
        }

        private void SetWindowSize(double itemSize)
        {
            // This one type gets a narrower base width of 30 instead of 50, before scaling.
            if (_typeData.Title == "4Bit Shift Register")
            {
                cItem.Width = 30;
            }
            else
            {
                cItem.Width = 50;
            }

            cItem.Width *= itemSize;

            // For example, with three inputs (factor 2, width 100) and one output, the window is
            // 100 + 100 + 100 + 50 = 350 wide.
            this.Width = ((int)slider.Value > 0 ? 100 : 0) + cItem.OutputCount * 100 + cItem.Width + 50;
            var size = cItem.GetImageSize().Value;
            double imageWidth = size.Width;
            // Scales the height by the same ratio as the width, so the image keeps its aspect
            // ratio.
            double wScale = cItem.Width / imageWidth;
            double height = size.Height * wScale;
            cItem.Height = height;
            labelling.Height = height + 50;
            Canvas.SetTop(cItem, 25);
            // With inputs present, the preview moves right to leave room for the left-side label
            // boxes.
            Canvas.SetLeft(cItem, (int)slider.Value > 0 ? 120 : 20);
        }

        /// <summary>
        /// These default to false and 0 until the constructor copies them from the type data.
        /// </summary>
        public static readonly DependencyProperty VariableInputsProperty = DependencyProperty.Register("VariableInputs", typeof(bool), typeof(ItemPropertiesDialog), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty MinInputsProperty = DependencyProperty.Register("MinInputs", typeof(int), typeof(ItemPropertiesDialog), new FrameworkPropertyMetadata(0));
        public static readonly DependencyProperty MaxInputsProperty = DependencyProperty.Register("MaxInputs", typeof(int), typeof(ItemPropertiesDialog), new FrameworkPropertyMetadata(0));

        public bool VariableInputs
        {
            get { return (bool)GetValue(VariableInputsProperty); }
            set { SetValue(VariableInputsProperty, value); }
        }

        public int MinInputs
        {
            get { return (int)GetValue(MinInputsProperty); }
            set { SetValue(MinInputsProperty, value); }
        }

        public int MaxInputs
        {
            get { return (int)GetValue(MaxInputsProperty); }
            set { SetValue(MaxInputsProperty, value); }
        }
        

        /// <summary>
        /// Exposes the grid so callers can add extra controls, as AddToGeneral also does.
        /// </summary>
        public Grid GeneralGrid
        {
            get
            {
                return this.generalGrid;
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            _item.InputsCount = (int)slider.Value;
            List<ConnectorLabelPair> resultList = new List<ConnectorLabelPair>();
            foreach(Control c in labelling.Children)
            {
                if(c is TextBox)
                {
                    var tb = c as TextBox;
                    var pair = new ConnectorLabelPair(tb.Name, tb.Text);
                    // Boxes left empty are dropped, so the item keeps pairs only for connectors
                    // that have a label.
                    if (pair.LabelText != "")
                    {
                        resultList.Add(pair);
                    }
                }
            }
            // Replaces the item's whole label list rather than merging into it.
            _item.ConnectorPairList = resultList;
            this.DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        public void AddToGeneral(UIElement item)
        {  
            this.generalGrid.Children.Add(item);
        }

        private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            var tData = (cItem.TypeData as IntermediateTypeData);
            // Types with a fixed input count ignore slider changes, so their size and label boxes
            // stay as they are.
            if (!tData.VariableInputs) return;
            int val = (int)slider.Value;
            double itemSizeFactor = 0;
            // Maps the input count to a scale factor: 2 gives 1.5, 3 gives 2 and 4 gives 3. Any
            // other value leaves the factor at 0.
            switch(val)
            {
                case 2:
                    itemSizeFactor = 1.5;
                    break;
                case 3:
                    itemSizeFactor = 2;
                    break;
                case 4:
                    itemSizeFactor = 3;
                    break;
            }
            _item.ItemSizeFactor = itemSizeFactor;
            SetWindowSize(itemSizeFactor);
            // The preview's inputs must be updated before CreateTextBoxes, which reads its
            // connectors.
            cItem.UpdateInputs((int)slider.Value);
            CreateTextBoxes();
        }
    }
}
