/*
 * Writes the negated AND of all inputs to the first output, so any low input makes the output
 * high.
 */
using Simulo.Core;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class NAndGateSimulationLogic : IntermediateSimulationLogic
    {
        public override void Simulate()
        {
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
            // An empty input list leaves result true before negation, so the output is low.
            OutputList[0].Signal = (! result);
        }
    }
}
