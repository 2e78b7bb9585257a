/*
 * Checks the stepping rules of SimpleSimulationManager through small circuits built with Circuit:
 * how far a change spreads in one Update, which direction a wire carries a signal, when
 * InputSignalsChanged is set, and what Stop and Start do to the signals. The asserts after each
 * Step pin these rules down one step at a time, so a change to the order in which the manager
 * works shows up as a failure at a specific step.
 */
using Simulo.Core.Items;
using Simulo.Items.Logic;
using Xunit;

namespace Simulo.Tests
{
    public class SimulationManagerTests
    {
        [Fact]
        public void ChangeTravelsOneItemAStep()
        {
            // Switch -> NOT -> AND, whose other input comes from VCC.
            Circuit circuit = new Circuit();
            SwitchSimulationLogic input = circuit.Add<SwitchSimulationLogic>(new SwitchItem(), 0, 1);
            IntermediateSimulationLogic not = circuit.Add<IntermediateSimulationLogic>(new NotGateItem(), 1, 1);
            IntermediateSimulationLogic vcc = circuit.Add<IntermediateSimulationLogic>(new VCCItem(), 0, 1);
            IntermediateSimulationLogic and = circuit.Add<IntermediateSimulationLogic>(new AndGateItem(), 2, 1);
            circuit.Wire(input.OutputList[0], not.InputList[0]);
            circuit.Wire(not.OutputList[0], and.InputList[0]);
            circuit.Wire(vcc.OutputList[0], and.InputList[1]);
            circuit.Start();

            // Two steps after Start settle the chain with the switch low: NOT is high, so AND sees
            // two high inputs.
            circuit.Step(2);
            Assert.True(and.OutputList[0].Signal);

            input.Status = true;
            // After the first step only the switch output has changed; the NOT output still
            // reflects the old input.
            circuit.Step();
            Assert.True(input.OutputList[0].Signal);
            Assert.True(not.OutputList[0].Signal);
            // The second step carries the change through NOT; AND has not simulated it yet.
            circuit.Step();
            Assert.False(not.OutputList[0].Signal);
            Assert.True(and.OutputList[0].Signal);
            // The third step reaches AND, so a change crosses one item per step.
            circuit.Step();
            Assert.False(and.OutputList[0].Signal);
        }

        [Fact]
        public void OnlyOutputsDriveInputs()
        {
            // The first NOT gate's input is wired both to the switch and to the second gate's
            // input, which stays low.
            Circuit circuit = new Circuit();
            SwitchSimulationLogic input = circuit.Add<SwitchSimulationLogic>(new SwitchItem(), 0, 1);
            IntermediateSimulationLogic first = circuit.Add<IntermediateSimulationLogic>(new NotGateItem(), 1, 1);
            IntermediateSimulationLogic second = circuit.Add<IntermediateSimulationLogic>(new NotGateItem(), 1, 1);
            circuit.Wire(input.OutputList[0], first.InputList[0]);
            // This wire joins two input nodes; the asserts below expect the switch's high to reach
            // the first gate but not the second.
            circuit.Wire(first.InputList[0], second.InputList[0]);
            circuit.Start();

            input.Status = true;
            // Three steps are more than this chain needs, so a low second input cannot be put down
            // to timing.
            circuit.Step(3);
            Assert.True(first.InputList[0].Signal);
            Assert.False(second.InputList[0].Signal);
            Assert.True(second.OutputList[0].Signal);
        }

        [Fact]
        public void InputSignalsChangedOnlyInTheStepOfAChange()
        {
            Circuit circuit = new Circuit();
            SwitchSimulationLogic input = circuit.Add<SwitchSimulationLogic>(new SwitchItem(), 0, 1);
            IntermediateSimulationLogic light = circuit.Add<IntermediateSimulationLogic>(new SimpleLightItem(), 1, 0);
            circuit.Wire(input.OutputList[0], light.InputList[0]);
            circuit.Start();

            circuit.Step();
            Assert.False(light.InputSignalsChanged);
            input.Status = true;
            // The switch output changes in this step, but the light sees no change until the next
            // one.
            circuit.Step();
            Assert.False(light.InputSignalsChanged);
            circuit.Step();
            Assert.True(light.InputSignalsChanged);
            // With no further change, the flag drops back to false.
            circuit.Step();
            Assert.False(light.InputSignalsChanged);
        }

        [Fact]
        public void StopHoldsTheSignalsAndStartClearsThem()
        {
            Circuit circuit = new Circuit();
            IntermediateSimulationLogic vcc = circuit.Add<IntermediateSimulationLogic>(new VCCItem(), 0, 1);
            IntermediateSimulationLogic not = circuit.Add<IntermediateSimulationLogic>(new NotGateItem(), 1, 1);
            circuit.Wire(vcc.OutputList[0], not.InputList[0]);
            circuit.Start();
            circuit.Step();

            // After Stop, further Update calls leave every signal as it was: VCC stays high while
            // the NOT input, not yet carried over, stays low.
            circuit.Manager.Stop();
            circuit.Step(2);
            Assert.True(vcc.OutputList[0].Signal);
            Assert.False(not.InputList[0].Signal);
            Assert.True(not.OutputList[0].Signal);

            // Start is called on the manager directly, reusing the lists Circuit.Start handed it,
            // and clears the signals without any Update.
            circuit.Manager.Start();
            Assert.False(vcc.OutputList[0].Signal);
            Assert.False(not.OutputList[0].Signal);
        }
    }
}
