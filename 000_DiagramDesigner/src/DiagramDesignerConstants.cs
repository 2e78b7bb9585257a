namespace DiagramDesigner
{
    /// <summary>
    /// Widths of the items on the canvas; the height follows the item's drawing.
    /// </summary>
    public static class DiagramDesignerConstants
    {
        public const double ItemSizeS = 40;
        public const double ItemSizeM = 60;
        public const double ItemSizeL = 80;
        public const double ItemSizeXXL = 120;
    }
}
