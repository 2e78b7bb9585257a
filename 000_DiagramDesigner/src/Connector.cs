using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace DiagramDesigner
{
    /// <summary>
    /// One input or output of an item, drawn as a short lead. Pressing on it and releasing over a
    /// connector of another item connects the two.
    /// </summary>
    public class Connector : FrameworkElement
    {
        private Brush _connectorLinesStroke;

        public Connector(ConnectorInfo info, CircuitItem parentItem)
        {
            this.Name = info.Name;
            this.Orientation = info.Orientation;
            this.ParentItem = parentItem;
            this.Connections = new List<Connection>();
            this.Width = 10;
            this.Height = 10;
            _connectorLinesStroke = Brushes.Black;
        }

        #region Properties

        public List<Connection> Connections { get; private set; }
        public ConnectorOrientation Orientation { get; private set; }

        /// <summary>
        /// The item the connector belongs to.
        /// </summary>
        public CircuitItem ParentItem { get; private set; }

        /// <summary>
        /// Colour of the lead: black when editing, red or blue during a run.
        /// </summary>
        public Brush ConnectorLinesStroke
        {
            get { return _connectorLinesStroke; }
            set
            {
                _connectorLinesStroke = value;
                InvalidateVisual();
            }
        }

        #endregion

        #region Mouse handling

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // Only on an unlocked canvas; otherwise the press goes on to the item.
            DesignerCanvas canvas = this.ParentItem.Parent as DesignerCanvas;
            if (canvas == null || canvas.IsLocked)
                return;

            canvas.Focus();
            CaptureMouse();
            e.Handled = true;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            if (!IsMouseCaptured)
                return;
            ReleaseMouseCapture();

            // The first connector under the mouse, even where a wire lies over it.
            DesignerCanvas canvas = this.ParentItem.Parent as DesignerCanvas;
            Connector end = null;
            VisualTreeHelper.HitTest(canvas, null, result =>
            {
                end = result.VisualHit as Connector;
                return end == null ? HitTestResultBehavior.Continue : HitTestResultBehavior.Stop;
            }, new PointHitTestParameters(e.GetPosition(canvas)));
            if (end != null && end.ParentItem != this.ParentItem)
                canvas.Connect(this, end);
            e.Handled = true;
        }

        #endregion

        protected override void OnRender(DrawingContext drawingContext)
        {
            // The transparent square makes the whole connector hit-testable.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
            drawingContext.DrawLine(new Pen(_connectorLinesStroke, 2), new Point(0, Height / 2), new Point(Width, Height / 2));
        }
    }
}
