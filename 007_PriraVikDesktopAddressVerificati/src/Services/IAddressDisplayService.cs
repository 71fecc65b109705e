using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.AddressVerification.Services
{
    /// <summary>
    /// Shows the address check results to the user and returns what was chosen.
    /// </summary>
    public interface IAddressDisplayService
    {
        AddressCheckerSelected Show(Address address, AddressVerificationMatchType directionalAccuracy, AddressVerificationMatchType streetAccuracy);
    }

    /// <summary>
    /// What the user did in the results popup, and the address chosen.
    /// </summary>
    public class AddressCheckerSelected
    {
        public AddressVerificationSelection Status { get; set; }
        public AddressVerificationAddress Address { get; set; }
    }
}
