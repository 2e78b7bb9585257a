namespace DiagramDesigner.Helpers
{
    /// <summary>
    /// A label shown beside a connector. A struct, so a search that finds no pair gives an empty
    /// one.
    /// </summary>
    public struct ConnectorLabelPair
    {
        public ConnectorLabelPair(string connectorName, string labelText)
            : this()
        {
            ConnectorName = connectorName;
            LabelText = labelText;
        }

        public string ConnectorName { get; private set; }
        public string LabelText { get; private set; }
    }
}
