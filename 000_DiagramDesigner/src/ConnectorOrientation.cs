namespace DiagramDesigner
{
    /// <summary>
    /// Left connectors are inputs, right connectors are outputs.
    /// </summary>
    public enum ConnectorOrientation
    {
        Left,
        Right
    }
}
