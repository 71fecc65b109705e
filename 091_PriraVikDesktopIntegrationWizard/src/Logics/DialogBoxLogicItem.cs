/*
 * Decides whether a dialog box result held in a value dictionary matches stored settings. The
 * settings object carries the expected DialogBoxStatus and a listening ID. ProcessLogicEvent reads
 * the result and the event's listening ID from the dictionary, trims and lowercases both IDs, and
 * reports whether they match. The item also names the view model type used to edit it and the
 * settings type it expects.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System;
using System.Collections.Generic;


namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Logics
{
    public class DialogBoxLogicItem : PriraVik.Client.Infrastructure.IntegrationWizard.ILogicItem
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        ISavedScriptsAndTranslationService _scripts;

        /// <summary>
        /// The saved-scripts service is resolved from the container here, at construction, so the
        /// container must be able to supply it before the item is created.
        /// </summary>
        public DialogBoxLogicItem(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            _scripts = _Container.Resolve<ISavedScriptsAndTranslationService>();
        }

        public Type ControlForEditing
        {
            get { return typeof(ViewModels.DialogSelectionMadeLogicPopupViewModel); }
        }

        public string Description
        {
            get { return "Check dialog box selection"; }
        }

        public Type SettingType
        {
            get { return typeof(DialogBoxLogicItemSettings); }
        }
        
        /// <summary>
        /// Returns true only when three conditions hold: the settings are exactly
        /// DialogBoxLogicItemSettings, the dictionary holds a DialogBoxStatus under the
        /// action-results key equal to Status, and the listening IDs match after trimming and
        /// lowercasing. Every other path returns false. Example: a stored " Main " and an event ID
        /// "main" both become "main" and match.
        /// </summary>
        public bool ProcessLogicEvent(ref Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null)
                return false;
            // This is an exact type check, so a subclass of the settings type is not accepted.
            if (persistedSettings.GetType() == SettingType)
            {
                var tempSettings = (DialogBoxLogicItemSettings)persistedSettings;
                if (Values.ContainsKey("DialogBoxActionResults_20150610"))
                {
                    var obValue = Values["DialogBoxActionResults_20150610"];
                    var strTrimmedListeningID = "";
                    if (Values["DialogBoxListeningEventID_20150624"] != null)
                        strTrimmedListeningID = Values["DialogBoxListeningEventID_20150624"].ToString().Trim().ToLower();
                    var strPersistedListeningID = tempSettings.ListeningID;
                    if (strPersistedListeningID == null)
                        strPersistedListeningID = "";
                    strPersistedListeningID = strPersistedListeningID.Trim().ToLower();
                    if (obValue is DialogBoxStatus)
                    {
                        if (((DialogBoxStatus)obValue) == tempSettings.Status &&
                            strPersistedListeningID == strTrimmedListeningID
                            )
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
               
        }

        public Type EditingType
        {
            get { return typeof(string); }
        }
    }

    [Serializable]
    public class DialogBoxLogicItemSettings
    {
        public DialogBoxStatus Status { get; set; }
        public string ListeningID { get; set; }
        public DialogBoxLogicItemSettings()
        {
            Status = DialogBoxStatus.Yes;
            ListeningID = "";
        }
    }
}
