/*
 * Tells the source side from the target side, as values 0 and 1.
 */
namespace PriraVik.Desktop.ModuleConfigurationRepair.Enums
{
    public enum ServerDirectionType
    {
        Source,
        Target
    }
}
