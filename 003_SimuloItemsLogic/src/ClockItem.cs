/*
 * Describes the clock type. OnInitialize sets its text, stencil keys, small size and a minimum of
 * zero inputs. The factory methods pair it with ClockDiagramLogic, which holds the editable
 * interval, and ClockSimulationLogic, which toggles the output.
 */
using System.Windows;
using DiagramDesigner;
using Simulo.Core;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class ClockItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "Gives a high/low output after an specific interval.";
            Title = "Clock";
            Assignment = "Switches";

            xContent.Add("Clock");
            xConnectorDecorator = "ClockConnectors";
            xFile = StencilConstants.Switches;
            ItemSize = DiagramDesignerConstants.ItemSizeS;
            // No inputs are required, so the clock can drive its output on its own.
            MinInputs = 0;
        }

        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new ClockDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new ClockSimulationLogic();
        }
    }
}
