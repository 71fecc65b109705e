/*
 * Defines a wizard event in group "Shipping IPD", subgroup "Before", that acts on the IPD business
 * type and requires no editing control. Construction captures four services into private fields.
 * EventFired always answers true, and the settings type is BeforeIPDCreateSetting, an empty
 * serializable class declared in the same file.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;
using PriraVik.Client.Configurations;
using PriraVik.Client.Infrastructure.Services;
using System.Windows;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events
{
    public class BeforeIPDCreateEvent : PriraVik.Client.Infrastructure.IntegrationWizard.IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public BeforeIPDCreateEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
        }

        #region IEvent Members

        public string Group
        {
            get { return "Shipping IPD"; }
        }

        public string SubGroup
        {
            get { return "Before"; }
        }

        public string ImagePackPath
        {
            // WPF pack-style path: the assembly name comes before ";component" and the image
            // location inside that assembly follows it.
            get { return "/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; }
        }

        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.Shipping.IPD); }
        }

        public Type ControlForEditing
        {
            // Null, consistent with ControlForEditingRequired returning false.
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get { return false; }
        }

        public string Description
        {
            get { return "Shipping: Before IPD Create"; }
        }

        /// <summary>
        /// Returns true without looking at Values or persistedSettings, so the answer is the same
        /// for any dictionary or settings object, null included.
        /// </summary>
        public bool EventFired(System.Collections.Generic.Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "Shipping_BEFORE_IPD_CREATE_20150313"; }
        }

        public Type SettingType
        {
            get { return typeof(BeforeIPDCreateSetting); }
        }

        #endregion
    }
    /// <summary>
    /// No fields, so serializing an instance stores no settings.
    /// </summary>
    [Serializable]
    public class BeforeIPDCreateSetting
    {
    }
}
