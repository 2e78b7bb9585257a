/*
 * Describes the ground source. OnInitialize sets its text, its stencil keys under the switches
 * group and its small size. The factory methods pair it with GNDDiagramLogic and
 * GNDSimulationLogic, which holds its output low.
 */
using System.Windows;
using DiagramDesigner;
using Simulo.Core;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class GNDItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "Gives a low output.";
            Title = "GND";
            Assignment = "Switches";

            xContent.Add("GND");
            xConnectorDecorator = "GNDConnectors";
            xFile = StencilConstants.Switches;
            ItemSize = DiagramDesignerConstants.ItemSizeS;
        }

        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new GNDDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new GNDSimulationLogic();
        }
    }
}
