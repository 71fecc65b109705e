namespace PriraVik.Desktop.AddressVerification
{
    using System;
    using System.Collections.Generic;
    using PriraVik.BusinessObjects;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Client.Infrastructure.Settings;
    using PriraVik.Client.Infrastructure.Transaction;
    using PriraVik.Desktop.AddressVerification.Services;
    using Microsoft.Practices.Prism.Events;
    using Unity;

    /// <summary>
    /// This class implements the service interface IAddressVerificationService.
    /// It allows you to automate the checking of an address against the PriraVik 
    /// address checking service, and optionally to display a dialog to allow
    /// the user to override the candidate.
    ///
    /// If the PriraVik Address Checker module is not installed, then
    /// this service will throw an exception.
    /// </summary>
    public class CheckAddressService : Client.Infrastructure.Services.IAddressVerificationService
    {
        /// <summary>
        /// The event aggregator
        /// </summary>
        private IEventAggregator _EventAggregator;

        /// <summary>
        /// The unity container
        /// </summary>
        private IUnityContainer _Container;

        /// <summary>
        /// The logger
        /// </summary>
        private ILogger _Logger;

        /// <summary>
        /// The security registry
        /// </summary>
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// The transaction store is used to find a
        /// service provider when getting a service.
        /// Basically the service factory
        /// </summary>
        private ITransactionStore _TransactionStore;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckAddressService" /> class.
        /// </summary>
        /// <param name="eventaggregator">The eventaggregator.</param>
        /// <param name="container">The unity container</param>
        /// <param name="logger">The logger.</param>
        /// <param name="securityRegistry">The security registry.</param>
        /// <param name="transactionStore">The transaction store.</param>
        public CheckAddressService(IEventAggregator eventaggregator,
                                     IUnityContainer container,
                            ILogger logger,
            IUserSecurityPermissions securityRegistry,
                            ITransactionStore transactionStore)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            this._TransactionStore = transactionStore;
        }

        /// <summary>
        /// Gets the checker.
        /// </summary>
        /// <returns>an ICheckAddress</returns>
        /// <exception cref="System.Exception">The address checker module is missing, please verify the module is in the framework.</exception>
        private ICheckAddress GetChecker()
        {
            try
            {
                {
                    // Any failure while resolving the provider, including the null case below,
                    // ends up rethrown with this one message and the cause kept as the inner
                    // exception.
                    ICheckAddress ThisCheckAddressProvider = (ICheckAddress)_TransactionStore.ResolveTransacationProvider(typeof(ICheckAddress));
                    // A null provider means nothing is registered for ICheckAddress. This throw is
                    // caught by the handler below and wrapped again, so callers see the same
                    // message on both the outer and the inner exception.
                    if (ThisCheckAddressProvider == null)
                    {
                        throw new Exception("The address checker module is missing, please verify the module is in the framework.");
                    }
                    else
                    {
                        return ThisCheckAddressProvider;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("The address checker module is missing, please verify the module is in the framework.", e);
            }
        }
        /// <summary>
        /// Checks the and display address, then returns the
        /// results.
        /// Pass in a reference to an Address model and the directional 
        /// and Accuracy error checking limits so the correct 
        /// error level matches are returned.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="directionalAccuracy"> e.g.AddressVerificationMatchType.LOOSE</param>
        /// <param name="streetAccuracy">e.g. AddressVerificationMatchType.TIGHT</param>
        /// <returns>an AddressVerificationSelectionReply</returns>
        public AddressVerificationSelectionReply CheckAndDisplayAddress(Address address, AddressVerificationMatchType directionalAccuracy, AddressVerificationMatchType streetAccuracy)
        {
            // The display service is resolved on every call. The module registers it without a
            // lifetime manager, so Unity builds a new instance each time.
            IAddressDisplayService service = _Container.Resolve<IAddressDisplayService>();
            AddressCheckerSelected reply = service.Show(address, directionalAccuracy, streetAccuracy);
            AddressVerificationSelectionReply result = new AddressVerificationSelectionReply();
            result.Status = reply.Status;
            result.Message = "";
            // Keeping the original address and cancelling both report the same message, and every
            // other status leaves Message empty. Addresses is copied from the dialog reply
            // whatever the status.
            if (result.Status == AddressVerificationSelection.ADDRESS_ORIGINAL || result.Status == AddressVerificationSelection.ADDRESS_CANCEL)
                result.Message = "Address correction canceled.";
            result.Addresses = reply.Address;
            return result;
        }
        /// <summary>
        /// Checks the address.
        /// Pass in a reference to an Address model and the directional 
        /// and Accuracy error checking limits so the correct 
        /// error level matches are returned along with any 
        /// corrections to the original address.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="directionalAccuracy"> e.g.AddressVerificationMatchType.LOOSE</param>
        /// <param name="streetAccuracy">e.g. AddressVerificationMatchType.TIGHT</param>
        /// <returns>an AddressVerificationReply</returns>
        public AddressVerificationReply CheckAddress(Address address, AddressVerificationMatchType directionalAccuracy, AddressVerificationMatchType streetAccuracy)
        {
            // Created before the try so that a reply can be returned even when the checker cannot
            // be resolved or throws.
            AddressVerificationReply reply = new AddressVerificationReply();
            ICheckAddress checker;
            try
            {
                checker = GetChecker();
                return checker.CheckAddress(address, directionalAccuracy, streetAccuracy, _Container, _Logger, _EventAggregator, "");
            }
            catch (Exception e)
            {
                 // The header gains one line per exception in the chain, and splitting on '\n'
                 // turns each line into a notification. For example, an exception "A" with inner
                 // exception "B" gives "Error checking address.\nA\nB\n". That splits into "Error
                 // checking address.", "A", "B" and a trailing empty string.
                 string msg = "Error checking address.\n";
                FormatException(e, ref msg);
                reply.Error = true;
                reply.Notifications.AddRange(msg.Split('\n'));
                
            }
            //Ultimate fail safe, return guaranteed result
            return reply;
        }
        /// <summary>
        /// Formats the exception.
        /// </summary>
        /// <param name="e">The e.</param>
        /// <param name="msg">The message.</param>
        private void FormatException(Exception e, ref string msg)
        { 
            // A null message is treated as empty, so the text is appended rather than lost.
            if (msg == null) msg = "";

            if (e != null)
            {
                msg += e.Message +"\n";
            }

           

            // Recurses down the inner-exception chain, so messages are appended outermost first.
            if (e.InnerException != null) FormatException(e.InnerException, ref msg);
        }
        /// <summary>
        /// Checks the address, Returning a reference to an Addres
        /// verification reply.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns>an AddressVerificationReply</returns>
        public   AddressVerificationReply CheckAddress(Address address)
        {
            // Both accuracies are passed as DEFAULT here, not taken from the Street and
            // Directional Accuracy settings.
            return CheckAddress(address, AddressVerificationMatchType.DEFAULT, AddressVerificationMatchType.DEFAULT);
        }
        /// <summary>
        /// Checks and display address.
        /// Displays the output
        /// of the Address checker to the user.
        /// and returns a reference to selected address.
        /// </summary>
        /// <param name="address">The address to be checked and displayed</param>
        /// <returns>an AddressVerificationSelectionReply</returns>
        public AddressVerificationSelectionReply CheckAndDisplayAddress(Address address)
        {
            // Same as the overload above, with DEFAULT for both accuracies.
            return CheckAndDisplayAddress(address,AddressVerificationMatchType.DEFAULT, AddressVerificationMatchType.DEFAULT);
        }
    }
}
