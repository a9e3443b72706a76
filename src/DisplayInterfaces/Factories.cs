namespace DisplayInterfaces
{
    /// <summary>
    /// Makes the curve object for a curve style.
    /// </summary>
    public interface ICurveFactory
    {
        ICurveDisplayInterface GetCurveObject(DisplayCurveStyles CurveStyle);
    }

    /// <summary>
    /// Writes the values of an axis.
    /// </summary>
    public interface IAxisFactory
    {
        string GetValueText(DisplayAxisStyles AxisStyle, double Value);
    }

    /// <summary>
    /// Makes the drawing tool for a tool type; null when it has none.
    /// </summary>
    public interface IToolFactory
    {
        IDrawingToolInterface GetToolObject(DisplayToolTypes ToolType);
    }
}
