/*
 * Service contracts for transaction work: checking an address, requesting a child meter from an
 * FSMS server, creating a meter and a CSP user through web services, and uploading version
 * information. CheckAddress and CreateMeter receive a logger and a Prism event aggregator as
 * arguments, and CheckAddress also receives the Unity container.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Client.Infrastructure.Transaction
{
    public interface ICheckAddress
    {
        /// <summary>
        /// Checks address information to ensure if the address is of exceptionally bad quality
        /// or can be better.
        /// </summary>
        AddressVerificationReply CheckAddress(Address address, AddressVerificationMatchType directionalAccuracy, AddressVerificationMatchType streetAccuracy, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, string JobGUID = "");
    }

    /// <summary>
    /// Takes the FSMS server and the sender the child meter is requested for.
    /// </summary>
    public interface IFSMSMeterRequest
    {
        FSMSMeterReply RequestChildMeter(FSMSServer Server, Sender sender);
    }

    public interface IWebServicesMeterCreate
    {
        /// <summary>
        /// statusGUID is optional, like JobGUID on CheckAddress, so callers may leave it out.
        /// </summary>
        MeterReply CreateMeter(MeterRequest request, WebServiceSettings settings, ILogger logger,
                               IEventAggregator eventaggregator, string statusGUID="");
    }

    public interface IWebServicesCreateUser
    {
        MeterReply CreateCSPUser(WebServiceSettings settings, MeterRequest request);

        /// <summary>
        /// Overload that takes only the web service settings, without a MeterRequest.
        /// </summary>
        MeterReply CreateCSPUser(WebServiceSettings settings);
    }

    public interface IWebServicesVersionUpload
    {
        GenericMeterReply VersionUpload(WebServiceSettings settings);
    }
}
