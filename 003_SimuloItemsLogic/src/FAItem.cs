/*
 * Describes the full adder type. OnInitialize sets its text, its stencil keys under the ALU group
 * and its large size. The factory methods pair it with FADiagramLogic and FASimulationLogic.
 */
using System.Windows;
using DiagramDesigner;
using Simulo.Core;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class FAItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "Adds three or more one-digit binary values.";
            Title = "Full Adder";
            Assignment = "ALU";

            xContent.Add("FA");
            xConnectorDecorator = "FAConnectors";
            xFile = StencilConstants.ALU;
            ItemSize = DiagramDesignerConstants.ItemSizeL;
        }

        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new FADiagramLogic(parent);
        }

        /// <summary>
        /// The simulation object reads exactly three inputs and writes two outputs.
        /// </summary>
        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new FASimulationLogic();
        }
    }
}
