/*
 * Implements a logic item that checks user-entered additional fields against a list of configured
 * comparisons. ProcessLogicEvent first reads a batch flag from the incoming values. When the
 * settings' Batch flag matches it and the values carry a list of AdditionalField under Object,
 * that list is tested; otherwise the fields come from an IStoredUserEntryItems resolved from the
 * container. Each configured field must be found by description and pass its comparison for the
 * result to be true. UserEntryLogicItemSettingItem and UserEntryLogicField are the persisted
 * settings, the latter raising property change notifications while edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Integration.GUI.Models;
namespace PriraVik.Desktop.Integration.GUI.Logic
{
    public class UserEntryLogicItem : ILogicItem
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private PriraVik.Client.Infrastructure.ISavedScriptsAndTranslationService _scripts;

        public UserEntryLogicItem(IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Resolved at construction; a container without this registration makes the
            // constructor throw.
            _scripts = _Container.Resolve<PriraVik.Client.Infrastructure.ISavedScriptsAndTranslationService>();
        }

        public Type ControlForEditing
        {
            get { return typeof(UserEntryLogicItemPopupViewModel); }
        }

        public string Description
        {
            get { return "User Entry Items"; }
        }

        public Type SettingType
        {
            get { return typeof(UserEntryLogicItemSettingItem); }
        }

        /// <summary>
        /// Null settings or settings of another exact type return false at once. Exceptions on the
        /// Values path are logged at High priority and yield false, while those on the stored-entry
        /// path are swallowed without logging.
        /// </summary>
        public bool ProcessLogicEvent(ref Dictionary<string, Object> Values, object persistedSettings)
        {
            if (persistedSettings != null)
            {
                if (persistedSettings.GetType() == this.SettingType)
                {
                    try
                    {
                        UserEntryLogicItemSettingItem setting = (UserEntryLogicItemSettingItem)persistedSettings;

                        // Without any batch key in Values the call is treated as non-batch.
                        bool batchEntry = false;

                        //only batch call will include batch key
                        foreach (var dta in Values)
                        {
                            // The key match ignores case, so Batch and BATCH both count; if
                            // several such keys exist the last one enumerated wins. A value that
                            // is not a bool makes the cast throw into the outer catch.
                            if (dta.Key.ToLower() == "batch")
                            {
                                batchEntry = (bool)dta.Value;//just here to figure out if setting needed to be compared to current user data
                            }
                        }


                        // The Values list is used only when the batch flags agree and Object holds
                        // that exact list type; any other combination, including a flag mismatch,
                        // falls to the stored-entry path below.
                        if (setting.Batch == batchEntry && Values.ContainsKey("Object") && Values["Object"] is List<PriraVik.Integration.Business.AdditionalField>)
                        {
                            List<PriraVik.Integration.Business.AdditionalField> objData = (List<PriraVik.Integration.Business.AdditionalField>)Values["Object"];
                            // Fields are checked in order and the first that is missing or fails
                            // its comparison returns false; an empty Fields list returns true.
                            foreach (UserEntryLogicField fld in setting.Fields)
                            {
                                // Descriptions and names are matched after trimming and
                                // lower-casing with the current culture; when several entries
                                // share a description, First takes the earliest.
                                if (objData.Count(k => k.Description.Trim().ToLower() == fld.Name.Trim().ToLower()) > 0)
                                {
                                    // A null Value on the matched entry makes ToString throw into
                                    // the outer catch, giving a logged error and false.
                                    var v = objData.First(k => k.Description.Trim().ToLower() == fld.Name.Trim().ToLower()).Value.ToString().Trim().ToLower();
                                    var v2 = fld.Value.Trim().ToLower();
                                    // Example: an entered value of " ACME Ltd " becomes acme ltd
                                    // and a configured Acme becomes acme, so Contains passes,
                                    // Equal fails and NotEqual passes. An empty configured value
                                    // passes Contains for any entry, since every string contains
                                    // the empty string.
                                    switch (fld.Comparision)
                                    {
                                        case UserEntryCompareType.Contains:
                                            if (!(v.Contains(v2)))
                                            {
                                                return false;
                                            }
                                            break;
                                        case UserEntryCompareType.Equal:
                                            if (v != v2)
                                            {
                                                return false;
                                            }
                                            break;
                                        case UserEntryCompareType.NotEqual:
                                            if(v2 == v)
                                            {
                                                return false;
                                            }
                                            break;
                                        // Any other comparison value places no constraint on the
                                        // field.
                                        default:
                                            break;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            return true;

                        }
                        else
                        {

                            // Exceptions in this block, such as a failed resolve or a null field
                            // value, are caught below, and the method then returns false without
                            // logging.
                            try
                            {
                                //On (not batch) Check to see if the user has entered the information -- current implementation of dialog passes user info via container
                                PriraVik.Desktop.Integration.GUI.Models.IStoredUserEntryItems candidate = _Container.Resolve<PriraVik.Desktop.Integration.GUI.Models.IStoredUserEntryItems>();
                                // The stored entries must carry the same batch flag as the
                                // incoming call; when they differ, the checks are skipped and
                                // execution reaches the final false.
                                if(candidate.Batch == batchEntry)
                                { 
                                foreach (UserEntryLogicField fld in setting.Fields)
                                {
                                    if (candidate.Fields.Count(k => k.Description.Trim().ToLower() == fld.Name.Trim().ToLower()) > 0)
                                    {
                                        var v = candidate.Fields.First(k => k.Description.Trim().ToLower() == fld.Name.Trim().ToLower()).Value.ToString().Trim().ToLower();
                                        var v2 = fld.Value.Trim().ToLower();
                                        switch (fld.Comparision)
                                        {
                                            case UserEntryCompareType.Contains:
                                                if (!(v.Contains(v2)))
                                                {
                                                    return false;
                                                }
                                                break;
                                            case UserEntryCompareType.Equal:
                                                if (v != v2)
                                                {
                                                    return false;
                                                }
                                                break;
                                            case UserEntryCompareType.NotEqual:
                                                if (v2 == v)
                                                {
                                                    return false;
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                // Reached when every configured field was found and passed,
                                // including when no fields are configured.
                                return true;
                                }
                            }
                            catch (Exception)
                            {
                                //don't load silly little dialog just to return false
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _Logger.Log("Action error" + ex.Message, "Link User Interface", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 43, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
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
    public class UserEntryLogicItemSettingItem
    {
        /// <summary>
        /// Fields starts non-null so items can be added to it without a null check.
        /// </summary>
        public UserEntryLogicItemSettingItem()
        {
            this.Fields = new List<UserEntryLogicField>();
            this.JoinType = JoinOperation.And;            
        }
        /// <summary>
        /// When it equals the incoming batch flag and Values holds the Object list,
        /// ProcessLogicEvent tests that list; otherwise it tests the stored entries.
        /// </summary>
        public bool Batch { get; set; }
        public List<UserEntryLogicField> Fields { get; set; }
        public JoinOperation JoinType { get; set; }
    }

    /// <summary>
    /// One configured comparison; each setter raises OnPropertyChanged with the property's own name
    /// so bound editors refresh.
    /// </summary>
    [Serializable]
    public class UserEntryLogicField : BaseModel
    {
        private string _Name;
        private string _Value;
        private UserEntryCompareType _Comparision;

        public UserEntryLogicField()
        :base()
        {
            // Each new field gets a fresh GUID string as its ID, so two fields with equal names
            // still differ by ID.
            this.ID = Guid.NewGuid().ToString();
            Name = "";
            Value = "";
            Comparision = UserEntryCompareType.Equal;
        }
        public string ID { get; set; }
        public UserEntryCompareType Comparision
        {
            get { return _Comparision; }
            set
            {
                _Comparision = value;
                // The name passed must match the property name exactly, including this spelling,
                // for bindings to pick up the change.
                this.OnPropertyChanged("Comparision");
            }
        }
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                this.OnPropertyChanged("Name");
            }
        }
        public string Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                this.OnPropertyChanged("Value");
            }
        }
    }
}
