using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;

namespace DiagramDesigner
{
    /// <summary>
    /// An item on the canvas. While the canvas is unlocked it is selected and moved with the
    /// mouse and has a "Properties" context menu; while it is locked for a run, presses and
    /// releases go to its logic.
    /// </summary>
    public class DesignerItem : CircuitItem, ISelectable
    {
        private bool _isSelected;
        private Point _dragPosition;
        private bool _moved;

        public DesignerItem()
        {
            this.ID = Guid.NewGuid();

            MenuItem properties = new MenuItem();
            properties.Header = "Properties";
            properties.Click += Properties_Click;
            this.ContextMenu = new ContextMenu();
            this.ContextMenu.Items.Add(properties);
        }

        #region Properties

        public ItemDiagramLogic Logic { get; set; }

        /// <summary>
        /// Kept through save and load, so connections find their items.
        /// </summary>
        public Guid ID { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                InvalidateVisual();
            }
        }

        private DesignerCanvas ParentCanvas
        {
            get { return this.Parent as DesignerCanvas; }
        }

        #endregion

        /// <summary>
        /// Adds every connector below parent in the visual tree, in order.
        /// </summary>
        public void GetConnectors(DependencyObject parent, List<Connector> connectors)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is Connector)
                    connectors.Add(child as Connector);
                else
                    GetConnectors(child, connectors);
            }
        }

        #region Mouse handling

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            if (this.ParentCanvas.IsLocked)
            {
                Logic.OnMouseLeftButtonDown();
            }
            else
            {
                this.ParentCanvas.SelectionManager.Select(this);
                _dragPosition = e.GetPosition(this.ParentCanvas);
                _moved = false;
            }

            // The release comes here even outside the item.
            this.ParentCanvas.Focus();
            CaptureMouse();
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (!IsMouseCaptured || this.ParentCanvas.IsLocked)
                return;

            // Never past the top or left edge of the canvas.
            Point position = e.GetPosition(this.ParentCanvas);
            Canvas.SetLeft(this, Math.Max(0, Canvas.GetLeft(this) + position.X - _dragPosition.X));
            Canvas.SetTop(this, Math.Max(0, Canvas.GetTop(this) + position.Y - _dragPosition.Y));
            _dragPosition = position;
            _moved = true;
            this.ParentCanvas.InvalidateMeasure();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            if (!IsMouseCaptured)
                return;
            ReleaseMouseCapture();

            if (this.ParentCanvas.IsLocked)
                Logic.OnMouseUp();
            else if (_moved)
                this.ParentCanvas.OnDiagramChanged();
            e.Handled = true;
        }

        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            base.OnContextMenuOpening(e);

            // No properties during a run.
            if (this.ParentCanvas.IsLocked)
                e.Handled = true;
        }

        private void Properties_Click(object sender, RoutedEventArgs e)
        {
            // The diagram has changed when the dialog changed what the item saves.
            string before = new XElement("Item", Logic.Serialize()).ToString();
            Logic.OnPropertiesClicked();
            if (new XElement("Item", Logic.Serialize()).ToString() != before)
                this.ParentCanvas.OnDiagramChanged();
        }

        #endregion

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // A dashed frame just outside the item.
            if (_isSelected)
            {
                Pen pen = new Pen(Brushes.Gray, 1);
                pen.DashStyle = DashStyles.Dash;
                drawingContext.DrawRectangle(null, pen, new Rect(-3, -3, ActualWidth + 6, ActualHeight + 6));
            }
        }
    }
}
