using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using DiagramDesigner;
using DiagramDesigner.Helpers;

namespace Simulo.Core.Items
{
    /// <summary>
    /// The diagram side of a Simulo item: its input count, size and connector labels, edited in
    /// the properties dialog and saved with the diagram, and the hooks of a run.
    /// </summary>
    public abstract class IntermediateDiagramLogic : ItemDiagramLogic
    {
        public IntermediateDiagramLogic(DesignerItem parent)
            : base(parent)
        {
            ItemSizeFactor = 1;
            ConnectorPairList = new List<ConnectorLabelPair>();
        }

        #region Properties

        /// <summary>
        /// 0 until the properties dialog sets it.
        /// </summary>
        public int InputsCount { get; set; }

        /// <summary>
        /// The item's width is its type's ItemSize times this factor.
        /// </summary>
        public double ItemSizeFactor { get; set; }

        public List<ConnectorLabelPair> ConnectorPairList { get; set; }

        #endregion

        #region Run hooks

        /// <summary>
        /// Hands the item's state to its simulation logic; nothing by default.
        /// </summary>
        public virtual void CopyDataTo(IntermediateSimulationLogic item)
        {
        }

        /// <summary>
        /// Shows the state of a run step; nothing by default.
        /// </summary>
        public virtual void Draw()
        {
        }

        /// <summary>
        /// Puts the drawing back when a run stops; nothing by default.
        /// </summary>
        public virtual void Clear()
        {
        }

        #endregion

        #region Properties dialog

        /// <summary>
        /// Adds the item's own controls to the dialog; nothing by default.
        /// </summary>
        protected virtual void CustomPropertiesDialog(ItemPropertiesDialog ipd)
        {
        }

        protected override void OnPropertiesClicked()
        {
            ItemPropertiesDialog ipd = new ItemPropertiesDialog(this);
            ipd.Owner = Window.GetWindow(this.Parent);
            CustomPropertiesDialog(ipd);
            if (ipd.ShowDialog() == true)
                ApplyProperties();
        }

        private void ApplyProperties()
        {
            IntermediateTypeData typeData = this.Parent.TypeData as IntermediateTypeData;
            if (typeData.VariableInputs && InputsCount > 0)
                this.Parent.UpdateInputs(InputsCount);
            // The height follows the drawing.
            this.Parent.Width = typeData.ItemSize * ItemSizeFactor;
            this.Parent.ShowLabels(ConnectorPairList);
        }

        #endregion

        #region Serialization

        public override List<XElement> Serialize()
        {
            List<XElement> list = base.Serialize();
            list.Add(new XElement("InputsCount", InputsCount));
            list.Add(new XElement("ItemSizeFactor", ItemSizeFactor));
            list.Add(new XElement("Labels", ConnectorPairList.Select(pair =>
                new XElement("Label", new XAttribute("Connector", pair.ConnectorName), pair.LabelText))));
            return list;
        }

        public override void Deserialize(XElement item)
        {
            base.Deserialize(item);
            InputsCount = (int)item.Element("InputsCount");
            ItemSizeFactor = (double)item.Element("ItemSizeFactor");
            ConnectorPairList = item.Element("Labels").Elements("Label")
                .Select(label => new ConnectorLabelPair((string)label.Attribute("Connector"), label.Value)).ToList();
            ApplyProperties();
        }

        #endregion
    }
}
