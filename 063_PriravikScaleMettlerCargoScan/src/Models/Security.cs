/*
 * Holds a fixed identifier string as a public constant.
 */
namespace Priravik.Scale.Mettler.CargoScan.Models
{
    public class Security
    {
        public const string GUID = "5eb0e872-28e1-4192-98a3-60acaa26597d";

        public Security()
        {

        }
    }
}
