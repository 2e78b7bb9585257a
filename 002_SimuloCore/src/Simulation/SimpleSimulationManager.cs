namespace Simulo.Core.Simulation
{
    /// <summary>
    /// Each step first lets every input take the signals of the outputs wired to it, then
    /// simulates every item; so a change travels one item a step.
    /// </summary>
    public class SimpleSimulationManager : SimulationManager
    {
        private bool _running;

        public override void Start()
        {
            foreach (ItemNode node in Nodes)
                node.Signal = false;
            _running = true;
        }

        public override void Stop()
        {
            _running = false;
        }

        public override void Update()
        {
            if (!_running)
                return;

            foreach (SimulationItem item in Items)
            {
                bool changed = false;
                foreach (ItemNode input in item.InputList)
                {
                    // An input is high when an output wired to it is high; inputs wired to each
                    // other do not drive one another.
                    bool signal = input.ConnectedNodeList.Exists(n => n.Signal && n.Parent.OutputList.Contains(n));
                    if (signal != input.Signal)
                    {
                        input.Signal = signal;
                        changed = true;
                    }
                }
                item.InputSignalsChanged = changed;
            }

            foreach (SimulationItem item in Items)
                item.Simulate();
        }
    }
}
