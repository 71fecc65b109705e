/*
 * A single flag read by several actions before they publish their LogAction entries.
 */
namespace PriraVik.Desktop.Integration.GUI.Models
{
    public interface ILinkLoggingEnabled
    {
        bool Enabled { get; set; }
    }
}
