/*
 * Exposes the label client's unit-test routing call and its credential setters for test use. The
 * three-argument constructor stores its arguments in public settable properties and builds the
 * label client from those same values. Assigning the properties later does not rebuild the client.
 * The parameterless constructor creates no client.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;
using PELVAVIO.WebServices.ExpressLabel;

namespace PELVAVIO.WebServices
{
    public class PELVAVIOExpressAPIUnitTestManager : ITNTExpressAPIUnitTestManager
    {
        PELVAVIOExpressLabelClient _ELClient;

        public IUnityContainer Container { get; set; }
        public ILogger Logger { get; set; }
        public IEventAggregator EventAggregator { get; set; }

        public PELVAVIOExpressAPIUnitTestManager() { }

        public PELVAVIOExpressAPIUnitTestManager(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator)
        {
            Container = container;
            Logger = logger;
            EventAggregator = eventAggregator;

            _ELClient = new PELVAVIOExpressLabelClient(Container, Logger, EventAggregator);
        }

        /// <summary>
        /// Calls the client's unit-test routing variant, which takes only the request, with no
        /// sender or report data.
        /// </summary>
        public ExpressLabelResponse ExpressLabel_GetRoutingLabelUnitTest(ExpressLabelRequest request)
        {
            return _ELClient.GetRoutingLabelUnitTest(request);
        }

        public void ExpressLabel_SetPassword(string password)
        {
            _ELClient.SetPassword(password);
        }

        public void ExpressLabel_SetUserName(string userName)
        {
            _ELClient.SetUserName(userName);
        }
    }
}
