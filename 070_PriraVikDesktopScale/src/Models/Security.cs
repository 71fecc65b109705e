/*
 * Holds a single public GUID string constant.
 */
namespace PriraVik.Desktop.Scale.Models
{
    public class Security
    {
        public const string GUID = "deeaf8cf-192c-497f-8dc6-2e3c26e9ee3f";
    }
}
