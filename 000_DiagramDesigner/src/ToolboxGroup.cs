using System.Windows.Controls;

namespace DiagramDesigner
{
    /// <summary>
    /// A vertically scrolling stack of toolboxes, each an expander with a wrapping panel that the
    /// canvas fills with the entries of its pattern items.
    /// </summary>
    public class ToolboxGroup : ScrollViewer
    {
        private StackPanel _stack;

        public ToolboxGroup()
        {
            this.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            _stack = new StackPanel();
            this.Content = _stack;
        }

        public void Add(string name, bool expanded, DesignerCanvas canvas)
        {
            WrapPanel panel = new WrapPanel();

            Expander expander = new Expander();
            expander.Header = name;
            expander.IsExpanded = expanded;
            expander.Content = panel;
            _stack.Children.Add(expander);

            canvas.Toolboxes[name] = panel;
        }
    }
}
