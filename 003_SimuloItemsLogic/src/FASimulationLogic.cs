/*
 * Adds three input bits: output 0 is the sum bit and output 1 is the carry.
 */
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class FASimulationLogic : IntermediateSimulationLogic
    {
        public override void Simulate()
        {
            bool atInput = InputList[0].Signal;
            bool btInput = InputList[1].Signal;
            bool ctInput = InputList[2].Signal;

            // High when an odd number of inputs are high, so inputs 1,1,0 give a sum of 0 and a
            // carry of 1, and 1,1,1 give 1 and 1.
            OutputList[0].Signal = (atInput ^ btInput ^ ctInput) ||
                                   ((atInput && btInput) && ctInput);

            OutputList[1].Signal = (btInput && ctInput) || (atInput && ctInput) || (atInput && btInput);
        }
    }
}
