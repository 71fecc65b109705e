/*
 * Module name constant passed to the logger with each error entry.
 */
namespace PriraVik.Desktop.Link.ActionEvents.Tracking.Models
{
    public class ModuleName
    {
        public const string Name = "Link Tracking Actions";
    }
}
