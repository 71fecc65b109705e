/*
 * Enumerates processing modes with explicit values spaced by ten.
 */
namespace PriraVik.Reporting.Service.BusinessObjects.Enums
{
    public enum ProcessingType
    {
        None = 0,
        Link = 10,
        Batch = 20,
        Both = 30
    }
}
