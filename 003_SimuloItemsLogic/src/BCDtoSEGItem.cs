/*
 * Defines a diagram item that reads four input signals and writes seven output signals through
 * fixed logic. The type-data class sets the item's text, stencil entry and size and acts as the
 * factory for its diagram and simulation logic. The diagram logic adds nothing to its base, and
 * all behaviour lives in Simulate, which reads inputs 0 to 3 and writes outputs 0 to 6 on every
 * call without keeping any state.
 */
using DiagramDesigner;
using Simulo.Core.Items;
using System;

namespace Simulo.Items.Logic
{
    public class BCDtoSEGItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "Converts BCD code to seven segment code.";
            Title = "BCD to 7-SEG Converter";
            Assignment = "Misc";

            xContent.Add("BCDtoSEG");
            xConnectorDecorator = "BCDtoSEGConnectors";
            xFile = StencilConstants.Misc;

            ItemSize = DiagramDesignerConstants.ItemSizeXXL;
        }

        #region ItemLogic Creators
        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new BCDtoSEGDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new BCDtoSEGSimulationLogic();
        }
        #endregion
    }

    /// <summary>
    /// ItemDiagramLogic for the bcdtoseg-item.
    /// </summary>
    public class BCDtoSEGDiagramLogic : IntermediateDiagramLogic
    {
        public BCDtoSEGDiagramLogic(DesignerItem parent) : base(parent) { }
    }


    /// <summary>
    /// ItemSimulationLogic for the bcdtoseg-item.
    /// </summary>
    public class BCDtoSEGSimulationLogic : IntermediateSimulationLogic
    {
        public override void Simulate()
        {
            bool A = this.InputList[0].Signal;
            bool B = this.InputList[1].Signal;
            bool C = this.InputList[2].Signal;
            bool D = this.InputList[3].Signal;

            // Each output is the negation of an OR of full four-input minterms, so it is low only
            // for the combinations listed and high for every other one. For example, with A high
            // and B, C, D low, the first minterm here matches and a1 is false; with all four
            // inputs low, a7's first term matches and a7 is false.
            bool a1 = !((A & (!B) & (!C) & (!D)) | ((!A) & (!B) & C & (!D)) | (A & B & (!C) & D) | (A & (!B) & C & D));
            bool a2 = !((A & (!B) & C & (!D)) | ((!A) & B & C & (!D)) | (A & B & (!C) & D) | ((!A) & (!B) & C & D) | ((!A) & B & C & D) | (A & B & C & D));
            bool a3 = !(( (!A) & B &(!C) & (!D)) | ((!A) & (!B) & C & D) | ((!A) & B & C & D) | (A & B & C & D));
            bool a4 = !((A & (!B) & (!C) & (!D)) | ((!A) & (!B) & C & (!D)) | (A & B & C & (!D)) | ((!A) & B & (!C) & D) | (A & B & C & D));
            bool a5 = !((A & (!B) & (!C) & (!D)) | (A & B & (!C) & (!D)) | (A & (!B) & C & (!D)) | (A & (!B) & (!C) & D) | ((!A) & (!B) & C & (!D)) | (A & B & C & (!D)));
            bool a6 = !((A & (!B) & (!C) & (!D)) | ((!A) & B & (!C) & (!D)) | (A & B & C & (!D)) | (A & B & (!C) & (!D)) | (A & (!B) & C & D));
            bool a7 = !(((!A) & (!B) & (!C) & (!D)) | (A & (!B) & (!C) & (!D)) | (A & B & C & (!D)) | ((!A) & (!B) & C & D));
            this.OutputList[0].Signal = a1;
            this.OutputList[1].Signal = a2;
            this.OutputList[2].Signal = a3;
            this.OutputList[3].Signal = a4;
            this.OutputList[4].Signal = a5;
            this.OutputList[5].Signal = a6;
            this.OutputList[6].Signal = a7;

        }
    }
}
