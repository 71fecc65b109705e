/*
 * Implements the express API manager interface by forwarding each call to one of two helpers built
 * in the constructor. The label client serves routing label requests, both validations,
 * credentials and serialization. The transaction logging handler sends transaction XML. Both
 * helpers get the same container, logger and event aggregator.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;
using PELVAVIO.WebServices.ExpressLabel;
using PELVAVIO.WebServices.Utilities;

namespace PELVAVIO.WebServices
{
    public class PELVAVIOExpressAPIManager : ITNTExpressAPIManager
    {
        IUnityContainer _Container;
        ILogger _Logger;
        IEventAggregator _EventAggregator;
        PELVAVIOExpressLabelClient _ELClient;
        TransactionLoggingHandler _Transaction;

        /// <summary>
        /// The interface is registered as transient, so each resolve creates a new manager with its
        /// own label client. Credentials set through one manager therefore reach only that
        /// manager's client.
        /// </summary>
        public PELVAVIOExpressAPIManager(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator)
        {
            _Container = container;
            _Logger = logger;
            _EventAggregator = eventAggregator;

            // The credential setters and the routing label calls all go to this single client
            // instance.
            _ELClient = new PELVAVIOExpressLabelClient(_Container, _Logger, _EventAggregator);
            _Transaction = new TransactionLoggingHandler(_Container, _Logger, _EventAggregator);
        }

        /// <summary>
        /// Hands the XML and transaction type to the logging handler unchanged; reportData defaults
        /// to null when the caller omits it.
        /// </summary>
        public void SendTransactionToTransEdit(string xml, TransacationType transactionType, ReportingServiceData reportData = null)
        {
            _Transaction.TransactionSent(xml, transactionType, reportData);
        }

        /// <summary>
        /// Passes the request, sender and optional report data straight to the label client and
        /// returns its response as is.
        /// </summary>
        public ExpressLabelResponse ExpressLabel_GetRoutingLabel(ExpressLabelRequest request, Sender sender, ReportingServiceData reportData = null)
        {
            return _ELClient.GetRoutingLabel(request, sender, reportData);
        }

        public List<string> ExpressLabel_ValidateGetRoutingLabelRequest(ExpressLabelRequest request)
        {
            return _ELClient.ValidateGetRoutingLabelRequest(request);
        }

        /// <summary>
        /// isRouting is passed through unchanged; the client decides how it changes the checks.
        /// </summary>
        public List<string> ExpressLabel_ValidateRoutingLabel(ExpressLabelResponse label, bool isRouting)
        {
            return _ELClient.ValidateRoutingLabel(label, isRouting);
        }

        public void ExpressLabel_SetPassword(string password)
        {
            _ELClient.SetPassword(password);
        }

        public void ExpressLabel_SetUserName(string userName)
        {
            _ELClient.SetUserName(userName);
        }

        /// <summary>
        /// The type argument T is forwarded to the client as given, while obj stays typed as
        /// object.
        /// </summary>
        public string ExpressLabel_SerializeObject<T>(object obj)
        {
            return _ELClient.SerializeObject<T>(obj);
        }
    }
}
