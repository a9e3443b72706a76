namespace NorleriaDefines
{
    /// <summary>
    /// An object of the caller's that holds a data vector in its Data property.
    /// </summary>
    public interface IDataHolder
    {
        object Data { get; }
    }
}
