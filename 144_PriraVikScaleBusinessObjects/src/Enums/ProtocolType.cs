namespace PriraVik.Scale.BusinessObjects.Enums
{
    /// <summary>
    /// Reply protocol of a serial scale; a Toledo uses Protocol1.
    /// </summary>
    public enum ProtocolType
    {
        Protocol1
    }
}
