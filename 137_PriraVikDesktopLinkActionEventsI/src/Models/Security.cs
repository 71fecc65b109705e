/*
 * Holds the identifier the bootstrapper returns as the module's unique GUID.
 */
namespace PriraVik.Desktop.Link.ActionEvents.IO.Models
{
    public class Security
    {
        public const string GUID = "LinkFileIO-1e900da62f56";

        public Security()
        {

        }
    }
}
