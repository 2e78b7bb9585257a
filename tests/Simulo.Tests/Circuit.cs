using System.Collections.Generic;
using Simulo.Core.Items;
using Simulo.Core.Simulation;
using Simulo.Items.Logic;

namespace Simulo.Tests
{
    /// <summary>
    /// Builds a run the way MainWindow.BuildSimulationMap does: one simulation logic per item,
    /// one node per connector (inputs first, in the stencil's order), both ends of a wire listing
    /// each other, and a SimpleSimulationManager stepping them.
    /// </summary>
    internal class Circuit
    {
        private readonly List<SimulationItem> _items = new List<SimulationItem>();
        private readonly List<ItemNode> _nodes = new List<ItemNode>();

        public SimpleSimulationManager Manager { get; } = new SimpleSimulationManager();

        public T Add<T>(IntermediateTypeData type, int inputs, int outputs) where T : IntermediateSimulationLogic
        {
            type.Initialize();
            IntermediateSimulationLogic logic = type.CreateSimulationLogic();
            for (int i = 0; i < inputs + outputs; i++)
            {
                ItemNode node = new ItemNode { Parent = logic };
                (i < inputs ? logic.InputList : logic.OutputList).Add(node);
                _nodes.Add(node);
            }
            _items.Add(logic);
            return (T)logic;
        }

        public void Wire(ItemNode a, ItemNode b)
        {
            a.ConnectedNodeList.Add(b);
            b.ConnectedNodeList.Add(a);
        }

        /// <summary>
        /// A switch wired to each input of the item, in input order.
        /// </summary>
        public SwitchSimulationLogic[] Drive(IntermediateSimulationLogic item)
        {
            SwitchSimulationLogic[] switches = new SwitchSimulationLogic[item.InputList.Count];
            for (int i = 0; i < switches.Length; i++)
            {
                switches[i] = Add<SwitchSimulationLogic>(new SwitchItem(), 0, 1);
                Wire(switches[i].OutputList[0], item.InputList[i]);
            }
            return switches;
        }

        /// <summary>
        /// Sets switch i to bit i of value and steps until the driven item has simulated them.
        /// </summary>
        public void Set(SwitchSimulationLogic[] switches, int value)
        {
            for (int i = 0; i < switches.Length; i++)
                switches[i].Status = (value >> i & 1) == 1;
            Step(2);
        }

        public void Start()
        {
            Manager.Items = _items;
            Manager.Nodes = _nodes;
            Manager.Start();
        }

        public void Step(int count = 1)
        {
            for (int i = 0; i < count; i++)
                Manager.Update();
        }
    }
}
