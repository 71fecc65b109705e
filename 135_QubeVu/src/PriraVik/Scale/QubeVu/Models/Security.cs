/*
 * Holds the fixed identifier the bootstrapper returns as ModuleUniqueGUID.
 */
namespace PriraVik.Scale.QubeVu.Models
{
    public class Security
    {
        public const string GUID = "1418A930-F16D-40C0-984D-49F8D2D9B7D0";
    }
}
