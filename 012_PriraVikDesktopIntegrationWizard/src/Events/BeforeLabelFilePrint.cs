/*
 * Declares the before-label-file-print point as an IEvent, wrapped in a region of the same name.
 * Its acting object type is plain String rather than a business object, and its members appear in
 * alphabetical order. Each member still returns a constant, and EventFired approves every call.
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
    #region BeforeLabelFilePrint
    /// <summary>
    /// This is the Event that raised Before Label File print
    /// </summary>
    public class BeforeLabelFilePrint : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Saves the four injected services into fields without validation.
        /// </summary>
        public BeforeLabelFilePrint(IEventAggregator eventaggregator, IUnityContainer container
                                    , ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

        }
        /// <summary>
        /// String is the acting object type; nothing here states what the string holds.
        /// </summary>
        public Type ActingObjectType
        { get { return typeof(String); } }

        /// <summary>
        /// No editor control, and ControlForEditingRequired is false to agree.
        /// </summary>
        public Type ControlForEditing
        { get { return null; } }

        public bool ControlForEditingRequired
        { get { return false; } }

        public string Description
        { get { return "Shipping: Before Label File Print"; } }

        /// <summary>
        /// Grouped under Shipping Advanced, with the Before subgroup returned further down.
        /// </summary>
        public string Group
        { get { return "Shipping Advanced"; } }

        public string ImagePackPath
        { get { return @"/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; } }

        /// <summary>
        /// This identifier carries a different numeric suffix from the package and address book
        /// events.
        /// </summary>
        public string ListeningID
        { get { return "Shipping_BEFORE_LABEL_FILE_PRINT_20170714"; } }

        public Type SettingType
        { get { return typeof(BeforeLabelFilePrintSetting); } }

        public string SubGroup
        { get { return "Before"; } }

        /// <summary>
        /// Both arguments are ignored and true is returned every time.
        /// </summary>
        public bool EventFired(Dictionary<string, Object> Values, Object persistedSettings)
        {
            return true;
        }





    }

    /// <summary>
    /// Empty serializable settings, referenced by SettingType.
    /// </summary>
    [Serializable]
    public class BeforeLabelFilePrintSetting
    {
     
    }
    #endregion
}
