/*
 * Registers the push-button item. OnInitialize fills in its title, description, switch stencil
 * entry and small size after the base setup, and the two factory methods return
 * PushButtonItemLogic for the designer surface and PushButtonSimulationLogic for the simulator.
 */
using DiagramDesigner;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class PushButtonItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "A push button.";
            Title = "Push-button";
            Assignment = "Switches";

            xContent.Add("PushButton");
            xConnectorDecorator = "PushButtonConnectors";
            xFile = StencilConstants.Switches;

            ItemSize = DiagramDesignerConstants.ItemSizeS;
        }

        #region ItemLogic Creators
        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new PushButtonItemLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new PushButtonSimulationLogic();
        }
        #endregion
    }
}
