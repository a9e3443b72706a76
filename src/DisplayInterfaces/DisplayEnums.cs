namespace DisplayInterfaces
{
    /// <summary>
    /// How a curve is drawn.
    /// </summary>
    public enum DisplayCurveStyles
    {
        Line,
    }

    /// <summary>
    /// The tools of the toolbar. ShowTools is the pointer: no drawing tool.
    /// </summary>
    public enum DisplayToolTypes
    {
        ShowTools,
        Cursor,
    }

    /// <summary>
    /// How an axis writes its values.
    /// </summary>
    public enum DisplayAxisStyles
    {
        Decimal = 1,
        Scientific,
    }

    /// <summary>
    /// The side of the plot an axis stands on.
    /// </summary>
    public enum DisplayAxisTypes
    {
        Left,
        Right,
        Bottom,
    }
}
