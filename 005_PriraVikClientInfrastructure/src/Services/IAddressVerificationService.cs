using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Checks an address. The CheckAndDisplayAddress overloads show the candidate matches and
    /// return the selection the user made. The CheckAddress overloads only return the result. The
    /// accuracy arguments set how closely directionals and street names must match.
    /// </summary>
    public interface IAddressVerificationService
    {
        /// <summary>
        /// Checks the and display address.
        /// </summary>
        /// <param name="address">The address.</param>
        AddressVerificationSelectionReply CheckAndDisplayAddress(PriraVik.BusinessObjects.Address address);

        /// <summary>
        /// Checks the and display address.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="directionalAccuracy">The directional accuracy.</param>
        /// <param name="streetAccuracy">The street accuracy.</param>
        AddressVerificationSelectionReply CheckAndDisplayAddress(PriraVik.BusinessObjects.Address address, PriraVik.BusinessObjects.AddressVerificationMatchType directionalAccuracy, PriraVik.BusinessObjects.AddressVerificationMatchType streetAccuracy);

        /// <summary>
        /// Checks the address.
        /// </summary>
        /// <param name="address">The address.</param>
        AddressVerificationReply CheckAddress(PriraVik.BusinessObjects.Address address);

        /// <summary>
        /// Checks the address.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="directionalAccuracy">The directional accuracy.</param>
        /// <param name="streetAccuracy">The street accuracy.</param>
        AddressVerificationReply CheckAddress(PriraVik.BusinessObjects.Address address, PriraVik.BusinessObjects.AddressVerificationMatchType directionalAccuracy, PriraVik.BusinessObjects.AddressVerificationMatchType streetAccuracy);
    }
}
