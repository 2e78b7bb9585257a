using Simulo.Core.Simulation;

namespace Simulo.Core.Items
{
    /// <summary>
    /// The simulation side of an item.
    /// </summary>
    public abstract class IntermediateSimulationLogic : SimulationItem
    {
        /// <summary>
        /// Hands what the item shows to its diagram logic after a step; nothing by default.
        /// </summary>
        public virtual void CopyDataTo(IntermediateDiagramLogic item)
        {
        }
    }
}
