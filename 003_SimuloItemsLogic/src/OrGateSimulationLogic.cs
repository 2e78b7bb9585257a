/*
 * Writes the OR of all inputs to the first output on each Simulate call.
 */
using Simulo.Core;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class OrGateSimulationLogic : IntermediateSimulationLogic
    {
        public override void Simulate()
        {
            // Starts low, so an empty input list gives a low output; the first high input ends the
            // scan.
            bool result = false;
            for (int i = 0; i < InputList.Count; i++)
            {
                bool signal = InputList[i].Signal;
                if (signal)
                {
                    result = true;
                    break;
                }
            }
            OutputList[0].Signal = result;
        }
    }
}
