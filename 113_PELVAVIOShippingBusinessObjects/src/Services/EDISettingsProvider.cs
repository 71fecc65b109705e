/*
 * Loads and stores the list of configured EDI upload providers as one serialized TNTEDISettings
 * object, kept under the name in FileName in the setting-file store resolved from the Unity
 * container. ConfiguredEDIProviders and GetProvider both read through GetSettings, and Save
 * deletes stored copies before writing the new list. Clutter and UnClutter are a matched pair for
 * protecting setting values: Clutter puts a salt ahead of the divider, and UnClutter uses that
 * salt to recover the text. Load failures are logged and produce no list, while save failures are
 * logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    /// <summary>
    /// Saves EDISetting Options.
    /// </summary>
    public class EDISettingsProvider:IEDISettingsProvider
    {
        #region Private Members
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IApplicationCommands _Commands;
        private IDispatcher _Dispatcher;
        #endregion

        //Constructors
        #region Constructors

        public EDISettingsProvider(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IApplicationCommands commands, IDispatcher dispatcher)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _Commands = commands;
            _Dispatcher = dispatcher;
        }
        #endregion

        public const string FileName = "TNTEDISettingList";



        /// <summary>
        /// Maps each stored provider's UniqueID to its Description; UploadAll uses these keys. Null
        /// entries are skipped and a repeated UniqueID keeps the first description. On any failure
        /// the entries gathered so far are returned, which may be an empty map.
        /// </summary>
        public Dictionary<string, string> ConfiguredEDIProviders
        {
            get
            {
                Dictionary<string, string> res = new Dictionary<string, string>();
                try
                {
                    var op = GetSettings();
                    if (op != null)
                    {
                        foreach (EDIProviderSettings vr in op)
                        {
                            if (vr != null)
                            {
                                if (!res.ContainsKey(vr.UniqueID))
                                {
                                    res.Add(vr.UniqueID, vr.Description);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }
                return res;
            }
        }

        /// <summary>
        /// Returns the first stored provider whose UniqueID matches. When nothing matches or the
        /// list could not be loaded, it returns a blank EDIProviderSettings, and Test and Upload
        /// check its empty ProviderType to detect a missing provider.
        /// </summary>
        public EDIProviderSettings GetProvider(string uniqueID)
        {
            var op = GetSettings();
            if (op != null)
            {
                if (op.Count(k=>k.UniqueID==uniqueID)>0)
                {
                    return op.First(k => k.UniqueID == uniqueID);
                }
            }
            return new EDIProviderSettings();
        }

        /// <summary>
        /// Reverses Clutter: the text before the first divider is the salt, and the segment after
        /// it is decrypted with that salt. Empty input, or input without the divider, gives an
        /// empty string rather than an error. If there are several dividers, only the segment
        /// between the first and second is decrypted.
        /// </summary>
        public string UnClutter(string s)
        {
            if (string.IsNullOrEmpty(s)) return "";
            if (!s.Contains(EDIConstants.Devider)) return "";
            EncryptionHelper h = new EncryptionHelper();
            const string DIV = EDIConstants.Devider;
            string[] arr = s.Split(new string[]{DIV},StringSplitOptions.None);
            if (arr.Length > 1)
            {
                string sal = arr[0];
                string unclutter = arr[1];
                return h.Decrypt(unclutter, sal);
            }
            return "";
        }

        /// <summary>
        /// Trims the value and builds a salt with CreateNewSalt from a random number in 0–99. It
        /// returns salt + divider + the text encrypted with that salt, so the same input can give
        /// different stored strings that UnClutter still reads back. Null or empty input returns an
        /// empty string.
        /// </summary>
        public string Clutter(string s)
        {
            if (string.IsNullOrEmpty(s)) return "";
            Random r = new Random();
            int slt = r.Next(100);
            string t = s=s.Trim();
            EncryptionHelper h = new EncryptionHelper();
            string sal = h.CreateNewSalt(slt, 11);
            string clutter = sal + EDIConstants.Devider + h.Encrypt(t, sal);
            return clutter;
        }

        //Methods
        #region Methods
        
        public List<EDIProviderSettings> GetSettings()
        {
            

            // This blank object is what gets returned when loading throws. Its Options is never
            // assigned, so callers get null in that case and must check for it.
            TNTEDISettings settings = new TNTEDISettings();
            var provider = _Container.Resolve<ISettingFileProvider>();
            try
            {
                // The stored file is looked up by FileName, with the class name as sub-type and no
                // group or user.
                settings = provider.GetSingletonFile<TNTEDISettings>(new SingletonDatabaseFile()
                {
                    FileName = FileName,
                    GroupID = null,
                    UserID = null,
                    SettingSubType = settings.GetType().Name
                });
            }
            catch (Exception ex)
            {
                if (_Logger != null)
                {
                    _Logger.Log("Error loading EDI Settings: " + ex.Message, "PELVAVIO Business Objects",
                        Priority.High, 123, TraceEventType.Error);
                }
            }

            return settings.Options;
        }
        /// <summary>
        /// Replaces the whole stored list, and a null argument saves an empty list. Stored copies
        /// of the same setting type are deleted first; a failure in that cleanup is ignored so the
        /// new list is still written. A failure while writing is logged and rethrown, wrapped with
        /// the original as the inner exception.
        /// </summary>
        public void Save(List<EDIProviderSettings> settings)
        {
            try
            {

                TNTEDISettings res = new TNTEDISettings();
                if (settings == null) res.Options = new List<EDIProviderSettings>();
                else res.Options = settings;




                var settingProvider = _Container.Resolve<ISettingFileProvider>();
                try
                {
                    List<DatabaseSettingFile> oldSetting =
                    settingProvider.GetItems(res.GetType().FullName,
                        res.GetType().Name, null, new List<int>(), true);

                    if (oldSetting.Count > 0)
                    {
                        foreach (DatabaseSettingFile s in oldSetting)
                        {
                            // Only records that have a database ID are deleted; the others are
                            // left as they are.
                            if (s.DatabaseID != null) settingProvider.Delete(s.DatabaseID.Value);
                        }
                    }
                }
                catch (Exception ex)
                {
                    
                }

                settingProvider.SaveSingletonFile(new SingletonDatabaseSettingFile(){
                    FileName=FileName,
                    ObjectToSerialize=res, 
                    SettingType=res.GetType().FullName,
                    SettingSubType=res.GetType().Name});
                
            }
            catch (Exception ex)
            {
                if (_Logger != null)
                {
                    _Logger.Log("Error saving EDI Settings: " + ex.Message, "PELVAVIO Business Objects",
                        Priority.High, 123, TraceEventType.Error);
                }
                throw new Exception("Error saving EDI Settings: " + ex.Message, ex);
            }
        }

        #endregion
    }


}
