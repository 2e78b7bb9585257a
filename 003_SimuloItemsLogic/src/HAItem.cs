/*
 * Describes the half adder type. OnInitialize sets its text, its stencil keys under the ALU group
 * and its large size. The factory methods pair it with HADiagramLogic and HASimulationLogic, which
 * reads two inputs.
 */
using System.Windows;
using DiagramDesigner;
using Simulo.Core;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class HAItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "Adds two or more one-digit binary values.";
            Title = "Half Adder";
            Assignment = "ALU";

            xContent.Add("HA");
            xConnectorDecorator = "HAConnectors";
            xFile = StencilConstants.ALU;
            ItemSize = DiagramDesignerConstants.ItemSizeL;
        }

        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new HADiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new HASimulationLogic();
        }
    }
}
