/*
 * Handles the push button on the designer side. Pressing the left mouse button sets Status and
 * redraws the button as pressed, releasing clears it and redraws it released, and CopyDataTo
 * passes Status to PushButtonSimulationLogic, which puts it on the output. Both mouse handlers
 * reach the drawing through GetButtonGeometry and edit children 1, 4, 5 and 6 of its geometry
 * group in place, so the item's image must be laid out as that method expects.
 */
using DiagramDesigner;
using Simulo.Core;
using Simulo.Core.Items;
using Simulo.Core.Simulation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Simulo.Items.Logic
{
    public class PushButtonItemLogic : IntermediateDiagramLogic
    {
        public bool Status { get; set; }

        public PushButtonItemLogic(DesignerItem item) : base(item)
        {
        }

        protected override void OnMouseLeftButtonDown()
        {
            Status = true;
            GeometryGroup buttonGeometry = GetButtonGeometry();
            LineGeometry line = buttonGeometry.Children[1] as LineGeometry;
            RotateTransform transform = line.Transform as RotateTransform;
            // An angle of 0 lays child 1 straight, and the release handler tilts it back to -30
            // degrees.
            transform.Angle = 0;

            LineGeometry line1 = buttonGeometry.Children[4] as LineGeometry;
            // Children 4 to 6 move down to end at y -9, and on release they return to end at y
            // -14.
            line1.StartPoint = new Point(8, 0);
            line1.EndPoint = new Point(8, -9);

            LineGeometry line2 = buttonGeometry.Children[5] as LineGeometry;
            line2.StartPoint = new Point(12, 0);
            line2.EndPoint = new Point(12, -9);

            LineGeometry line3 = buttonGeometry.Children[6] as LineGeometry;
            line3.StartPoint = new Point(6, -9);
            line3.EndPoint = new Point(14, -9);
        }

        protected override void OnMouseUp()
        {
            Status = false;
            GeometryGroup buttonGeometry = GetButtonGeometry();
            LineGeometry line = buttonGeometry.Children[1] as LineGeometry;
            RotateTransform transform = line.Transform as RotateTransform;
            transform.Angle = -30;

            LineGeometry line1 = buttonGeometry.Children[4] as LineGeometry;
            line1.StartPoint = new Point(8, -5.3);
            line1.EndPoint = new Point(8, -14);

            LineGeometry line2 = buttonGeometry.Children[5] as LineGeometry;
            line2.StartPoint = new Point(12, -6.5);
            line2.EndPoint = new Point(12, -14);

            LineGeometry line3 = buttonGeometry.Children[6] as LineGeometry;
            line3.StartPoint = new Point(6, -14);
            line3.EndPoint = new Point(14, -14);
        }

        public GeometryGroup GetButtonGeometry()
        {
            // Walks from the parent content control to its Image, then the DrawingImage, then the
            // DrawingGroup and its first GeometryDrawing. Each step is a cast that the image's
            // structure must satisfy.
            Image image = ((ContentControl)this.Parent).Content as Image;
            DrawingImage source = image.Source as DrawingImage;
            DrawingGroup drawing = source.Drawing as DrawingGroup;
            GeometryDrawing geometryDrawing = drawing.Children[0] as GeometryDrawing;
            return geometryDrawing.Geometry as GeometryGroup;
        }

        public override void CopyDataTo(IntermediateSimulationLogic item)
        {
            PushButtonSimulationLogic push = item as PushButtonSimulationLogic;
            push.Status = Status;
        }
    }
}
