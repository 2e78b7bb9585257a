/*
 * Defines a toggle switch item whose state is set on the design surface and fed into the
 * simulation. A left click on the item flips Status in the diagram logic and rotates the lever
 * line. CopyDataTo carries that Status into the simulation logic, and Simulate puts it on output
 * 0, so data here flows from diagram to simulation.
 */
using DiagramDesigner;
using Simulo.Core.Items;
using System.Windows.Media;
using System.Windows.Controls;

namespace Simulo.Items.Logic
{
    public class SwitchItem : IntermediateTypeData
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Description = "A basic switch which can return true or false.";
            Title = "Basic switch";
            Assignment = "Switches";

            xContent.Add("BasicSwitch0");
            xConnectorDecorator = "BasicSwitchConnectors";
            xFile = StencilConstants.Switches;

            ItemSize = DiagramDesignerConstants.ItemSizeS;
        }

        #region ItemLogic Creators
        public override ItemDiagramLogic CreateDiagramLogic(DesignerItem parent)
        {
            return new SwitchItemLogic(parent);
        }

        public override IntermediateSimulationLogic CreateSimulationLogic()
        {
            return new SwitchSimulationLogic();
        }
        #endregion
    }

    /// <summary>
    /// ItemDiagramLogic for the switch-item.
    /// </summary>
    public class SwitchItemLogic : IntermediateDiagramLogic
    {
        public bool Status { get; set; }

        public SwitchItemLogic(DesignerItem item)
            : base(item)
        {
        }
        
        protected override void OnMouseLeftButtonDown()
        {
			// Toggle
            this.Status = !this.Status;

			// The lever's transform must be a RotateTransform. The angle is set after the toggle
			// so it matches the new Status: 0 when the switch is on and -30 degrees when it is
			// off.
			var transform = this.GetToggleLine().Transform as RotateTransform;
			
			if(this.Status)
				transform.Angle = 0.0;
			else
				transform.Angle = -30.0;
		}

		/// <summary>
		/// Walks the parent ContentControl's Image, DrawingImage and DrawingGroup to child 0's
		/// GeometryGroup and returns that group's second child, the line drawn as the lever.
		/// </summary>
		public LineGeometry GetToggleLine()
		{
            var image = (this.Parent as ContentControl).Content as Image;
            var drawingImage = image.Source as DrawingImage;
            var drawing = drawingImage.Drawing as DrawingGroup;
            var switchLever = drawing.Children[0] as GeometryDrawing;
            var leverGroup = switchLever.Geometry as GeometryGroup;
            return leverGroup.Children[1] as LineGeometry;
		}

		public override void CopyDataTo(IntermediateSimulationLogic item)
		{
            SwitchSimulationLogic logic = item as SwitchSimulationLogic;
			logic.Status = this.Status;
		}
	}


    /// <summary>
    /// ItemSimulationLogic for the switch-item.
    /// </summary>
    public class SwitchSimulationLogic : IntermediateSimulationLogic
    {
		public bool Status { get; set; }

        public override void Simulate()
        {
            // We simulate the switch item here
			this.OutputList[0].Signal = this.Status;
        }
    }
}
