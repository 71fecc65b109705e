/*
 * Three-state result: saved, cancelled, or not yet set.
 */
namespace PriraVik.Desktop.Integration.GUI.Events
{
    public enum Status
    {
        Save,
        Cancel,
        NotSet,
    }
}
