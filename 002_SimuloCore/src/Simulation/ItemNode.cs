using System.Collections.Generic;

namespace Simulo.Core.Simulation
{
    /// <summary>
    /// One connector of an item during a run, with its signal and the nodes wired to it.
    /// </summary>
    public class ItemNode
    {
        public ItemNode()
        {
            ConnectedNodeList = new List<ItemNode>();
        }

        public bool Signal { get; set; }

        /// <summary>
        /// The simulation item the connector belongs to.
        /// </summary>
        public SimulationItem Parent { get; set; }

        /// <summary>
        /// The connector on the canvas.
        /// </summary>
        public object ReferencedItem { get; set; }

        public List<ItemNode> ConnectedNodeList { get; set; }
    }
}
