/*
 * Defines a two-way selector item whose simulation copies one of two data inputs to its single
 * output, chosen by a select input. The type-data class supplies title, stencil and size and
 * creates the diagram and simulation logic. The diagram logic adds nothing, and Simulate keeps no
 * state between calls.
 */
using DiagramDesigner;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class MultiplexerItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "The selected input line chosen with A is transferred to the output.";
            Title = "Multiplexer";
            Assignment = "Misc";

            xContent.Add("Multiplexer");
            xConnectorDecorator = "MultiplexerConnectors";
            xFile = StencilConstants.Misc;

            ItemSize = DiagramDesignerConstants.ItemSizeL;
        }

        #region ItemLogic Creators
        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new MultiplexerDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new MultiplexerSimulationLogic();
        }
        #endregion
    }

    /// <summary>
    /// ItemDiagramLogic for the multiplexer-item.
    /// </summary>
    public class MultiplexerDiagramLogic : IntermediateDiagramLogic
    {
        public MultiplexerDiagramLogic(DesignerItem parent) : base(parent) { }
    }

    /// <summary>
    /// ItemSimulationLogic for the multiplexer-item.
    /// </summary>
    public class MultiplexerSimulationLogic : IntermediateSimulationLogic
    {
        /// <summary>
        /// Input 0 is the select line: low passes input 1 through and high passes input 2, so all
        /// three inputs must exist. For example, select high with input 1 low and input 2 high
        /// gives a high output.
        /// </summary>
        public override void Simulate()
        {
            // We simulate the multiplexer item here
            if (!this.InputList[0].Signal)
                this.OutputList[0].Signal = this.InputList[1].Signal;
            else
                this.OutputList[0].Signal = this.InputList[2].Signal;
        }
    }
}
