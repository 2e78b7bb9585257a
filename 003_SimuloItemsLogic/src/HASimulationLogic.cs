/*
 * Adds two input bits: output 0 is their XOR as the sum and output 1 their AND as the carry, so
 * inputs 1,1 give 0 and 1.
 */
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class HASimulationLogic : IntermediateSimulationLogic
    {
        public override void Simulate()
        {
            bool atInput = InputList[0].Signal;
            bool btInput = InputList[1].Signal;
            OutputList[0].Signal = (atInput ^ btInput);
            OutputList[1].Signal = (atInput && btInput);
        }
    }
}
