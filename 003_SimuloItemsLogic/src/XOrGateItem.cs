/*
 * Defines a gate item with up to four inputs whose output is high exactly when one input is high.
 * Simulate scans the inputs in order, setting result at the first high one and clearing it and
 * stopping at the second, then writes result unchanged to output 0.
 */
using DiagramDesigner;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class XOrGateItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "Gives a high output if either, but not both, of its two inputs are high.";
            Title = "XOR-Gate";
            Assignment = "Gates";

            xContent.Add("XOr");
            xConnectorDecorator = "XOrConnectors";
            xFile = StencilConstants.Gates;

            ItemSize = DiagramDesignerConstants.ItemSizeM;
            VariableInputs = true;
            MaxInputs = 4;
        }

        #region ItemLogic Creators
        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new XOrGateDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new XOrGateSimulationLogic();
        }
        #endregion
    }

    /// <summary>
    /// ItemDiagramLogic for the xor-gate-item.
    /// </summary>
    public class XOrGateDiagramLogic : IntermediateDiagramLogic
    {
        public XOrGateDiagramLogic(DesignerItem parent) : base(parent) { }
    }


    /// <summary>
    /// ItemSimulationLogic for the xor-gate-item.
    /// </summary>
    public class XOrGateSimulationLogic : IntermediateSimulationLogic
    {
        public override void Simulate()
        {
            // We simulate the xor-gate item here
            bool result = false;
            for (int i = 0; i < this.InputList.Count; i++)
            {
                bool signal = this.InputList[i].Signal;
                if(signal)
                {
                    // A second high input ends the scan with result false, so two, three or four
                    // high inputs all give a low output.
                    if (result)
                    {
                        result = false;
                        break;
                    }
                    else
                        result = true;
                }
                    
            }
            // Examples: 0,1,0,0 gives high; 1,1,0,0 stops at index 1 and gives low; an empty input
            // list gives low.
            this.OutputList[0].Signal = result;
        }
    }
}
