/*
 * Carries only a header string, so a column to remove is identified by its header alone.
 */
namespace PriraVik.Desktop.Locator.Events
{
    public class RemoveColumnPayload
    {
        public string Header { get; set; }
    }
}
