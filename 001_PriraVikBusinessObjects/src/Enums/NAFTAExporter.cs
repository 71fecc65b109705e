/*
 * Chooses whether the exporter is the current sender (0, the default) or someone else (1).
 */
namespace PriraVik.BusinessObjects.Enums
{
    public enum NAFTAExporter
    {
        CurrentSender = 0,
        Other
    }
}
