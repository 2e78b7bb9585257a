/*
 * Defines a constant-high source item. The type-data class registers its title, switch stencil
 * entry and small size and builds the two logic objects. The diagram logic adds nothing to its
 * base, and Simulate sets output 0 high on every call, whatever the state of any input.
 */
using DiagramDesigner;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class VCCItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "Gives a high output.";
            Title = "VCC";
            Assignment = "Switches";

            xContent.Add("VCC");
            xConnectorDecorator = "VCCConnectors";
            xFile = StencilConstants.Switches;

            ItemSize = DiagramDesignerConstants.ItemSizeS;
        }

        #region ItemLogic Creators
        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new VCCDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new VCCSimulationLogic();
        }
        #endregion
    }

    /// <summary>
    /// ItemDiagramLogic for the vcc-item.
    /// </summary>
    public class VCCDiagramLogic : IntermediateDiagramLogic
    {
        public VCCDiagramLogic(DesignerItem parent) : base(parent) { }
    }


    /// <summary>
    /// ItemSimulationLogic for the vcc-item.
    /// </summary>
    public class VCCSimulationLogic : IntermediateSimulationLogic
    {
        public override void Simulate()
        {
            // We simulate the vcc item here
            this.OutputList[0].Signal = true;
        }
    }
}
