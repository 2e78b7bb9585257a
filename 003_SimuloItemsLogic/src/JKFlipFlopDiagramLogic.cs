/*
 * Diagram-side logic for the JK flip-flop, adding no behaviour beyond its base class.
 */
using DiagramDesigner;
using Simulo.Core;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class JKFlipFlopDiagramLogic : IntermediateDiagramLogic
    {
        public JKFlipFlopDiagramLogic(DesignerItem parent) : base(parent)
        {
        }
    }
}
