/*
 * Holds one constant GUID string for the SPK module's security.
 */
namespace PriraVik.Scale.SPK.Models
{
    public class Security
    {
        public const string GUID = "3C503FEA-ABD1-443A-A5A6-374324EB656C";
    }
}
