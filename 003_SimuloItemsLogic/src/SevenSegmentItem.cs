/*
 * Drives a seven-segment display picture from seven input signals. The simulation side does no
 * work in Simulate; instead CopyDataTo hands the input levels and a changed flag to the diagram
 * logic, and Draw later recolours the segment shapes inside the item's drawing. The first Draw
 * paints every segment unlit, and each Draw with ForceToReload set repaints all seven segments
 * from InputSignals.
 */
using DiagramDesigner;
using Simulo.Core.Items;
using System.Windows.Media;
using System.Windows.Controls;

namespace Simulo.Items.Logic
{
    public class SevenSegmentItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "A display device for displaying decimal numerals.";
            Title = "Seven-segment display";
            Assignment = "Display";

            xContent.Add("SevenSegment");
            xConnectorDecorator = "SevenSegmentConnectors";
            xFile = StencilConstants.Display;

            ItemSize = DiagramDesignerConstants.ItemSizeXXL;
        }

        #region ItemLogic Creators
        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new SevenSegmentDiagramLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new SevenSegmentSimulationLogic();
        }
        #endregion
    }

    /// <summary>
    /// ItemDiagramLogic for the 7-segment-item.
    /// </summary>
    public class SevenSegmentDiagramLogic : IntermediateDiagramLogic
    {
        /// <summary>
        /// Set from the simulation's InputSignalsChanged in CopyDataTo; it keeps that value until
        /// the next CopyDataTo overwrites it.
        /// </summary>
        public bool ForceToReload { get; set; }
        public bool FirstDraw { get; set; }
        /// <summary>
        /// Seven levels indexed like the simulation's inputs 0 to 6, filled by CopyDataTo and read
        /// by Draw.
        /// </summary>
        public bool[] InputSignals { get; set; }

        public SevenSegmentDiagramLogic(DesignerItem parent)
            : base(parent)
        {
            FirstDraw = true;

            InputSignals = new bool[7];
        }

        public override void Draw()
        {
            // Runs once per instance to put every segment into its unlit two-stop gradient before
            // any input has been copied.
            if (FirstDraw == true)
            {
                ColorConverter cc = new ColorConverter();
                for (int i = 0; i < 7; i++)
                {
                    this.GetSegmentBrush(i)[0].Color = (Color)cc.ConvertFrom("#FFFFFF");
                    this.GetSegmentBrush(i)[1].Color = (Color)cc.ConvertFrom("#B7C0BD");
                }

                FirstDraw = false;
            }
            if (this.ForceToReload)
            {
                ColorConverter cc = new ColorConverter();
                for (int i = 0; i < 7; i++)
                {
                    int j = 0;
                    // Maps input index i to segment brush index j. The mapping is a permutation of
                    // 0 to 6, so each segment is painted exactly once per pass. For example, input
                    // 0 colours brush 1, which is drawing child 2, and input 5 colours brush 0,
                    // which is child 1.
                    switch (i)
                    {
                        case 0:
                            j = 1;
                            break;
                        case 1:
                            j = 6;
                            break;
                        case 2:
                            j = 5;
                            break;
                        case 3:
                            j = 4;
                            break;
                        case 4:
                            j = 2;
                            break;
                        case 5:
                            j = 0;
                            break;
                        case 6:
                            j = 3;
                            break;
                    }

                    // A high input sets both gradient stops to the same #FF0000 colour, giving a
                    // flat lit segment; a low input restores the unlit pair that Clear also uses.
                    if (this.InputSignals[i])
                    {
                        this.GetSegmentBrush(j)[0].Color = (Color)cc.ConvertFrom("#FF0000");
                        this.GetSegmentBrush(j)[1].Color = (Color)cc.ConvertFrom("#FF0000");
                    }
                    else
                    {
                        this.GetSegmentBrush(j)[0].Color = (Color)cc.ConvertFrom("#FFFFFF");
                        this.GetSegmentBrush(j)[1].Color = (Color)cc.ConvertFrom("#B7C0BD");
                    }
                }
            }
        }

        /// <summary>
        /// Clear sets all seven segments to the unlit white-to-grey gradient.
        /// </summary>
        public override void Clear()
        {
            ColorConverter cc = new ColorConverter();
            for (int i = 0; i < 7; i++)
            {
                this.GetSegmentBrush(i)[0].Color = (Color)cc.ConvertFrom("#FFFFFF");
                this.GetSegmentBrush(i)[1].Color = (Color)cc.ConvertFrom("#B7C0BD");
            }
        }

        /// <summary>
        /// Walks from the parent ContentControl to its Image, DrawingImage and DrawingGroup, and
        /// returns the gradient stops of child i + 1. Child 0 is never touched, and i from 0 to 6
        /// needs at least eight children whose brushes are LinearGradientBrush with two or more
        /// stops.
        /// </summary>
        private GradientStopCollection GetSegmentBrush(int i)
        {
            var image = (this.Parent as ContentControl).Content as Image;
            var drawingImage = image.Source as DrawingImage;
            var drawing = drawingImage.Drawing as DrawingGroup;
            var segment = drawing.Children[i + 1] as GeometryDrawing;
            var localBrush = segment.Brush as LinearGradientBrush;
            return localBrush.GradientStops;
        }
    }

    /// <summary>
    /// ItemSimulationLogic for the 7-segment-item.
    /// </summary>
    public class SevenSegmentSimulationLogic : IntermediateSimulationLogic
    {
        
        public override void CopyDataTo(IntermediateDiagramLogic item)
        {
            // Expects the paired diagram logic to be a SevenSegmentDiagramLogic and the item to
            // have at least seven inputs, since InputList[0] to InputList[6] are read.
            SevenSegmentDiagramLogic logic = item as SevenSegmentDiagramLogic;
            logic.ForceToReload = this.InputSignalsChanged;
            for (int i = 0; i < 7; i++)
            {
                logic.InputSignals[i] = this.InputList[i].Signal;
            }
            
        }

        /// <summary>
        /// The display drives no outputs; its whole effect comes from CopyDataTo and Draw.
        /// </summary>
        public override void Simulate()
        {
        }
    }
}
