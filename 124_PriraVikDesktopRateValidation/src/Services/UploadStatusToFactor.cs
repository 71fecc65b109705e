/*
 * Sends status notifications to FACTOR as JSON over a device connection built from encrypted
 * resources, and copies them into the meter logs. The constructor resolves the service logger,
 * encryption helper and meter logger from the Unity container. It starts at the Test level, lets
 * RVA.TXT switch the level to Production, and sets a process-wide web proxy from the web service
 * settings. Level then decides which encrypted host name and access key are decrypted into the
 * connection string. SendNotificationToFactor wraps a message in a FACTORMessage, serializes it
 * and passes it to SendMessageAsync, which opens an uploader messenger and sends it. The device ID
 * comes from a custom ID file or from the registry.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.RateValidation.Extensions;
using PriraVik.Desktop.RateValidation.FACTOR;
using PriraVik.Desktop.RateValidation.Models;
using Unity;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;

namespace PriraVik.Desktop.RateValidation.Services
{
    public class UploadStatusToFactor : IUploadStatusToFactor
    {
        private IUnityContainer _Container;
        private IServiceLogger _Logger;
        private IMeterLogger _MeterLogger;

        private bool useFactorCom = false;
        private IEncryptionHelper _EncryptionHelper;
        private bool _UploadEnabled;
        private string _SettingsFileSpec = Paths.SettingsPath + "\\RVA.TXT";

        public UploadStatusToFactor(IUnityContainer c)
        {
            _Container = c;
            _Logger = _Container.Resolve<IServiceLogger>();
            _EncryptionHelper = _Container.Resolve<IEncryptionHelper>();
            _MeterLogger = _Container.Resolve<IMeterLogger>();
            // Level is set before GetRVASettings, so a missing or unreadable settings file leaves
            // Test in place.
            UploadEnabled = true;
            Level = Levels.Test;
            GetRVASettings();

            WSSettings s = WebServiceSettings.GetSettings(_Container);
            if (s.ProxyEnabled)
            {
                WebProxy p = s.Proxy;
                // A NetworkCredential with an empty user name makes the proxy use the current
                // Windows credentials instead.
                if (p.Credentials is NetworkCredential && string.IsNullOrEmpty(((NetworkCredential)p.Credentials).UserName))
                    p.UseDefaultCredentials = true;
                // DefaultWebProxy is static, so this proxy applies to every later WebRequest in
                // the process.
                WebRequest.DefaultWebProxy = p;
            }
        }
        public bool UploadEnabled
        {
            get
            {
                return _UploadEnabled;
            }
            set
            {
                _UploadEnabled = value;
            }
        }

        /// <summary>
        /// Decrypted again on each access, and a decryption failure gives "" because
        /// GetDecryptedValue swallows exceptions.
        /// </summary>
        private string HostName
        {
            get
            {
                if (Level == Levels.Test)
                {
                    return GetDecryptedValue(Properties.Resources.HostName_L6_Encrypted);
                }
                else
                {
                    return GetDecryptedValue(Properties.Resources.HostName_Prod_Encrypted);
                }
            }
        }
        private string AccessID
        {
            get
            {
                if (Level == Levels.Test)
                {
                    return GetDecryptedValue(Properties.Resources.AccessID_L6_Encrypted);
                }
                else
                {
                    return GetDecryptedValue(Properties.Resources.AccessID_Prod_Encrypted);
                }
            }
        }

        /// <summary>
        /// Read fresh on each access from the custom ID file or the registry, without caching.
        /// </summary>
        public string DeviceID
        {
            get
            {
                return GetDeviceIDFromRegistry();
            }
        }

        public Levels Level { get; set; }
        public DeviceRegistration DeviceRegistration { get; set; }
        public FactorUploader FactorUploader { get; set; }

        /// <summary>
        /// Any exception from Decrypt is swallowed and "" is returned, so callers get an empty
        /// value rather than an error.
        /// </summary>
        private string GetDecryptedValue(string value)
        {
            string v = "";
            {
                try
                {
                    v = _EncryptionHelper.Decrypt(value, Properties.Resources.Salt);
                }
                catch (Exception) { }
            }
            return v;
        }
        public FACTOR.DeviceRegistration RegisterDeviceWithFactorCOM()
        {

            FACTOR.RegistrationConfiguration config = new FACTOR.RegistrationConfiguration
            {
                DeviceID = DeviceID,
                HostName = GetDecryptedValue(HostName),
                IotHubConnectionString = GetIOTConnectionString()
            };
            // Blocks on the asynchronous registration with GetAwaiter().GetResult(). The result
            // may be null; that case is logged and returned to the caller.
            FACTOR.DeviceRegistration cs = new FACTOR.FactorUploader().RegisterDevice(config).GetAwaiter().GetResult();

            if (cs == null || cs.ConnectionString == null)
            {
                LogServiceMessage("Error:  FACTOR ConString is NULL");
            }
            else
            {
                LogServiceMessage("FACTOR device registration completed.");
            }
            return cs;
        }
        private void LogServiceMessage(string m)
        {
            if (_Logger != null)
                _Logger.Log(m);
            else
                Console.WriteLine(m);
        }

        private string GetIOTConnectionString()
        {
            // The placeholders are filled by plain text replacement with the current level's
            // decrypted host name and access key and with the device ID.
            return @"HostName={HostName};DeviceId={DeviceId};SharedAccessKeyName=ratevalidationapp;SharedAccessKey={AccessKey}".Replace("{HostName}", HostName).Replace("{DeviceId}", DeviceID).Replace("{AccessKey}", AccessID);
        }

        /// <summary>
        /// Only the first line counts. With exactly three comma-separated parts, a first part equal
        /// to PRODUCTION in any letter case selects Production, so "production,a,b" gives
        /// Production while "production,a" gives Test. An empty file makes ReadLine return null,
        /// the split then throws, and the catch leaves Level unchanged.
        /// </summary>
        private void GetRVASettings()
        {
            try
            {
                if (!File.Exists(_SettingsFileSpec))
                {
                    return;
                }
                string[] sa = new string[3];
                using (StreamReader s = new StreamReader(_SettingsFileSpec))
                {
                    sa = s.ReadLine().Split(',');
                }
                if (sa.Length == 3)
                {
                    Level = (sa[0].ToUpper() == "PRODUCTION" ? Levels.Production : Levels.Test);
                }
                else
                {
                    Level = Levels.Test;
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Returns "SUCCESS", or an "ERROR: " text instead of throwing when a send fails. The
        /// connection string is obtained before the try, so a failure there, such as a null
        /// registration result, reaches the caller as an exception.
        /// </summary>
        public async Task<string> SendMessageAsync(string data, string meter = "")
        {
            string ConnectionString = "";
            if (useFactorCom)
            {
                ConnectionString = RegisterDeviceWithFactorCOM().ConnectionString;
            }
            else
            {
                ConnectionString = GetIOTConnectionString();
                
            }
            try
            {
                LogServiceMessage("Transmit FACTOR JSON: " + data);
                if (useFactorCom)
                {
                    LogServiceMessage("Using FACTORCOM.dll");
                    FACTOR.FactorUploader _FactorUploader = new FACTOR.FactorUploader();
                    // The messenger is disposed as soon as the send completes.
                    using (FACTOR.IDirectMessenger uploader = _FactorUploader.GetMessengerForManualUpload(ConnectionString))
                    {
                        await uploader.SendMessageAsync(data);
                    }
                }
                else
                {
                    FACTOR.FactorUploader _cFactorUploader = new FACTOR.FactorUploader();
                    using (FACTOR.IDirectMessenger uploader = _cFactorUploader.GetMessengerForManualUpload(ConnectionString))
                    {
                        await uploader.SendMessageAsync(data);
                    }
                }

            }
            catch (Exception ex)
            {
                string errmsg = MethodBase.GetCurrentMethod().Name + System.Environment.NewLine + "Error uploading to factor: " + FormatExceptionMessage(ex);
                // The error also goes to the meter log for the given meter; an empty meter selects
                // the main log file.
                LogFACTORNotification(errmsg, meter);
                LogServiceMessage(errmsg);
                string err = "ERROR: " + errmsg;
                return err;
            }
            return "SUCCESS";
        }
        /// <summary>
        /// Joins the exception chain with "; ", so an outer "A" wrapping an inner "B" gives "A; B".
        /// </summary>
        private string FormatExceptionMessage(Exception ex)
        {
            string msg = ex.Message;
            if (ex.InnerException != null)
                msg += "; " + FormatExceptionMessage(ex.InnerException);

            return msg;
        }
        /// <summary>
        /// The timestamp prefix is added before the install check, so both the sent text and the
        /// logged text carry it. The text returned by SendMessageAsync is not checked, so a send
        /// that yields "ERROR:" still returns true, after both the error and the notification have
        /// been written to the meter log.
        /// </summary>
        public async Task<bool> SendNotificationToFactor(string message, string typeCode, string meter)
        {
            try
            {
                string MessageDateTime = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                message = MessageDateTime + ":  " + message;
                // When the install check fails or uploads are disabled, nothing is sent and only
                // the text that would have been posted is logged.
                if (FactorInstalled && UploadEnabled)
                {
                    FACTORMessage fm = new FACTORMessage();
                    FACTORNotification n = new FACTORNotification();
                    n.Message = message;
                    n.TypeCode = typeCode;
                    fm.Notifications[0] = n;
                    fm.ID = DeviceID;
                    string s = JsonConvert.SerializeObject(fm);
                    await SendMessageAsync(s, meter);
                }
                else
                {
                    LogServiceMessage("Factor Not Installed.  Post would be: " + message);
                }
                LogFACTORNotification(message, meter);
                return true;
            }
            catch (Exception ex)
            {
                string errmsg = MethodBase.GetCurrentMethod().Name + System.Environment.NewLine + "Error uploading to factor: " + ex.Message;
                LogFACTORNotification(errmsg, meter);
                // Rethrows a new Exception carrying only the formatted text, after the meter log
                // entry has been written.
                throw new Exception(errmsg);
            }
        }
        public void SendNotificationToFactor(string message)
        {
            // Starts the asynchronous overload without awaiting it, using type code "11" and the
            // main meter log. The caller continues before the send finishes, and exceptions from
            // it aren't observed here.
            SendNotificationToFactor(message, "11", "");
        }
        private void LogFACTORNotification(string message, string meter)
        {
            if (_MeterLogger != null)
            {
                _MeterLogger.Log(meter, message);
            }
        }
        /// <summary>
        /// True when FactorComm.dll exists at the fixed path or when the custom ID file exists.
        /// </summary>
        public bool FactorInstalled
        {
            get
            {
                if (File.Exists(@"C:\PriraVik\PriraVik_Bin\FactorComm.dll"))
                {
                    return true;
                }
                else
                {
                    if (CustomFactorFileExists) return true;
                }
                return false;
            }
        }
        /// <summary>
        /// A non-empty ID in the custom file takes precedence. Otherwise serverId is read from the
        /// Wow6432Node FACTOR key under HKEY_LOCAL_MACHINE, and "" is returned when neither source
        /// gives a value.
        /// </summary>
        private string GetDeviceIDFromRegistry()
        {
            string v = "";
            try
            {
                if (CustomFactorFileExists)
                {
                    v = FactorIDInFile;
                    if (v.Length > 0)
                    {
                        return v;
                    }
                }
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\PriraVik\FACTOR"))
                {
                    if (key != null)
                    {
                        Object o = key.GetValue("serverId");
                        if (o != null)
                        {
                            v = o.ToString();
                        }
                    }
                }
            }
            catch (Exception)
            {
                _Logger.Log("Unable to get FSMS ID from registry");
            }
            return v;
        }
        private string FactorIDInFile
        {
            get
            {
                if (CustomFactorFileExists)
                {
                    // Removes line breaks anywhere in the file, not just at the ends, before
                    // trimming.
                    return File.ReadAllText(FactorCustomIDPath).Replace("\n", "").Replace("\r", "").Trim();
                }
                return "";
            }
        }
        /// <summary>
        /// Checked again on each access, so creating or removing FactorSystemID.ini in the settings
        /// folder immediately changes both FactorInstalled and the source of the device ID.
        /// </summary>
        public static bool CustomFactorFileExists
        {
            get
            {
                return File.Exists(FactorCustomIDPath);
            }
        }
        public static string FactorCustomIDPath
        {
            get
            {
                return Path.Combine(Paths.SettingsPath, "FactorSystemID.ini");
            }
        }
    }
}
