/*
 * Hosts arbitrary Visual objects inside a layout element. Children go into a VisualCollection
 * owned by this element. The overridden VisualChildrenCount and GetVisualChild let WPF find them
 * for rendering and hit testing. GetChild exposes the protected lookup publicly with the same
 * index check.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Simulo.GUI.Resources.Controls
{
    public class VisualContainer : FrameworkElement
    {
        private VisualCollection _children;

        public VisualContainer()
            : base()
        {
            // Passing this makes the element the visual parent of every added visual.
            _children = new VisualCollection(this);
        }

        public void AddVisual(Visual v)
        {
            _children.Add(v);
        }

        public void ClearVisuals()
        {
            _children.Clear();
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return _children.Count;
            }
        }

        protected override Visual GetVisualChild(int index)
        {
            if (index < 0 || index >= _children.Count)
            {
                throw new ArgumentOutOfRangeException();
            }
            return _children[index];
        }

        public Visual GetChild(int index)
        {
            return GetVisualChild(index);
        }
    }
}
