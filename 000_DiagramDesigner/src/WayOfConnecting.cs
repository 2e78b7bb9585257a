namespace DiagramDesigner
{
    /// <summary>
    /// Decides which end of a new connection is its source. With EndConnectorDependent a
    /// connection drawn to an output takes that output as its source.
    /// </summary>
    public enum WayOfConnecting
    {
        StartConnectorIsSource,
        EndConnectorDependent
    }

    public delegate void DiagramChangedEventHandler();
}
