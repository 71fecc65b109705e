namespace PriraVik.Scale.BusinessObjects.Enums
{
    /// <summary>
    /// Scale make; Device gives a Toledo its serial defaults.
    /// </summary>
    public enum ScaleType
    {
        Toledo
    }
}
