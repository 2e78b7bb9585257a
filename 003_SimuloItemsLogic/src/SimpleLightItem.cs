/*
 * Defines a lamp item that shows its single input as a coloured light. The simulation logic has an
 * empty Simulate and instead passes input 0 and the changed flag to the diagram logic in
 * CopyDataTo. Draw then paints the lamp red or white, but only when that flag is set, and clears
 * the flag afterwards so the brush is not rewritten until the next change is copied.
 */
using DiagramDesigner;
using Simulo.Core.Items;
using System.Windows.Media;
using System.Windows.Controls;

namespace Simulo.Items.Logic
{
    public class SimpleLightItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "Lights up if input is true.";
            Title = "Simple Light";
            Assignment = "Display";

            xContent.Add("SimpleLight");
            xConnectorDecorator = "SimpleLightConnectors";
            xFile = StencilConstants.Display;

            ItemSize = DiagramDesignerConstants.ItemSizeS;
            // CopyDataTo reads InputList[0], so the item needs at least one input.
            MinInputs = 1;
        }

        #region ItemLogic Creators
        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new SimpleLightDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new SimpleLightSimulationLogic();
        }
        #endregion
    }

    /// <summary>
    /// ItemDiagramLogic for the simplelight-item.
    /// </summary>
    public class SimpleLightDiagramLogic : IntermediateDiagramLogic
    {
        public bool Status { get; set; }
        public bool ForceToReload { get; set; }
        public bool FirstDraw { get; set; }

        public SimpleLightDiagramLogic(DesignerItem parent)
            : base(parent)
        {
            FirstDraw = true;
        }

        public override void Draw()
        {
            // The first Draw paints the lamp white whatever Status holds, so a lamp starts off
            // until a change arrives.
            if (FirstDraw == true)
            {
                this.GetLightBrush().Color = Brushes.White.Color;
                FirstDraw = false;
            }
            if(this.ForceToReload)
            {
                if (this.Status)
                {
                    this.GetLightBrush().Color = Brushes.Red.Color;
                }
                else
                {
                    this.GetLightBrush().Color = Brushes.White.Color;
                }

                // Because of this reset, later Draw calls skip repainting until CopyDataTo sets
                // the flag again from InputSignalsChanged.
                this.ForceToReload = false;
            }
            
         }

        /// <summary>
        /// Walks the parent ContentControl's Image, DrawingImage and DrawingGroup and returns the
        /// SolidColorBrush of child 0, so colour changes made through it show directly in the
        /// item's picture.
        /// </summary>
        public SolidColorBrush GetLightBrush()
        {
            var image = (this.Parent as ContentControl).Content as Image;
            var drawingImage = image.Source as DrawingImage;
            var drawing = drawingImage.Drawing as DrawingGroup;
            var light = drawing.Children[0] as GeometryDrawing;
            return light.Brush as SolidColorBrush;
        }

        /// <summary>
        /// Clear paints the lamp white (off).
        /// </summary>
        public override void Clear()
        {
            this.GetLightBrush().Color = Brushes.White.Color;
        }
    }


    /// <summary>
    /// ItemSimulationLogic for the simplelight-item.
    /// </summary>
    public class SimpleLightSimulationLogic : IntermediateSimulationLogic
    {
        public override void CopyDataTo(IntermediateDiagramLogic item)
        {
            SimpleLightDiagramLogic logic = item as SimpleLightDiagramLogic;
            // Status takes the current level of input 0; if the copied flag is false, Draw leaves
            // the colour unchanged even when Status differs from what is shown.
            logic.Status = this.InputList[0].Signal;
            logic.ForceToReload = this.InputSignalsChanged;
        }

        public override void Simulate()
        {
        }
    }
}
