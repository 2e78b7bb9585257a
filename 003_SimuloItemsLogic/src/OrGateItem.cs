/*
 * Describes the OR gate type. OnInitialize sets its text, its stencil keys under the gates group,
 * its medium size and a variable input count of at most four. The factory methods pair it with
 * OrGateDiagramLogic and OrGateSimulationLogic.
 */
using DiagramDesigner;
using Simulo.Core;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class OrGateItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "Gives a high output if one or more of its inputs are high.";
            Title = "OR-Gate";
            Assignment = "Gates";

            xContent.Add("Or");
            xConnectorDecorator = "OrConnectors";
            xFile = StencilConstants.Gates;
            ItemSize = DiagramDesignerConstants.ItemSizeM;
            VariableInputs = true;
            MaxInputs = 4;
        }

        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new OrGateDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new OrGateSimulationLogic();
        }
    }
}
