/*
 * Describes the JK flip-flop type. OnInitialize sets its text, its stencil keys under the
 * flip-flops group and its large size. The factory methods pair it with JKFlipFlopDiagramLogic and
 * JKFlipFlopSimulationLogic, which reacts only to rising edges on its second input.
 */
using System.Windows;
using DiagramDesigner;
using Simulo.Core;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class JKFlipFlopItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "Input J/K sets Q high/low, when C1 goes high. If J and K are high then Q toggles.";
            Title = "JK-FlipFlop";
            Assignment = "FlipFlops";

            xContent.Add("JKFlipFlop");
            xConnectorDecorator = "JKFlipFlopConnectors";
            xFile = StencilConstants.FlipFlops;
            ItemSize = DiagramDesignerConstants.ItemSizeL;
        }

        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new JKFlipFlopDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new JKFlipFlopSimulationLogic();
        }
    }
}
