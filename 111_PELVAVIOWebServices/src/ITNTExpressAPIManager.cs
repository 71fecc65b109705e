using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;
using PriraVik.Client.Infrastructure.Events;

namespace PELVAVIO.WebServices
{
    /// <summary>
    /// Label operations exposed to callers; the label calls are logged, unlike
    /// ITNTExpressAPIUnitTestManager.
    /// </summary>
    public interface ITNTExpressAPIManager
    {
        #region Public Methods

        /// <summary>
        /// This method is to be used to acquire the conosignement note prompt.
        /// </summary>
        /// <param name="request">PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.ExpressLabelRequest. The request object instance from the UI.</param>
        /// <param name="sender">PriraVik.BusinessObjects.Sender instance.  The client sender information</param>
        /// <param name="reportData">ReportingServiceData. Used to send the report to a different destination</param>
        /// <returns></returns>
        ExpressLabelResponse ExpressLabel_GetRoutingLabel(ExpressLabelRequest request, PriraVik.BusinessObjects.Sender sender, ReportingServiceData reportData = null);
        
        /// <summary>
        /// This method is to be used to query the parameters in the PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.ExpressLabel object instance.
        /// </summary>
        /// <param name="request">ExpressLabelRequest object instance</param>
        /// <returns>A list of string indicating the missing parameter.  A list of empty item indicating all of the parameters are fine</returns>
        List<string> ExpressLabel_ValidateGetRoutingLabelRequest(ExpressLabelRequest request);

        /// <summary>
        /// This method is used to query the result of the transaction
        /// </summary>
        /// <param name="label">PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.ExpressLabel instance, the label response instance from the 
        /// ExpressLabel_GetRoutingLabel() call</param>
        /// <param name="isRouting">bool, indicating if the label returned is a routing label.  Sometimes it means booking is refused</param>
        /// <returns></returns>
        List<string> ExpressLabel_ValidateRoutingLabel(ExpressLabelResponse label, bool isRouting);

        /// <summary>
        /// This method is to be used to set the password of the PELVAVIO Express Label API
        /// </summary>
        /// <param name="password">Password</param>
        void ExpressLabel_SetPassword(string password);
        
        /// <summary>
        /// This method is to be used to set the user name of the PELVAVIO Express Label API
        /// </summary>
        /// <param name="userName">User name as a string</param>
        void ExpressLabel_SetUserName(string userName);

        /// <summary>
        /// This method is to be used to Serializer the object to the XML string
        /// </summary>
        /// <typeparam name="T">The argument as an object, not nessarily of a type ExpressLabelRequest</typeparam>
        /// <param name="obj">Instance of the object</param>
        /// <returns>The string of underlying object in XML format</returns>
        string ExpressLabel_SerializeObject<T>(object obj);

        /// <summary>
        /// Utilizing the SendTransaction method in the PriraVik web services mangager to send the tranasction to TransEdit.
        /// </summary>
        /// <param name="xml">The transaction in XML format</param>
        /// <param name="transactionType">The type of the transaction</param>
        /// <param name="reportData">The report data</param>
        void SendTransactionToTransEdit(string xml, TransacationType transactionType, ReportingServiceData reportData = null);

        #endregion // Public Methods
    }
}
