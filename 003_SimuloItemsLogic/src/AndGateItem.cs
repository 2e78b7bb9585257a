/*
 * Describes the AND gate type. OnInitialize fills in its text, stencil keys, medium size and input
 * limits. The two factory methods pair it with AndGateDiagramLogic for the designer and
 * AndGateSimulationLogic for simulation.
 */
using System.Windows;
using DiagramDesigner;
using Simulo.Core;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class AndGateItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "Gives a high output only if all inputs are high.";
            Title = "AND-Gate";
            Assignment = "Gates";

            xContent.Add("And");
            xConnectorDecorator = "AndConnectors";
            xFile = StencilConstants.Gates;
            ItemSize = DiagramDesignerConstants.ItemSizeM;
            // The input count is variable, bounded to between 2 and 4 by the next two lines.
            VariableInputs = true;
            MaxInputs = 4;
            MinInputs = 2;
        }

        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new AndGateDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new AndGateSimulationLogic();
        }
    }
}
