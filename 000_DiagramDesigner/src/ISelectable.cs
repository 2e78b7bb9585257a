namespace DiagramDesigner
{
    /// <summary>
    /// Every child of a DesignerCanvas is selectable: the items and the connections.
    /// </summary>
    public interface ISelectable
    {
        bool IsSelected { get; set; }
    }
}
