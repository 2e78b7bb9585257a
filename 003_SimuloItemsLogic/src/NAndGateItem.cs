/*
 * Describes the NAND gate type. OnInitialize sets its text, its stencil keys under the gates
 * group, its medium size and a variable input count of at most four. The factory methods pair it
 * with NAndGateDiagramLogic and NAndGateSimulationLogic.
 */
using DiagramDesigner;
using Simulo.Core;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class NAndGateItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "The outputs of all NAND gates are high if any of the inputs are low.";
            Title = "NAND-Gate";
            Assignment = "Gates";

            xContent.Add("NAnd");
            xConnectorDecorator = "NAndConnectors";
            xFile = StencilConstants.Gates;
            ItemSize = DiagramDesignerConstants.ItemSizeM;
            VariableInputs = true;
            MaxInputs = 4;
        }

        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new NAndGateDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new NAndGateSimulationLogic();
        }
    }
}
