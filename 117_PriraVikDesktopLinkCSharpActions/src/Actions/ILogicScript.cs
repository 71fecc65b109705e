/*
 * Defines the contract that a compiled C# logic script class must implement so CSharpLogicItem can
 * run it. After creating the instance, the host fills each property once, including the hold-file
 * and screen helpers. It then calls ProcessLogic on each event, and the returned bool becomes the
 * logic event's result.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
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
        IEventAggregator EventAggregator { get; set; }
        HoldFile HoldFile { get; set; }
        ILogger Logger { get; set; }
        LANNEVELShippingScreen LANNEVELShipScreen { get; set; }
        ReturnsScreen ReturnScreen { get; set; }
        IUserSecurityPermissions SecurityRegistry { get; set; }
        ShippingScreen ShipScreen { get; set; }

        /// <summary>
        /// The values are passed by reference so the script can change them, and item is the
        /// registered action item matched by the settings.
        /// </summary>
        bool ProcessLogic(ref Dictionary<string, object> values, PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem item);
    }
}
