/*
 * Defines what a compiled C# script class must implement to run as a custom action. ScriptAction
 * creates the class by reflection, fills every property below, and then calls ProcessAction with
 * the shared Values dictionary.
 */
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
    public interface IRunAction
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
        /// Values is passed by ref, so a script may replace the caller's dictionary as well as edit
        /// its entries.
        /// </summary>
        void ProcessAction(ref Dictionary<string, object> Values, ICSharpScriptActionItem actionType);
    }
}
