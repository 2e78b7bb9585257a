/*
 * Builds and edits a diagram of circuit items. Pattern types registered through AddPatternItem
 * serve two roles: InitializeItems turns them into drag sources in the toolboxes, and LoadDiagram
 * looks them up by full type name. Items come from toolbox drops through CreateItem, while
 * connectors call Connect when a drag between two items ends. The Delete key removes the
 * selection, and every such edit raises DiagramChanged, but NewDiagram and LoadDiagram do not.
 * Every toolbox named by a pattern's Assignment must be in Toolboxes before InitializeItems runs,
 * and patterns must be registered before a load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;

namespace DiagramDesigner
{
    /// <summary>
    /// The drawing area. It holds the pattern items of the toolboxes, creates items dropped on
    /// it, connects, deletes, saves and loads them. Its children are only DesignerItems and
    /// Connections.
    /// </summary>
    public class DesignerCanvas : Canvas
    {
        /// <summary>
        /// Lookups take the first match, so if two patterns share a runtime type, only the first is
        /// ever found when loading.
        /// </summary>
        private List<ItemTypeData> _patternItems = new List<ItemTypeData>();
        private bool _isLocked;

        public DesignerCanvas()
        {
            // The transparent background lets drops and clicks land on empty canvas.
            this.AllowDrop = true;
            this.Background = Brushes.Transparent;
            this.Focusable = true;
            this.FocusVisualStyle = null;
            this.SelectionManager = new SelectionManager();
            this.Toolboxes = new Dictionary<string, Panel>();
            // Each new canvas overwrites this static, so it refers to the last one constructed.
            MasterDesignerCanvas = this;
        }

        #region Properties

        /// <summary>
        /// Static, so every canvas shares one mode.
        /// </summary>
        public static WayOfConnecting WayOfConnecting { get; set; }
        public static string ApplicationTitle { get; set; }

        /// <summary>
        /// The canvas created last.
        /// </summary>
        public static DesignerCanvas MasterDesignerCanvas { get; set; }

        /// <summary>
        /// Raised on every edit of the diagram.
        /// </summary>
        public event DiagramChangedEventHandler DiagramChanged;

        public SelectionManager SelectionManager { get; private set; }

        /// <summary>
        /// True during a run: nothing is selected, moved, connected, deleted or opened.
        /// </summary>
        public bool IsLocked
        {
            get { return _isLocked; }
            set
            {
                // Setting the flag either way clears the selection, so a run starts with nothing
                // selected.
                _isLocked = value;
                SelectionManager.ClearSelection();
            }
        }

        /// <summary>
        /// The toolbox panels by name, added by ToolboxGroup.Add.
        /// </summary>
        internal Dictionary<string, Panel> Toolboxes { get; private set; }

        #endregion

        #region Items

        public void AddPatternItem(ItemTypeData item)
        {
            _patternItems.Add(item);
        }

        /// <summary>
        /// Initializes every pattern item and lists it in the toolbox named by its Assignment.
        /// </summary>
        public void InitializeItems()
        {
            foreach (ItemTypeData item in _patternItems)
            {
                item.Initialize();
                // The indexer throws KeyNotFoundException if no toolbox was added under this
                // Assignment. Initialize runs first because the entry reads the drawing, title and
                // description.
                this.Toolboxes[item.Assignment].Children.Add(CreateToolboxEntry(item));
            }
        }

        /// <summary>
        /// The item's drawing with its title under it; dragging it onto the canvas creates the
        /// item there.
        /// </summary>
        private FrameworkElement CreateToolboxEntry(ItemTypeData item)
        {
            Image image = new Image();
            image.Source = item.GetDrawing();
            // Only the height is fixed, so the width follows the drawing's aspect ratio inside the
            // 64-wide entry.
            image.Height = 40;

            TextBlock title = new TextBlock();
            title.Text = item.Title;
            title.TextWrapping = TextWrapping.Wrap;
            title.TextAlignment = TextAlignment.Center;

            StackPanel entry = new StackPanel();
            entry.Width = 64;
            entry.Margin = new Thickness(5);
            // Without a background, the gaps between the image and the title would not receive
            // mouse moves.
            entry.Background = Brushes.Transparent;
            entry.ToolTip = item.Description;
            entry.Children.Add(image);
            entry.Children.Add(title);
            entry.MouseMove += (sender, e) =>
            {
                // Any move with the left button down starts a copy drag. The data is keyed by the
                // ItemTypeData type, which is the key OnDrop reads back.
                if (e.LeftButton == MouseButtonState.Pressed)
                    DragDrop.DoDragDrop(entry, new DataObject(typeof(ItemTypeData), item), DragDropEffects.Copy);
            };
            return entry;
        }

        private DesignerItem CreateItem(ItemTypeData pattern, double left, double top)
        {
            DesignerItem item = new DesignerItem();
            // Setting TypeData builds the drawing and connectors before the logic is created. Only
            // the width is set, and the height follows the drawing.
            item.TypeData = pattern;
            item.Width = pattern.ItemSize;
            item.Logic = pattern.CreateDiagramLogic(item);
            Canvas.SetLeft(item, left);
            Canvas.SetTop(item, top);
            this.Children.Add(item);
            return item;
        }

        /// <summary>
        /// Connects two connectors of different items; WayOfConnecting decides the source.
        /// </summary>
        internal void Connect(Connector start, Connector end)
        {
            // With EndConnectorDependent, dragging from an input to an output (end on the Right)
            // makes the output the Source. In every other case start becomes the Source, even if
            // it is an input.
            if (WayOfConnecting == WayOfConnecting.EndConnectorDependent && end.Orientation == ConnectorOrientation.Right)
                this.Children.Add(new Connection(end, start));
            else
                this.Children.Add(new Connection(start, end));
            OnDiagramChanged();
        }

        internal void OnDiagramChanged()
        {
            // The event takes no arguments, and nothing happens when there are no subscribers.
            if (DiagramChanged != null)
                DiagramChanged();
        }

        #endregion

        #region Editing

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);

            ItemTypeData pattern = e.Data.GetData(typeof(ItemTypeData)) as ItemTypeData;
            if (pattern == null || this.IsLocked)
                return;

            Point position = e.GetPosition(this);
            // The drop point becomes the item's top-left corner, with negative coordinates
            // clamped: a drop at (-5, 30) places the item at (0, 30).
            DesignerItem item = CreateItem(pattern, Math.Max(0, position.X), Math.Max(0, position.Y));
            // Focusing the canvas lets a following Delete key reach OnKeyDown.
            this.SelectionManager.Select(item);
            Focus();
            OnDiagramChanged();
            e.Handled = true;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // Items and connections handle their own presses; this one is on empty canvas.
            if (!this.IsLocked)
                this.SelectionManager.ClearSelection();
            // Focus is taken even while locked; only the selection change is skipped.
            Focus();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Key != Key.Delete || this.IsLocked)
                return;

            // For an item, its connections are removed before the item itself. ToList copies each
            // list because Remove takes the connection out of connector.Connections during the
            // loop.
            foreach (ISelectable selected in this.SelectionManager.CurrentSelection)
            {
                DesignerItem item = selected as DesignerItem;
                if (item != null)
                {
                    foreach (Connector connector in item.Connectors)
                        foreach (Connection connection in connector.Connections.ToList())
                            connection.Remove();
                    this.Children.Remove(item);
                }

                Connection selectedConnection = selected as Connection;
                if (selectedConnection != null)
                    selectedConnection.Remove();
            }

            // A Delete with an empty selection raises no change.
            if (this.SelectionManager.CurrentSelection.Count > 0)
            {
                this.SelectionManager.ClearSelection();
                OnDiagramChanged();
            }
            e.Handled = true;
        }

        #endregion

        #region Layout

        /// <summary>
        /// The extent of the children, so the ScrollViewer can reach every item.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            // The constraint is ignored and the size is the furthest child edge. For example, an
            // item at left 100 with desired width 60 makes the width at least 160.
            Size size = new Size();
            foreach (UIElement element in this.InternalChildren)
            {
                // Measuring with infinite space lets each child report its natural size.
                element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                double left = Canvas.GetLeft(element);
                double top = Canvas.GetTop(element);
                // A child with no Left or Top set counts as if placed at 0.
                size.Width = Math.Max(size.Width, (double.IsNaN(left) ? 0 : left) + element.DesiredSize.Width);
                size.Height = Math.Max(size.Height, (double.IsNaN(top) ? 0 : top) + element.DesiredSize.Height);
            }
            return size;
        }

        /// <summary>
        /// The connections are drawn again once every item has its place.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            // Wires are drawn from their connectors' positions, so after items move they are
            // invalidated here to redraw against the new layout.
            Size size = base.ArrangeOverride(arrangeSize);
            foreach (Connection connection in this.Children.OfType<Connection>())
                connection.InvalidateVisual();
            return size;
        }

        #endregion

        #region Diagram

        public void NewDiagram()
        {
            // The selection is cleared before the children are removed.
            this.SelectionManager.ClearSelection();
            this.Children.Clear();
        }

        /// <summary>
        /// Writes the items and connections into root: its DesignerItems and Connections
        /// elements.
        /// </summary>
        public void SaveDiagram(XElement root)
        {
            XElement items = new XElement("DesignerItems");
            foreach (DesignerItem item in this.Children.OfType<DesignerItem>())
            {
                // The pattern is stored by its runtime type's full name, which is the key
                // LoadDiagram matches against. Left and Top come from CreateItem, which always
                // sets them.
                XElement element = new XElement("DesignerItem",
                    new XElement("ID", item.ID),
                    new XElement("Left", Canvas.GetLeft(item)),
                    new XElement("Top", Canvas.GetTop(item)),
                    new XElement("Type", item.TypeData.GetType().FullName));
                // The logic adds its own content inside the item's element.
                element.Add(item.Logic.Serialize());
                items.Add(element);
            }

            XElement connections = new XElement("Connections");
            foreach (Connection connection in this.Children.OfType<Connection>())
            {
                // A connection is identified by each end's item ID and connector name, so a load
                // can only rebuild it once all items exist.
                connections.Add(new XElement("Connection",
                    new XElement("SourceID", (connection.Source.ParentItem as DesignerItem).ID),
                    new XElement("SourceConnectorName", connection.Source.Name),
                    new XElement("SinkID", (connection.Sink.ParentItem as DesignerItem).ID),
                    new XElement("SinkConnectorName", connection.Sink.Name)));
            }

            root.Add(items, connections);
        }

        /// <summary>
        /// Replaces the diagram by the one in root. An unknown item type throws, and the canvas
        /// is left empty.
        /// </summary>
        public void LoadDiagram(XElement root)
        {
            // The diagram is cleared first; any failure below clears it again and rethrows, so a
            // partial diagram never stays.
            NewDiagram();
            try
            {
                Dictionary<Guid, DesignerItem> items = new Dictionary<Guid, DesignerItem>();
                foreach (XElement element in root.Element("DesignerItems").Elements("DesignerItem"))
                {
                    string type = (string)element.Element("Type");
                    ItemTypeData pattern = _patternItems.Find(p => p.GetType().FullName == type);
                    if (pattern == null)
                        throw new InvalidOperationException("Unknown item type " + type);

                    // Casting a missing Left, Top or ID element throws, and the catch then empties
                    // the canvas.
                    DesignerItem item = CreateItem(pattern, (double)element.Element("Left"), (double)element.Element("Top"));
                    // The saved ID replaces the new Guid from the constructor, so saved
                    // connections can refer to it.
                    item.ID = (Guid)element.Element("ID");
                    item.Logic.Deserialize(element);
                    // A duplicate ID makes Dictionary.Add throw.
                    items.Add(item.ID, item);
                }

                foreach (XElement element in root.Element("Connections").Elements("Connection"))
                {
                    // An unknown item ID throws KeyNotFoundException. An unknown connector name
                    // gives null from Find, and the Connection constructor then fails on its
                    // Connections list.
                    DesignerItem source = items[(Guid)element.Element("SourceID")];
                    DesignerItem sink = items[(Guid)element.Element("SinkID")];
                    this.Children.Add(new Connection(
                        source.Connectors.Find(c => c.Name == (string)element.Element("SourceConnectorName")),
                        sink.Connectors.Find(c => c.Name == (string)element.Element("SinkConnectorName"))));
                }
            }
            catch (Exception)
            {
                NewDiagram();
                throw;
            }
        }

        #endregion
    }
}
