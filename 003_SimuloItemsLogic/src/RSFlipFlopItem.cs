/*
 * Describes the RS flip-flop type. OnInitialize sets its text, its stencil keys under the
 * flip-flops group and its medium size. The factory methods pair it with RSFlipFlopDiagramLogic
 * and RSFlipFlopSimulationLogic.
 */
using System.Windows;
using DiagramDesigner;
using Simulo.Core;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class RSFlipFlopItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "When the input S is high Q is high. And when R is high Q is low.";
            Title = "RS-FlipFlop";
            Assignment = "FlipFlops";

            xContent.Add("RSFlipFlop");
            xConnectorDecorator = "RSFlipFlopConnectors";
            xFile = StencilConstants.FlipFlops;
            ItemSize = DiagramDesignerConstants.ItemSizeM;
        }

        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new RSFlipFlopDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new RSFlipFlopSimulationLogic();
        }
    }
}
