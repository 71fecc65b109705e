/*
 * Exposes one read-write flag, DisplayErrors, that switches the display of lookup errors.
 */
namespace PriraVik.Desktop.Integration.GUI.Models
{
    public interface IDisplayLookupErrors
    {
        bool DisplayErrors { get; set; }
    }
}
