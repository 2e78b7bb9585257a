/*
 * Edge-triggered flip-flop: when input 1 goes from low to high, inputs 0 and 2 set, clear or
 * toggle the complementary outputs 0 and 1.
 */
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class JKFlipFlopSimulationLogic : IntermediateSimulationLogic
    {
        /// <summary>
        /// Holds the level of input 1 as last seen, so a high level that lasts across several calls
        /// fires only once.
        /// </summary>
        private bool OldSignal { get; set; }

        public override void Simulate()
        {
            if (InputList[1].Signal && !OldSignal)
            {
                if (InputList[0].Signal && !InputList[2].Signal)
                {
                    OutputList[0].Signal = true;
                    OutputList[1].Signal = false;
                }

                if (InputList[2].Signal && !InputList[0].Signal)
                {
                    OutputList[0].Signal = false;
                    OutputList[1].Signal = true;
                }
                // Both high toggles the outputs, and both low leaves them unchanged. The three
                // conditions exclude each other, so at most one branch runs.
                if (InputList[0].Signal && InputList[2].Signal)
                {
                    OutputList[0].Signal = !OutputList[0].Signal;
                    OutputList[1].Signal = !OutputList[1].Signal;
                }
                OldSignal = true;
            }
            if (!InputList[1].Signal && OldSignal)
            {
                OldSignal = false;
            }
        }
    }
}
