namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Level of export.
    /// </summary>
    public enum ExportType
    {
        Basic,
        Advanced
    }
}
