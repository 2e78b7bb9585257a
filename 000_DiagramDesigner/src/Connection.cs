using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DiagramDesigner
{
    /// <summary>
    /// A wire from an output (Source) to an input (Sink), drawn as a line of right angles between
    /// the centres of the two connectors.
    /// </summary>
    public class Connection : Control, ISelectable
    {
        private Brush _strokeColor;
        private bool _isSelected;

        public Connection(Connector source, Connector sink)
        {
            this.Source = source;
            this.Sink = sink;
            source.Connections.Add(this);
            sink.Connections.Add(this);
            _strokeColor = Brushes.Black;
        }

        #region Properties

        public Connector Source { get; private set; }
        public Connector Sink { get; private set; }

        /// <summary>
        /// Black when editing, red or blue during a run.
        /// </summary>
        public Brush StrokeColor
        {
            get { return _strokeColor; }
            set
            {
                _strokeColor = value;
                InvalidateVisual();
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                InvalidateVisual();
            }
        }

        #endregion

        /// <summary>
        /// Takes the connection out of its connectors and off the canvas.
        /// </summary>
        internal void Remove()
        {
            Source.Connections.Remove(this);
            Sink.Connections.Remove(this);
            (this.Parent as Panel).Children.Remove(this);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            DesignerCanvas canvas = this.Parent as DesignerCanvas;
            if (canvas.IsLocked)
                return;

            canvas.SelectionManager.Select(this);
            canvas.Focus();
            e.Handled = true;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Nothing to draw until both connectors are shown on the canvas.
            Visual canvas = this.Parent as Visual;
            if (canvas == null || !canvas.IsAncestorOf(Source) || !canvas.IsAncestorOf(Sink))
                return;

            Point start = Source.TranslatePoint(new Point(Source.Width / 2, Source.Height / 2), this);
            Point end = Sink.TranslatePoint(new Point(Sink.Width / 2, Sink.Height / 2), this);
            double middle = (start.X + end.X) / 2;

            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                context.BeginFigure(start, false, false);
                context.LineTo(new Point(middle, start.Y), true, false);
                context.LineTo(new Point(middle, end.Y), true, false);
                context.LineTo(end, true, false);
            }

            // The wide transparent line makes the wire easy to click.
            drawingContext.DrawGeometry(null, new Pen(Brushes.Transparent, 8), geometry);
            drawingContext.DrawGeometry(null, new Pen(_strokeColor, _isSelected ? 3 : 1.5), geometry);
        }
    }
}
