namespace NorleriaDefines
{
    /// <summary>
    /// How the display scales its curves.
    /// </summary>
    public enum DisplayScaleModes
    {
        Manual,
        FitAll,
        CommonScale,
        FitDisplay,
        CommonDisplay,
        OffsetScale,
    }
}
