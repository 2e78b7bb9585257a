/*
 * Diagram-side logic for the full adder, adding no behaviour beyond its base class.
 */
using DiagramDesigner;
using Simulo.Core;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class FADiagramLogic : IntermediateDiagramLogic
    {
        public FADiagramLogic(DesignerItem parent) : base(parent)
        {
        }
    }
}
