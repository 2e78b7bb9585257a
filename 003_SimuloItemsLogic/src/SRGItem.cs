/*
 * Defines a four-bit shift register item whose state is kept in its own four outputs. Simulate
 * detects a low-to-high change on input 1. On that edge a high input 0 clears every output;
 * otherwise each bit moves one place toward output 3 and input 2 enters at output 0. OldSignal
 * records the last high clock, so a clock held high shifts only once.
 */
using DiagramDesigner;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class SRGItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "The data from 1D is shifted down the line when the clock goes high.";
            Title = "4Bit Shift Register";
            Assignment = "Misc";

            xContent.Add("SRG");
            xConnectorDecorator = "SRGConnectors";
            xFile = StencilConstants.Misc;

            ItemSize = DiagramDesignerConstants.ItemSizeXXL;
        }

        #region ItemLogic Creators
        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new SRGDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new SRGSimulationLogic();
        }
        #endregion
    }

    /// <summary>
    /// ItemDiagramLogic for the srg-item.
    /// </summary>
    public class SRGDiagramLogic : IntermediateDiagramLogic
    {
        public SRGDiagramLogic(DesignerItem parent) : base(parent) { }
    }


    /// <summary>
    /// ItemSimulationLogic for the srg-item.
    /// </summary>
    public class SRGSimulationLogic : IntermediateSimulationLogic
    {
        private bool OldSignal { get; set; }

        public override void Simulate()
        {
            // We simulate the srg item here
            if (this.InputList[1].Signal && !OldSignal)
            {
                // Input 0 takes priority over shifting: while it is high, each clock edge only
                // clears the register.
                if (this.InputList[0].Signal)
                {
                    this.OutputList[0].Signal = false;
                    this.OutputList[1].Signal = false;
                    this.OutputList[2].Signal = false;
                    this.OutputList[3].Signal = false;
                }
                else
                {
                    // Copies run from the highest index down so each output reads its neighbour
                    // before that neighbour is overwritten. For example, outputs 0 to 3 holding
                    // 1,0,1,1 with input 2 low become 0,1,0,1.
                    this.OutputList[3].Signal = this.OutputList[2].Signal;
                    this.OutputList[2].Signal = this.OutputList[1].Signal;
                    this.OutputList[1].Signal = this.OutputList[0].Signal;
                    this.OutputList[0].Signal = this.InputList[2].Signal;
                }

                OldSignal = true;
            }

            if (!this.InputList[1].Signal && OldSignal == true)
            {
                OldSignal = false;
            }
        }
    }
}
