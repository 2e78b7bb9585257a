/*
 * Defines a NOR gate item that accepts a variable number of inputs, up to four, and drives one
 * output. Simulate scans the inputs in order and inverts their OR, stopping at the first high
 * input because later inputs cannot change the result.
 */
using DiagramDesigner;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class NOrGateItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "The outputs of all NOR gates are low if any of the inputs are high. ";
            Title = "NOR-Gate";
            Assignment = "Gates";

            xContent.Add("NOr");
            xConnectorDecorator = "NOrConnectors";
            xFile = StencilConstants.Gates;

            ItemSize = DiagramDesignerConstants.ItemSizeM;
            VariableInputs = true;
            MaxInputs = 4;
        }

        #region ItemLogic Creators
        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new NOrGateDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new NOrGateSimulationLogic();
        }
        #endregion
    }

    /// <summary>
    /// ItemDiagramLogic for the nor-gate-item.
    /// </summary>
    public class NOrGateDiagramLogic : IntermediateDiagramLogic
    {
        public NOrGateDiagramLogic(DesignerItem parent) : base(parent) { }
    }


    /// <summary>
    /// ItemSimulationLogic for the nor-gate-item.
    /// </summary>
    public class NOrGateSimulationLogic : IntermediateSimulationLogic
    {
        public override void Simulate()
        {
            // Stays false unless a high input is found; with an empty input list the loop never
            // runs and the output is high.
            bool result = false;
            for (int i = 0; i < this.InputList.Count; i++)
            {
                bool signal = this.InputList[i].Signal;
                if (signal)
                {
                    result = true;
                    break; // 1 or 1 is still 1
                }
            }
            // Example: inputs low, high, low set result at index 1, so the output goes low; inputs
            // that are all low leave it high.
            this.OutputList[0].Signal = !result;
        }
    }
}
