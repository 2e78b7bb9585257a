using System.Windows;

namespace DiagramDesigner
{
    /// <summary>
    /// A connector as a stencil lists it. Position is relative: 0 to 1 of the item's width and
    /// height. Name must be a valid identifier.
    /// </summary>
    public class ConnectorInfo
    {
        public string Name { get; set; }
        public ConnectorOrientation Orientation { get; set; }
        public Point Position { get; set; }
    }
}
