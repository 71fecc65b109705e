/*
 * Runs EDI uploads through pluggable drop providers chosen by stored settings. Upload loads the
 * provider's saved settings, resolves the provider class from the container, and converts the
 * saved text into a typed dictionary with FormatSettings. It then lets integration handlers cancel
 * through a before event, calls the provider, and raises an after event carrying the result. Test
 * follows the same path but calls the provider's Test method, and UploadAll calls Upload once per
 * configured provider. Errors become a failed DropProviderUploadStatus instead of being thrown,
 * and progress goes to the end-of-day log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.Shipping.BusinessObjects.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public class EDIUpload:IEDIUploadWithDropProvider
    {
        #region Private Members
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IApplicationCommands _Commands;
        private IDispatcher _Dispatcher;
        private IEDISettingsProvider _SettingsProvider;
        #endregion

        /// <summary>
        /// Resolves the end-of-day logger from the container on each call. Any failure, including a
        /// failed resolve, is swallowed so that logging cannot abort an upload.
        /// </summary>
        private void WriteCloseLog(string message, TraceEventType logType = TraceEventType.BusinessInformation,
            Priority priority=Priority.Normal, int eventID = 432)
        {
            try
            {
                IEndOfDayLogger logger = _Container.Resolve<IEndOfDayLogger>();
                logger.Log(message, logType, priority, eventID);
            }
            catch (Exception ex2)
            {

            }
        }

        private void WriteCloseLog(Exception ex)
        {
            try
            {
                IEndOfDayLogger logger = _Container.Resolve<IEndOfDayLogger>();
                logger.Log(ex);

            }
            catch (Exception ex2)
            {
            
            }
        }
        //Constructors
        #region Constructors

        public EDIUpload(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, 
            IApplicationCommands commands, IDispatcher dispatcher, IEDISettingsProvider settingsProvider)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _Commands = commands;
            _Dispatcher = dispatcher;
            _SettingsProvider = settingsProvider;
        }
        #endregion

        /// <summary>
        /// Checks a stored provider configuration without uploading. It loads the configuration by
        /// ID and builds its settings from blank upload parameters, so any undeclared country,
        /// account and partner keys are empty strings. It returns the provider's own Test status.
        /// Any failure, including an unknown ID, becomes a failed status with the localized
        /// upload-error message.
        /// </summary>
        public DropProviderUploadStatus Test(string settingsID)
        {
            
            var upLoadStatus = new DropProviderUploadStatus();
            try
            {
                EDIProviderSettings settings = _SettingsProvider.GetProvider(settingsID);
                if (string.IsNullOrEmpty(settings.ProviderType))
                {
                    throw new Exception(PriraVik.Languages.Resources.Resources.EDIProviderLoadError + ": " + settingsID);
                }
                IDropProvider provider = GetProvider(settings.ProviderType);
                var settingsDictionary = FormatSettings(provider, settings.Settings, new EDIUploadParameters());
                var upStatus = provider.Test(settingsDictionary);
                return upStatus;

            }
            catch (Exception ex)
            {
                upLoadStatus.Status = false;
                upLoadStatus.Message = PriraVik.Languages.Resources.Resources.EDIUploadError + ": " + ex.Message;
                if (_Logger != null)
                {
                    _Logger.Log(PriraVik.Languages.Resources.Resources.EDIUploadError + ": " + ex.Message, "PELVAVIO Business Objects",
                        Priority.High, 0, TraceEventType.Error);
                }
                WriteCloseLog(ex);
            }
            return upLoadStatus;
        }

        /// <summary>
        /// Turns the stored type name into a Type through GetTypes.ReturnType and resolves an
        /// instance from the container. An unknown name or a null resolve throws, which Test and
        /// Upload catch. The container is assigned to the provider before it is returned.
        /// </summary>
        private IDropProvider GetProvider(string providerType)
        {
            Type t = GetTypes.ReturnType(providerType);
            if (t == null)
            {
                throw new Exception(PriraVik.Languages.Resources.Resources.EDIProviderResolveError + ": " + providerType);
            }
            object obj = _Container.Resolve(t);
            if (obj == null)
            {
                throw new Exception(PriraVik.Languages.Resources.Resources.EDIProviderResolveError + ": " + providerType);
            }
            IDropProvider p = (IDropProvider)obj;
            p.Container = _Container;
            WriteCloseLog("Obtained EDI Provider: " + p.Description, TraceEventType.BusinessInformation, Priority.Normal, 432);
            return p;
        }

        /// <summary>
        /// Builds the dictionary a provider receives. Keys come only from the provider's declared
        /// SettingsItems, so stored pairs with undeclared keys are dropped, and declared keys with
        /// no stored pair get an empty string. Stored text is converted by the declared
        /// SettingType: an Int32 setting stored as "21" becomes 21, and "abc" becomes 0.
        /// </summary>
        private Dictionary<string, object> FormatSettings(IDropProvider p, List<PELVAVIOKeyValuePair> sts,EDIUploadParameters parameters)
        {
            Dictionary<string, object> res = new Dictionary<string, object>();
            object val;
            foreach (DropProviderSetting st in p.SettingsItems)
            {
                //loop all available provider settings
                string key = st.Key;
                val = "";
              
                // Only the first stored pair with this key is used.
                if (sts.Count(kl => kl.Key == key)>0)
                {
                    //user has setting for this
                    var ts = sts.First(kl => kl.Key == key);
                    // A value that is not a member of the enum leaves the setting as an empty
                    // string, not a default enum value.
                    if (st.SettingType.IsEnum)
                    {
                        //enum. Validate Value.
                        try
                        {
                            val=Enum.Parse(st.SettingType, ts.Value);
                        }
                        catch (Exception ex)
                        {
                            
                        }
                    }
                    else if (st.SettingType == typeof(bool))
                    {
                        // The check is trimmed and case-insensitive: " true ", "t" and "1" give
                        // true, and anything else, including null or "yes", gives false.
                        string b = (ts.Value ?? "").Trim().ToUpper();
                        if (b == "T" || b == "1" || b=="TRUE") val = true; else val = false;
                    }
                    else if (st.SettingType == typeof(double))
                    {
                        // Here and in the Int32 and decimal branches below, text that fails to
                        // parse becomes 0 rather than raising an error.
                        double d = 0;
                        double.TryParse(ts.Value, out d);
                        val = d;
                    }
                    else if (st.SettingType == typeof(Int32))
                    {
                        Int32 d = 0;
                        Int32.TryParse(ts.Value, out d);
                        val = d;
                    }
                    else if (st.SettingType == typeof(decimal))
                    {
                        decimal d = 0;
                        decimal.TryParse(ts.Value, out d);
                        val = d;
                    }
                    else if (st.Encrypted && st.SettingType == typeof(string))
                    {
                        // Decryption applies only to string settings; an encrypted enum, bool or
                        // number goes through its typed branch above. A value without the divider
                        // decrypts to an empty string.
                        string s = ts.Value ?? "";
                        val = _SettingsProvider.UnClutter(s);
                    }
                    else
                    {
                        val = ts.Value;
                    }

                }
                // If a provider declares the same key twice, the first declaration wins.
                if (!res.ContainsKey(key)) res.Add(key, val);
            }


            // Upload details are added only for keys the provider did not declare, so a declared
            // setting with the same key takes precedence over the parameter value. Null parameter
            // values become empty strings.
            if (parameters != null)
            {
                if (!res.ContainsKey(EDIConstants.KEY_UPLOAD_COUNTRY))
                {
                    res.Add(EDIConstants.KEY_UPLOAD_COUNTRY, (parameters.CountryCode ?? ""));
                }
                if (!res.ContainsKey(EDIConstants.KEY_ACCOUNT_NUMBER))
                {
                    res.Add(EDIConstants.KEY_ACCOUNT_NUMBER, (parameters.AccountNumber ?? ""));
                }
                if (!res.ContainsKey(EDIConstants.KEY_TRADING_PARTNER_ID))
                {
                    res.Add(EDIConstants.KEY_TRADING_PARTNER_ID, (parameters.TradingPartnerID ?? ""));
                }
            }


            return res;
        }
#region Helpers
        /// <summary>
        /// Resolved from the container on every access, so the before and after events each resolve
        /// it separately.
        /// </summary>
        private IIntegrationHelper _LinkIntegration
        {
            get
            {
                return _Container.Resolve<IIntegrationHelper>();
            }
        }

        private void Log(string message, Priority priority = Priority.Normal, TraceEventType trace = TraceEventType.BusinessInformation,
            int logNumber = 0)
        {
            if (_Logger != null)
            {
                _Logger.Log(message, "PELVAVIO Business Objects", priority, logNumber, trace);
            }
        }

#endregion
        //Methods
        #region Methods
        public DropProviderUploadStatus Upload(EDIUploadParameters parameters)
        {

            WriteCloseLog("Start EDI Upload");
            DropProviderUploadStatus upLoadStatus = new DropProviderUploadStatus();
            try
            {
                EDIProviderSettings settings = _SettingsProvider.GetProvider(parameters.UploadProviderSettingsID);
                if (string.IsNullOrEmpty(settings.ProviderType))
                {
                    throw new Exception("Unable to load settings for provider: " + parameters.UploadProviderSettingsID);
                }
                IDropProvider provider=GetProvider(settings.ProviderType);
                WriteCloseLog("EDI upload provider created");
                var settingsDictionary=FormatSettings(provider,settings.Settings, parameters);
                WriteCloseLog("EDI upload provider settings populated");
#region Before EDI Upload
                // The same dictionary is reused for the after event, so its handlers see both the
                // parameters under "Object" and the upload status.
                Dictionary<string, object> iparams = new Dictionary<string, object>();
                iparams.Add("Object", parameters);
                // When the before handlers return false, the provider is not called, and a failed
                // status naming the provider type and file is returned.
                bool success = _LinkIntegration.FireBeforeEvent(iparams, "PELVAVIO_BEFORE_EDI_UPLOAD");
                if (!success)
                {
                    Log("Set address canceled by integration", Priority.Normal, TraceEventType.BusinessInformation, 0);
                    return new DropProviderUploadStatus()
                    {
                        AccountNumber = parameters.AccountNumber,
                        Country = parameters.CountryCode,
                        FileName = parameters.UploadFileName,
                        Message = "EDI upload canceled by Link Integration",
                        ProviderType = settings.ProviderType,
                        Status = false
                    };
                }
#endregion
                 // The provider's status replaces the default one. The log line flattens
                 // multi-line messages by replacing each newline with a semicolon.
                 upLoadStatus=provider.Upload(parameters, settingsDictionary);
                 if (upLoadStatus != null && upLoadStatus.Message != null)
                 WriteCloseLog("EDI Upload Status: " + upLoadStatus.Message.Replace(Environment.NewLine, ";  "));
#region After Upload
                 iparams.Add("EDI_UPLOAD_STATUS", upLoadStatus);
                 // The after event is raised whatever Status the provider reported.
                 _LinkIntegration.FireAfterEvent(iparams, "PELVAVIO_AFTER_EDI_UPLOAD");
#endregion


            }
            catch (Exception ex)
            {
                // On any exception the status becomes a failure with the localized upload-error
                // prefix, and the exception goes to both the application log and the end-of-day
                // log.
                upLoadStatus.Status = false;
                upLoadStatus.Message=PriraVik.Languages.Resources.Resources.EDIUploadError + ": " + ex.Message;
                if (_Logger!=null)
                {
                    _Logger.Log(PriraVik.Languages.Resources.Resources.EDIUploadError + ": " + ex.Message, "PELVAVIO Business Objects",
                        Priority.High,0,TraceEventType.Error);
                }
                WriteCloseLog(ex);
            }

            return upLoadStatus;
        }

        /// <summary>
        /// Uploads the same parameters once per configured provider, in the order
        /// ConfiguredEDIProviders yields them, and returns one status per provider. A failure with
        /// one provider does not stop the rest. With no configured providers the list is empty.
        /// </summary>
        public List<DropProviderUploadStatus> UploadAll(EDIUploadParameters parameters)
        {
            List<DropProviderUploadStatus> res = new List<DropProviderUploadStatus>();
            foreach (KeyValuePair<string, string> x in _SettingsProvider.ConfiguredEDIProviders)
            {
                DropProviderUploadStatus status=new DropProviderUploadStatus();
                try
                {
                    // Each run gets its own copy, so setting UploadProviderSettingsID does not
                    // change the caller's object; all copies share the same EDIStream instance.
                    EDIUploadParameters p = parameters.CloneObject();
                    p.UploadProviderSettingsID = x.Key;
                    status=Upload(p);

                }
                catch (Exception ex)
                {
                    WriteCloseLog("EDI Upload all failed.");
                    status.Status = false;
                    status.Message = ex.Message;
                    status.FileName = parameters.UploadFileName;
                    WriteCloseLog(ex);
                }
                res.Add(status);
            }
            return res;
        }

        #endregion
    }


}
