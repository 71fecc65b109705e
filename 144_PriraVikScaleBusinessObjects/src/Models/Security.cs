/*
 * Exposes one fixed GUID-formatted string as a public constant.
 */
namespace PriraVik.Scale.BusinessObjects.Models
{
    public class Security
    {
        public const string GUID = "bed02e54-5e93-45fa-a993-9cc2f50d3b10";
    }
}
