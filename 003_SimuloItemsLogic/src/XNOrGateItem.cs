/*
 * Defines a gate item with up to four inputs whose output is low exactly when one input is high.
 * Simulate scans the inputs, setting result at the first high one and clearing it at the second,
 * then drives the inverse of result onto output 0.
 */
using DiagramDesigner;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class XNOrGateItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "It will give a low output if either, but not both, of its two inputs are high.";
            Title = "XNOR-Gate";
            Assignment = "Gates";

            xContent.Add("XNOr");
            xConnectorDecorator = "XNOrConnectors";
            xFile = StencilConstants.Gates;

            ItemSize = DiagramDesignerConstants.ItemSizeM;
            VariableInputs = true;
            MaxInputs = 4;
        }

        #region ItemLogic Creators
        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new XNOrGateDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new XNOrGateSimulationLogic();
        }
        #endregion
    }

    /// <summary>
    /// ItemDiagramLogic for the xnor-gate-item.
    /// </summary>
    public class XNOrGateDiagramLogic : IntermediateDiagramLogic
    {
        public XNOrGateDiagramLogic(DesignerItem parent) : base(parent) { }
    }

    /// <summary>
    /// ItemSimulationLogic for the xnor-gate-item.
    /// </summary>
    public class XNOrGateSimulationLogic : IntermediateSimulationLogic
    {
        public override void Simulate()
        {
            // True only while exactly one high input has been seen; with no inputs or only low
            // ones it stays false and the output is high.
            bool result = false;
            for (int i = 0; i < this.InputList.Count; i++)
            {
                bool signal = this.InputList[i].Signal;
                if (signal)
                {
                    // A second high input ends the scan: result is reset to false and the output
                    // becomes high regardless of later inputs.
                    if (result)
                    {
                        result = false;
                        break;
                    }
                    else
                        result = true;
                }
            }
            // Examples: inputs 1,0,0,0 give a low output. Inputs 1,0,1,1 stop at index 2 with
            // result false, so the output is high, and any three high inputs also give a high
            // output.
            this.OutputList[0].Signal = !result;
        }
    }
}
