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

            circuit.Step(2);
            Assert.True(and.OutputList[0].Signal);

            input.Status = true;
            circuit.Step();
            Assert.True(input.OutputList[0].Signal);
            Assert.True(not.OutputList[0].Signal);
            circuit.Step();
            Assert.False(not.OutputList[0].Signal);
            Assert.True(and.OutputList[0].Signal);
            circuit.Step();
            Assert.False(and.OutputList[0].Signal);
        }
    }
}
