using System.Collections.Generic;

namespace Simulo.Core.Simulation
{
    /// <summary>
    /// One item during a run: its input and output nodes in connector order.
    /// </summary>
    public abstract class SimulationItem
    {
        public SimulationItem()
        {
            InputList = new List<ItemNode>();
            OutputList = new List<ItemNode>();
        }

        public List<ItemNode> InputList { get; set; }
        public List<ItemNode> OutputList { get; set; }

        /// <summary>
        /// The item on the canvas.
        /// </summary>
        public object ReferencedItem { get; set; }

        /// <summary>
        /// True when an input changed in the last step of the manager.
        /// </summary>
        public bool InputSignalsChanged { get; set; }

        /// <summary>
        /// Sets the outputs from the inputs and the item's own state.
        /// </summary>
        public abstract void Simulate();
    }
}
