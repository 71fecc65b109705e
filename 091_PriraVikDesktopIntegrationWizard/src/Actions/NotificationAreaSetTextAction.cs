/*
 * Sets the notification area text by turning NotificationAreaTextSettings into a
 * NotificationAreaPayload and publishing it on NotificationAreaEvent. ApplyAction parses the
 * configured color name into a WPF Color, copies the message and font size, then publishes.
 * Settings start with font size 12 and an empty message and color name.
 * NotificationAreaActionSettingsPopupViewModel is named as their editor type.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Actions
{
    public class NotificationAreaSetTextAction : IAction
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;
        public NotificationAreaSetTextAction(IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            if (settings.GetType() == SettingType)
            {
                
                NotificationAreaTextSettings sst = (NotificationAreaTextSettings)settings;
              
                // ColorConverter accepts named colors or hex forms such as "Red" or "#FF0000". A
                // string it cannot parse throws, and since nothing here catches it, the payload is
                // not published.
                var purpleColor = (Color)ColorConverter.ConvertFromString(sst.ColorName);
                NotificationAreaPayload p = new NotificationAreaPayload();
                p.Text = sst.Message;
                p.FontSize = sst.FontSize;
                p.Color = purpleColor;

                // Text, font size and color are all set before publishing, so subscribers receive
                // a filled payload.
                _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(p);
            }
        }

        public Type ControlForEditing
        {
            get { return typeof(NotificationAreaActionSettingsPopupViewModel); }
        }

        public string Description
        {
            get { return "Notification Area: Set Text"; }
        }

        public Type SettingType
        {
            get { return typeof(NotificationAreaTextSettings); }
        }

        public Type ObjectType
        {
            get { return typeof(string); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }
    }

    [Serializable]
    public class NotificationAreaTextSettings
    {
        /// <summary>
        /// This value is copied unchanged into the payload, and no range is enforced.
        /// </summary>
        public int FontSize
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        public string ColorName
        {
            get;
            set;
        }

        /// <summary>
        /// The defaults are FontSize 12 and empty strings for Message and ColorName, so neither
        /// string starts out null.
        /// </summary>
        public NotificationAreaTextSettings()
        {
            FontSize = 12;
            Message = "";
            ColorName = "";
        }

    }

}
