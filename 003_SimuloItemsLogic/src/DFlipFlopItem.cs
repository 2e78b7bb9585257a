/*
 * Defines a clocked flip-flop item. Input 1 is watched for a low-to-high change, and on that
 * change input 0 is copied to output 0 and its inverse to output 1. Between edges the outputs are
 * not written, so they keep whatever values the last edge set.
 */
using DiagramDesigner;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class DFlipFlopItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "When the clock C1 goes high, D is transferred to Q.";
            Title = "D-FlipFlop";
            Assignment = "FlipFlops";

            xContent.Add("DFlipFlop");
            xConnectorDecorator = "DFlipFlopConnectors";
            xFile = StencilConstants.FlipFlops;

            ItemSize = DiagramDesignerConstants.ItemSizeM;
        }

        #region ItemLogic Creators
        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new DFlipFlopDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new DFlipFlopSimulationLogic();
        }
        #endregion
    }

    /// <summary>
    /// ItemDiagramLogic for the d-flipflop-item.
    /// </summary>
    public class DFlipFlopDiagramLogic : IntermediateDiagramLogic
    {
        public DFlipFlopDiagramLogic(DesignerItem parent) : base(parent) { }
    }


    /// <summary>
    /// ItemSimulationLogic for the d-flipflop-item.
    /// </summary>
    public class DFlipFlopSimulationLogic : IntermediateSimulationLogic
    {
        /// <summary>
        /// Last clock level seen as high. It starts false, so a clock that is already high on the
        /// first Simulate call counts as a rising edge.
        /// </summary>
        private bool OldSignal { get; set; }

        public override void Simulate()
        {
            if (this.InputList[1].Signal && !OldSignal)
            {
                this.OutputList[0].Signal = this.InputList[0].Signal;
                this.OutputList[1].Signal = !this.InputList[0].Signal;

                OldSignal = true;
            }

            // Edge detection is rearmed only once the clock drops; while the clock stays high,
            // repeated calls leave the outputs alone.
            if (!this.InputList[1].Signal && OldSignal == true)
            {
                OldSignal = false;
            }
        }
    }
}
