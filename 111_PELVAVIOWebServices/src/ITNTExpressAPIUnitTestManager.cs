using System.Linq;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;

namespace PELVAVIO.WebServices
{
    /// <summary>
    /// Variant without transaction logging. The container, logger and aggregator are settable
    /// properties, so they can be supplied without a constructor.
    /// </summary>
    public interface ITNTExpressAPIUnitTestManager
    {
        #region Properties

        IEventAggregator EventAggregator { get; set; }
        IUnityContainer Container { get; set; }
        ILogger Logger { get; set; }

        #endregion // Properties

        #region Public Methods

        /// <summary>
        /// This method is used to call PELVAVIO web service without logging and saving the data into WS transaction table.
        /// It can be used to get the return driectly from the web service
        /// </summary>
        /// <param name="request">PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.ExpressLabelRequest</param>
        /// <returns></returns>
        ExpressLabelResponse ExpressLabel_GetRoutingLabelUnitTest(ExpressLabelRequest request);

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

        #endregion // Public Methods
    }
}
