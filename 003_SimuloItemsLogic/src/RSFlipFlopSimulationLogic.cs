/*
 * Level-triggered latch: input 0 alone high sets output 0 high and output 1 low, and input 1 alone
 * high does the reverse.
 */
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class RSFlipFlopSimulationLogic : IntermediateSimulationLogic
    {
        public override void Simulate()
        {
            // When both inputs are equal, neither branch runs and the outputs keep their previous
            // values.
            if (InputList[0].Signal && !InputList[1].Signal)
            {
                OutputList[0].Signal = true;
                OutputList[1].Signal = false;
            }

            if (InputList[1].Signal && !InputList[0].Signal)
            {
                OutputList[0].Signal = false;
                OutputList[1].Signal = true;
            }
        }
    }
}
