/*
 * Puts the Status copied from the designer's push button onto the first output on each Simulate
 * call.
 */
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class PushButtonSimulationLogic : IntermediateSimulationLogic
    {
        public bool Status { get; set; }

        public override void Simulate()
        {
            OutputList[0].Signal = Status;
        }
    }
}
