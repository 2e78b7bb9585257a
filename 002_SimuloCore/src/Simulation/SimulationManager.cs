using System.Collections.Generic;

namespace Simulo.Core.Simulation
{
    /// <summary>
    /// Steps the items of a run.
    /// </summary>
    public abstract class SimulationManager
    {
        public List<SimulationItem> Items { get; set; }
        public List<ItemNode> Nodes { get; set; }

        public abstract void Start();
        public abstract void Stop();

        /// <summary>
        /// One step of the run.
        /// </summary>
        public abstract void Update();
    }
}
