/*
 * Contract for a compiled script object that gets the same injected services and screen helpers as
 * IRunAction, but whose entry point, ProcessLogic, returns a bool instead of nothing.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Link.CSharpActions.Shipping;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.Generic;


namespace PriraVik.Desktop.Link.CSharpActions.Actions
{
   public interface ILogicScript
    {
        IUnityContainer Container { get; set; }
        ILogger Logger { get; set; }
        IUserSecurityPermissions SecurityRegistry { get; set; }
        IEventAggregator EventAggregator { get; set; }

        ShippingScreen ShipScreen { get; set; }
        LANNEVELShippingScreen LANNEVELShipScreen { get; set; }
        ReturnsScreen ReturnScreen { get; set; }
        HoldFile HoldFile { get; set; }
        /// <summary>
        /// Takes the same inputs as IRunAction.ProcessAction, including the by-ref Values
        /// dictionary, and reports its outcome as a bool.
        /// </summary>
        bool ProcessLogic(ref Dictionary<string, object> Values, ICSharpScriptActionItem actionType);
    }

}
