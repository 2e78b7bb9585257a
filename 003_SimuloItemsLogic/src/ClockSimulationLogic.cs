/*
 * Toggles the first output each time at least Interval milliseconds have passed, timed by a
 * stopwatch started on the first Simulate call.
 */
using System.Diagnostics;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class ClockSimulationLogic : IntermediateSimulationLogic
    {
        private Stopwatch Time { get; set; }

        public double Interval { get; set; }

        public override void Simulate()
        {
            if (Time == null)
            {
                Time = new Stopwatch();
                Time.Start();
            }

            // Checked only when Simulate runs, so a toggle can land later than Interval by up to
            // the gap between calls; restarting the stopwatch drops that excess.
            if (Time.ElapsedMilliseconds >= Interval)
            {
                OutputList[0].Signal = !OutputList[0].Signal;
                Time.Reset();
                Time.Start();
            }
        }
    }
}
