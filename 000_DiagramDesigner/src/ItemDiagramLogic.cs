using System.Collections.Generic;
using System.Xml.Linq;

namespace DiagramDesigner
{
    /// <summary>
    /// The editor side of one placed item: its mouse and properties hooks and the data it saves
    /// with the diagram. The hooks do nothing here; the item classes override them.
    /// </summary>
    public class ItemDiagramLogic
    {
        public ItemDiagramLogic(DesignerItem parent)
        {
            this.Parent = parent;
        }

        public DesignerItem Parent { get; private set; }

        /// <summary>
        /// A left press on the item while the canvas is locked for a run.
        /// </summary>
        protected internal virtual void OnMouseLeftButtonDown()
        {
        }

        /// <summary>
        /// The release that follows OnMouseLeftButtonDown, wherever the mouse is then.
        /// </summary>
        protected internal virtual void OnMouseUp()
        {
        }

        /// <summary>
        /// "Properties" in the item's context menu.
        /// </summary>
        protected internal virtual void OnPropertiesClicked()
        {
        }

        /// <summary>
        /// Elements saved inside the item's DesignerItem element.
        /// </summary>
        public virtual List<XElement> Serialize()
        {
            return new List<XElement>();
        }

        /// <summary>
        /// Reads back what Serialize wrote, from the item's DesignerItem element.
        /// </summary>
        public virtual void Deserialize(XElement item)
        {
        }
    }
}
