using System.Collections.Generic;

namespace DiagramDesigner
{
    /// <summary>
    /// Keeps the selected items and connections of a canvas.
    /// </summary>
    public class SelectionManager
    {
        public SelectionManager()
        {
            CurrentSelection = new List<ISelectable>();
        }

        public List<ISelectable> CurrentSelection { get; private set; }

        /// <summary>
        /// Makes the given item or connection the only selected one.
        /// </summary>
        public void Select(ISelectable item)
        {
            ClearSelection();
            item.IsSelected = true;
            CurrentSelection.Add(item);
        }

        public void ClearSelection()
        {
            foreach (ISelectable item in CurrentSelection)
                item.IsSelected = false;
            CurrentSelection.Clear();
        }
    }
}
