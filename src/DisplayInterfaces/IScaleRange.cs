namespace DisplayInterfaces
{
    /// <summary>
    /// A range that the Y limits of a curve must stay in.
    /// </summary>
    public interface IScaleRange
    {
        void ValidateRange(ref double Top, ref double Bottom);
    }
}
