/*
 * Computes the AND of all input signals and writes it to the first output on each Simulate call.
 */
using Simulo.Core;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class AndGateSimulationLogic : IntermediateSimulationLogic
    {
        public override void Simulate()
        {
            // Starts high, so an empty input list gives a high output; the first low input ends
            // the scan.
            bool result = true;
            for (int i = 0; i < InputList.Count; i++)
            {
                bool signal = InputList[i].Signal;
                if (!signal)
                {
                    result = false;
                    break;
                }
            }
            OutputList[0].Signal = result;
        }
    }
}
