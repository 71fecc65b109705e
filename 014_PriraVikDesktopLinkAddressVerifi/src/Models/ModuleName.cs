/*
 * Holds the module's display name as a constant.
 */
namespace PriraVik.Desktop.Link.AddressVerification.Models
{
    public class ModuleName
    {
        public const string Name = "Link Address Verification Interaction";
    }
}
