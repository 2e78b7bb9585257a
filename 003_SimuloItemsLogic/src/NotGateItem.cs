/*
 * Defines a single-input inverter item. The type-data class sets its text, stencil entry and small
 * size and creates the two logic objects. The diagram logic adds nothing to its base, and Simulate
 * writes the negation of input 0 to output 0 on each call, with no stored state.
 */
using DiagramDesigner;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class NotGateItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "Inverts the input signal.";
            Title = "NOT-Gate";
            Assignment = "Gates";

            xContent.Add("Not");
            xConnectorDecorator = "NotConnectors";
            xFile = StencilConstants.Gates;

            ItemSize = DiagramDesignerConstants.ItemSizeS;
        }

        #region ItemLogic Creators
        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new NotGateDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new NotGateSimulationLogic();
        }
        #endregion
    }

    /// <summary>
    /// ItemDiagramLogic for the not-gate-item.
    /// </summary>
    public class NotGateDiagramLogic : IntermediateDiagramLogic
    {
        public NotGateDiagramLogic(DesignerItem parent) : base(parent) { }
    }

    /// <summary>
    /// ItemSimulationLogic for the not-gate-item.
    /// </summary>
    public class NotGateSimulationLogic : IntermediateSimulationLogic
    {
        public override void Simulate()
        {
            // Both lists need at least one entry; a high input gives a low output and a low input
            // gives a high one.
            this.OutputList[0].Signal = !this.InputList[0].Signal;
        }
    }
}
