using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DiagramDesigner.Helpers;

namespace DiagramDesigner
{
    /// <summary>
    /// Shows an item's drawing with its connectors and labels. The connectors are made in code
    /// when the type data is set and placed by the template's canvas (Themes/Generic.xaml) over
    /// the drawing.
    /// </summary>
    public class CircuitItem : ContentControl
    {
        private ItemTypeData _typeData;
        private List<ConnectorInfo> _connectorInfos = new List<ConnectorInfo>();
        private List<ConnectorLabelPair> _labels = new List<ConnectorLabelPair>();
        private Canvas _connectorCanvas;

        static CircuitItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CircuitItem), new FrameworkPropertyMetadata(typeof(CircuitItem)));
        }

        public CircuitItem()
        {
            Connectors = new List<Connector>();
        }

        #region Properties

        /// <summary>
        /// Setting it shows the item's drawing, its title as tooltip and its connectors.
        /// </summary>
        public ItemTypeData TypeData
        {
            get { return _typeData; }
            set
            {
                _typeData = value;

                Image image = new Image();
                image.Source = _typeData.GetDrawing();
                this.Content = image;
                this.ToolTip = _typeData.Title;

                List<ConnectorInfo> infos = _typeData.GetConnectorInfos();
                InputCount = infos.Count(i => i.Orientation == ConnectorOrientation.Left);
                OutputCount = infos.Count(i => i.Orientation == ConnectorOrientation.Right);
                BuildConnectors(infos);
            }
        }

        public int InputCount { get; set; }
        public int OutputCount { get; set; }

        /// <summary>
        /// The connectors in the order of their infos.
        /// </summary>
        internal List<Connector> Connectors { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the current connector infos to the list, in their order.
        /// </summary>
        public void LoadConnectors(List<ConnectorInfo> list)
        {
            list.AddRange(_connectorInfos);
        }

        /// <summary>
        /// The drawing's own size; null without type data.
        /// </summary>
        public Size? GetImageSize()
        {
            if (_typeData == null)
                return null;

            ImageSource source = (this.Content as Image).Source;
            return new Size(source.Width, source.Height);
        }

        /// <summary>
        /// Replaces the inputs by count inputs Input1..InputN, evenly spaced down the left side.
        /// An input whose name stays keeps its connections; those of a dropped one are removed.
        /// </summary>
        public void UpdateInputs(int count)
        {
            InputCount = count;

            List<ConnectorInfo> infos = new List<ConnectorInfo>();
            for (int i = 0; i < count; i++)
            {
                ConnectorInfo info = new ConnectorInfo();
                info.Name = "Input" + (i + 1);
                info.Orientation = ConnectorOrientation.Left;
                info.Position = new Point(0, (i + 1.0) / (count + 1));
                infos.Add(info);
            }
            infos.AddRange(_connectorInfos.Where(i => i.Orientation != ConnectorOrientation.Left));

            BuildConnectors(infos);
        }

        /// <summary>
        /// Shows each non-empty label outside the item, beside its connector.
        /// </summary>
        public void ShowLabels(List<ConnectorLabelPair> labels)
        {
            _labels = labels;
            FillConnectorCanvas();
        }

        private void BuildConnectors(List<ConnectorInfo> infos)
        {
            List<Connector> connectors = new List<Connector>();
            foreach (ConnectorInfo info in infos)
            {
                Connector connector = Connectors.Find(c => c.Name == info.Name);
                if (connector == null)
                    connector = new Connector(info, this);
                connectors.Add(connector);
            }

            foreach (Connector dropped in Connectors.Except(connectors))
                foreach (Connection connection in dropped.Connections.ToList())
                    connection.Remove();

            _connectorInfos = infos;
            Connectors = connectors;
            FillConnectorCanvas();
        }

        private void FillConnectorCanvas()
        {
            if (_connectorCanvas == null)
                return;

            _connectorCanvas.Children.Clear();
            foreach (Connector connector in Connectors)
                _connectorCanvas.Children.Add(connector);

            foreach (ConnectorLabelPair pair in _labels)
            {
                Connector connector = Connectors.Find(c => c.Name == pair.ConnectorName);
                if (connector != null && !string.IsNullOrEmpty(pair.LabelText))
                {
                    TextBlock label = new TextBlock();
                    label.Text = pair.LabelText;
                    label.Tag = connector;
                    _connectorCanvas.Children.Add(label);
                }
            }
            InvalidateArrange();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _connectorCanvas = this.Template.FindName("PART_ConnectorCanvas", this) as Canvas;
            FillConnectorCanvas();
        }

        /// <summary>
        /// Places the connectors and labels for the size the item is given.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            for (int i = 0; i < Connectors.Count; i++)
            {
                Point position = _connectorInfos[i].Position;
                Canvas.SetLeft(Connectors[i], position.X * arrangeBounds.Width - Connectors[i].Width / 2);
                Canvas.SetTop(Connectors[i], position.Y * arrangeBounds.Height - Connectors[i].Height / 2);
            }

            if (_connectorCanvas != null)
            {
                foreach (TextBlock label in _connectorCanvas.Children.OfType<TextBlock>())
                {
                    Connector connector = label.Tag as Connector;
                    Point position = _connectorInfos[Connectors.IndexOf(connector)].Position;
                    double x = position.X * arrangeBounds.Width;
                    Canvas.SetTop(label, position.Y * arrangeBounds.Height - label.DesiredSize.Height);
                    if (connector.Orientation == ConnectorOrientation.Left)
                        Canvas.SetRight(label, arrangeBounds.Width - x + connector.Width);
                    else
                        Canvas.SetLeft(label, x + connector.Width);
                }
            }

            return base.ArrangeOverride(arrangeBounds);
        }

        #endregion
    }
}
