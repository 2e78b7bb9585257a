/*
 * Checks each part's logic by driving every input from a switch and reading its output nodes after
 * each Circuit.Set. Build gives each case a fresh, started circuit, so the state held by
 * flip-flops and registers never carries over between tests or between the gates looped over in
 * one test. Input i is packed into bit i of the switch value, so one number writes a whole input
 * pattern. Set steps twice so the part has simulated the new inputs before the asserts read its
 * outputs.
 */
using System;
using System.Linq;
using Simulo.Core.Items;
using Simulo.Items.Logic;
using Xunit;

namespace Simulo.Tests
{
    public class PartTests
    {
        /// <summary>
        /// The part with the given inputs and outputs, a switch on each input, started.
        /// </summary>
        private static (Circuit, IntermediateSimulationLogic, SwitchSimulationLogic[]) Build(IntermediateTypeData type, int inputs, int outputs)
        {
            Circuit circuit = new Circuit();
            IntermediateSimulationLogic part = circuit.Add<IntermediateSimulationLogic>(type, inputs, outputs);
            SwitchSimulationLogic[] switches = circuit.Drive(part);
            // Start hands the collected items and nodes to the manager, so every Add and Drive
            // must come before it.
            circuit.Start();
            return (circuit, part, switches);
        }

        /// <summary>
        /// Signals of the output nodes in connector order, so index 0 is Q for the flip-flops, sum
        /// for the adders and segment a for the converter.
        /// </summary>
        private static bool[] Outputs(IntermediateSimulationLogic part)
        {
            return part.OutputList.Select(n => n.Signal).ToArray();
        }

        [Fact]
        public void GatesFollowTheirTruthTables()
        {
            // Each gate's output from the number of high inputs and the number of inputs.
            var gates = new (Func<IntermediateTypeData> Create, int[] Inputs, Func<int, int, bool> Expected)[]
            {
                (() => new AndGateItem(), new[] { 2, 3 }, (high, n) => high == n),
                (() => new OrGateItem(), new[] { 2, 3 }, (high, n) => high > 0),
                (() => new NotGateItem(), new[] { 1 }, (high, n) => high == 0),
                (() => new NAndGateItem(), new[] { 2, 3 }, (high, n) => high != n),
                (() => new NOrGateItem(), new[] { 2, 3 }, (high, n) => high == 0),
                // XOR and XNOR tell exactly one high input from any other count.
                (() => new XOrGateItem(), new[] { 2, 3 }, (high, n) => high == 1),
                (() => new XNOrGateItem(), new[] { 2, 3 }, (high, n) => high != 1),
            };

            foreach (var gate in gates)
            {
                foreach (int n in gate.Inputs)
                {
                    // A new circuit for each gate and input count, so each truth table starts from
                    // freshly built nodes.
                    var (circuit, part, switches) = Build(gate.Create(), n, 1);
                    // Covers all 2^n input patterns; for n = 3, value runs from 0 to 7.
                    for (int value = 0; value < 1 << n; value++)
                    {
                        circuit.Set(switches, value);
                        // high counts the set bits of value. Value 5 (binary 101) gives 2, so AND
                        // expects low, OR high, XOR low and XNOR high; with three inputs all high,
                        // XOR expects low because high is 3, not 1.
                        int high = Enumerable.Range(0, n).Count(i => (value >> i & 1) == 1);
                        // The message names the logic type and the input pattern, since the
                        // failing lambda alone does not tell which gate broke.
                        Assert.True(gate.Expected(high, n) == part.OutputList[0].Signal, part.GetType().Name + " with inputs " + value);
                    }
                }
            }
        }

        [Fact]
        public void SourcesGiveTheirSignals()
        {
            Circuit circuit = new Circuit();
            IntermediateSimulationLogic vcc = circuit.Add<IntermediateSimulationLogic>(new VCCItem(), 0, 1);
            IntermediateSimulationLogic gnd = circuit.Add<IntermediateSimulationLogic>(new GNDItem(), 0, 1);
            SwitchSimulationLogic basicSwitch = circuit.Add<SwitchSimulationLogic>(new SwitchItem(), 0, 1);
            PushButtonSimulationLogic pushButton = circuit.Add<PushButtonSimulationLogic>(new PushButtonItem(), 0, 1);
            ClockSimulationLogic fastClock = circuit.Add<ClockSimulationLogic>(new ClockItem(), 0, 1);
            ClockSimulationLogic slowClock = circuit.Add<ClockSimulationLogic>(new ClockItem(), 0, 1);
            // Only the slow clock's Interval is changed; fastClock keeps the value it is created
            // with.
            slowClock.Interval = 3600000;
            circuit.Start();

            // One step after Start sets each source's output; the switch and push button stay low
            // while their Status is false.
            circuit.Step();
            Assert.True(vcc.OutputList[0].Signal);
            Assert.False(gnd.OutputList[0].Signal);
            Assert.False(basicSwitch.OutputList[0].Signal);
            Assert.False(pushButton.OutputList[0].Signal);

            basicSwitch.Status = true;
            pushButton.Status = true;
            circuit.Step();
            Assert.True(basicSwitch.OutputList[0].Signal);
            Assert.True(pushButton.OutputList[0].Signal);
            // Clearing Status drops the push button's output at the next step.
            pushButton.Status = false;
            circuit.Step();
            Assert.False(pushButton.OutputList[0].Signal);

            // At interval 0 the clock toggles every step; at an hour it holds.
            Assert.True(fastClock.OutputList[0].Signal);
            // Three steps have run and the fast clock is high; this fourth step flips it low while
            // the slow clock stays low.
            circuit.Step();
            Assert.False(fastClock.OutputList[0].Signal);
            Assert.False(slowClock.OutputList[0].Signal);
        }

        [Fact]
        public void DFlipFlopTakesDOnTheRisingClockEdgeOnly()
        {
            // Inputs D, C1; outputs Q, NotQ. Switch values are D + 2 * C1.
            var (circuit, part, switches) = Build(new DFlipFlopItem(), 2, 2);

            // Value 1 is D high with C1 low, so there is no edge and Q and NotQ stay low as
            // started.
            circuit.Set(switches, 1);
            Assert.Equal(new[] { false, false }, Outputs(part));
            // Value 3 raises C1 with D high; the rising edge stores D, giving Q high and NotQ low.
            circuit.Set(switches, 3);
            Assert.Equal(new[] { true, false }, Outputs(part));
            // Value 2 drops D while C1 stays high; with no new edge Q holds.
            circuit.Set(switches, 2);
            Assert.Equal(new[] { true, false }, Outputs(part));
            // Passing through 0 lowers C1 so that 2 makes a fresh rising edge, now with D low,
            // which clears Q and raises NotQ.
            circuit.Set(switches, 0);
            circuit.Set(switches, 2);
            Assert.Equal(new[] { false, true }, Outputs(part));
        }

        [Fact]
        public void JKFlipFlopSetsResetsAndTogglesOnTheRisingClockEdge()
        {
            // Inputs J, C1, K; outputs Q, NotQ. Switch values are J + 2 * C1 + 4 * K.
            var (circuit, part, switches) = Build(new JKFlipFlopItem(), 3, 2);

            // 1 then 3 raises C1 with only J high, setting Q.
            circuit.Set(switches, 1);
            circuit.Set(switches, 3);
            Assert.Equal(new[] { true, false }, Outputs(part));
            // 6 keeps C1 high while K rises, so there is no edge and Q stays set.
            circuit.Set(switches, 6);
            Assert.Equal(new[] { true, false }, Outputs(part));
            // 4 lowers C1 with K high; 6 is then a rising edge with only K, resetting Q.
            circuit.Set(switches, 4);
            circuit.Set(switches, 6);
            Assert.Equal(new[] { false, true }, Outputs(part));
            // 5 then 7 gives a rising edge with J and K both high, which toggles Q; the same pair
            // again toggles it back.
            circuit.Set(switches, 5);
            circuit.Set(switches, 7);
            Assert.Equal(new[] { true, false }, Outputs(part));
            circuit.Set(switches, 5);
            circuit.Set(switches, 7);
            Assert.Equal(new[] { false, true }, Outputs(part));
        }

        [Fact]
        public void RSFlipFlopSetsResetsAndHolds()
        {
            // Inputs S, R; outputs Q, NotQ. Switch values are S + 2 * R.
            var (circuit, part, switches) = Build(new RSFlipFlopItem(), 2, 2);

            // 1 is S alone, setting Q.
            circuit.Set(switches, 1);
            Assert.Equal(new[] { true, false }, Outputs(part));
            // 0 releases both inputs and Q holds.
            circuit.Set(switches, 0);
            Assert.Equal(new[] { true, false }, Outputs(part));
            // 3 has S and R both high; the test expects the set state to stay as it was.
            circuit.Set(switches, 3);
            Assert.Equal(new[] { true, false }, Outputs(part));
            // 2 is R alone, resetting Q; the following 0 holds that state.
            circuit.Set(switches, 2);
            Assert.Equal(new[] { false, true }, Outputs(part));
            circuit.Set(switches, 0);
            Assert.Equal(new[] { false, true }, Outputs(part));
        }

        [Fact]
        public void AddersAddTheirInputs()
        {
            // Outputs sum and carry of the number of high inputs.
            foreach (var (type, n) in new (IntermediateTypeData, int)[] { (new HAItem(), 2), (new FAItem(), 3) })
            {
                var (circuit, part, switches) = Build(type, n, 2);
                for (int value = 0; value < 1 << n; value++)
                {
                    circuit.Set(switches, value);
                    int high = Enumerable.Range(0, n).Count(i => (value >> i & 1) == 1);
                    // Sum is the parity of the high inputs and carry is two or more of them; for
                    // the full adder at value 7, high is 3, giving sum and carry both high.
                    Assert.Equal(new[] { high % 2 == 1, high >= 2 }, Outputs(part));
                }
            }
        }

        [Fact]
        public void MultiplexerPassesTheSelectedInput()
        {
            // Inputs A (select), D0, D1.
            var (circuit, part, switches) = Build(new MultiplexerItem(), 3, 1);

            for (int value = 0; value < 8; value++)
            {
                circuit.Set(switches, value);
                // Bit 0 is A, bit 1 is D0 and bit 2 is D1; with A high the output follows D1, else
                // D0. Value 5 selects a high D1, so the output is high, and value 3 selects a low
                // D1, so it is low.
                bool expected = (value & 1) == 1 ? (value & 4) != 0 : (value & 2) != 0;
                Assert.Equal(expected, part.OutputList[0].Signal);
            }
        }

        [Fact]
        public void ShiftRegisterShiftsOnTheRisingEdgeAndClears()
        {
            // Inputs R, C1, D; outputs Q1 to Q4. Switch values are R + 2 * C1 + 4 * D.
            var (circuit, part, switches) = Build(new SRGItem(), 3, 4);

            // 4 sets D with C1 low; 6 then raises C1, shifting the high D into Q1.
            circuit.Set(switches, 4);
            circuit.Set(switches, 6);
            Assert.Equal(new[] { true, false, false, false }, Outputs(part));
            // 2 drops D with C1 still high; there is no edge, so the outputs hold.
            circuit.Set(switches, 2);
            Assert.Equal(new[] { true, false, false, false }, Outputs(part));
            // 0 then 2 makes an edge with D low, moving Q1's high into Q2 and clearing Q1; 4 then
            // 6 shifts a high D in again, leaving highs in Q1 and Q3.
            circuit.Set(switches, 0);
            circuit.Set(switches, 2);
            circuit.Set(switches, 4);
            circuit.Set(switches, 6);
            Assert.Equal(new[] { true, false, true, false }, Outputs(part));

            // 5 then 7 brings R high around a rising edge, after which all four outputs are low.
            circuit.Set(switches, 5);
            circuit.Set(switches, 7);
            Assert.Equal(new[] { false, false, false, false }, Outputs(part));
        }

        [Fact]
        public void BCDConverterGivesTheSegmentsOfEachDigit()
        {
            // Segments a to g of the digits 0 to 9.
            string[] segments = { "1111110", "0110000", "1101101", "1111001", "0110011", "1011011", "1011111", "1110000", "1111111", "1111011" };
            // The four inputs hold the digit in binary, bit 0 on the first input, and the seven
            // outputs are joined as '1' and '0' characters to compare with that digit's row.
            var (circuit, part, switches) = Build(new BCDtoSEGItem(), 4, 7);

            // Only digits 0 to 9 are checked; patterns 10 to 15 are never set.
            for (int digit = 0; digit < 10; digit++)
            {
                circuit.Set(switches, digit);
                Assert.Equal(segments[digit], string.Concat(Outputs(part).Select(s => s ? '1' : '0')));
            }
        }
    }
}
