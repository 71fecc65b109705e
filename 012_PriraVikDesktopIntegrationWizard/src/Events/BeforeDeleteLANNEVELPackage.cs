/*
 * Describes the before-delete point for LANNEVEL packages as a constant IEvent. It is the Before
 * counterpart of AfterAddLANNEVELPackage in the Shipping Advanced group. Its members are ordered
 * differently from that class, with ActingObjectType near the top, but they return the same kinds
 * of fixed values.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.IntegrationWizard;


namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events
{
    /// <summary>
    /// This is the Event that raised when Remove LANNEVEL package
    /// </summary>
    public class BeforeDeleteLANNEVELPackage : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Stores the four services passed in; no argument is checked.
        /// </summary>
        public BeforeDeleteLANNEVELPackage(IEventAggregator eventaggregator, IUnityContainer container
                                    , ILogger logger, IUserSecurityPermissions securityRegistry
)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

        }
        public string Group
        { get { return "Shipping Advanced"; } }

        /// <summary>
        /// The Before subgroup is what separates this from AfterAddLANNEVELPackage inside the same
        /// group.
        /// </summary>
        public string SubGroup
        { get { return "Before"; } }

        public string ImagePackPath
        { get { return @"/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; } }

        /// <summary>
        /// The same Shipping.Integration Package type that AfterAddLANNEVELPackage reports.
        /// </summary>
        public Type ActingObjectType
        { get { return typeof(PriraVik.Shipping.Integration.Package); } }

        public Type ControlForEditing
        { get { return null; } }

        public bool ControlForEditingRequired
        { get { return false; } }

        public string Description
        { get { return "Shipping: Before LANNEVEL Delete Package"; } }

        /// <summary>
        /// Returns true whatever is passed, so persisted settings have no effect on the result.
        /// </summary>
        public bool EventFired(Dictionary<string, Object> Values, Object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// The identifier uses MPSPACKAGE, matching the after-add event's identifier rather than
        /// the class name.
        /// </summary>
        public string ListeningID
        { get { return "Shipping_BEFORE_DELETE_MPSPACKAGE_20150313"; } }

        /// <summary>
        /// The typeof must name the class declared below exactly as written,
        /// BeforeDeteaLANNEVELSetting, or the file will not compile.
        /// </summary>
        public Type SettingType
        { get { return typeof(BeforeDeteaLANNEVELSetting); } }

     
    }

    /// <summary>
    /// Serializable but empty.
    /// </summary>
    [Serializable]
    public class BeforeDeteaLANNEVELSetting 
    {
        //No Setings Required
    }
    
}
