/*
 * Drives the first output low on every Simulate call, whatever the inputs.
 */
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class GNDSimulationLogic : IntermediateSimulationLogic
    {
        public override void Simulate()
        {
            OutputList[0].Signal = false;
        }
    }
}
