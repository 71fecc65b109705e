/*
 * Lets a wizard step go ahead only when the password box event came from a particular box.
 * ProcessLogicEvent takes the listening ID supplied in the event values and compares it with the
 * one stored in PasswordBoxLogicItemSettings. Both sides are trimmed and lower-cased first, so
 * whitespace and letter case do not matter. It pairs with the password box match and failed-match
 * events, whose EventFired accepts every call.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel.Composition;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Logics
{
    public class PasswordBoxLogicItem : ILogicItem
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;
        ISavedScriptsAndTranslationService _scripts = null;

        public PasswordBoxLogicItem(
            IEventAggregator eventaggregator
            , IUnityContainer container
            , ILogger logger
            , IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _scripts = _Container.Resolve<ISavedScriptsAndTranslationService>();
        }

        public Type ControlForEditing => typeof(PasswordBoxLogicItemPopupViewModel);

        public string Description => "Check password box listening ID";

        public Type SettingType => typeof(PasswordBoxLogicItemSettings);

        /// <summary>
        /// Returns true only when the settings are exactly PasswordBoxLogicItemSettings, the
        /// listening ID key is present and the two normalised IDs are equal. Every other path
        /// returns false.
        /// </summary>
        public bool ProcessLogicEvent(ref Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null)
                return false;
            else
            {
                if (persistedSettings.GetType() == SettingType)
                {
                    PasswordBoxLogicItemSettings settings = (PasswordBoxLogicItemSettings)persistedSettings;

                    if (Values.ContainsKey("20150921_PasswordBoxListeningID"))
                    {
                        object oVal = Values["20150921_PasswordBoxListeningID"];
                        // A null supplied value becomes an empty string, so it matches only a
                        // stored ID that is empty after trimming.
                        if (oVal == null) { oVal = ""; }
                        string suppliedListeningID = oVal.ToString().Trim().ToLower();

                        string LogicRequiredListeningID = settings.ListeningID;
                        if(LogicRequiredListeningID==null) { LogicRequiredListeningID = ""; }
                        // Both sides are normalised the same way. For example, a supplied " Login1
                        // " and a stored "login1" both become "login1" and match. ToLower uses the
                        // current culture.
                        LogicRequiredListeningID = LogicRequiredListeningID.Trim().ToLower();

                        if (LogicRequiredListeningID == suppliedListeningID)
                            return true;
                    }
                }
                return false;
            }
        }

        public Type EditingType => typeof(string);
    }
}
