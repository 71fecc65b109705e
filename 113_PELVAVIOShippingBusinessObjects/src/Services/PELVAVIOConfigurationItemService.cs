/*
 * Reads and writes setting values for keys registered in the Unity container as
 * ITNTConfigurationItem objects, storing them through ISettingsProvider under one module name.
 * LoadValues collects stored items from three levels into a cached array. GetValue loads lazily on
 * first use, matches keys without regard to case, decrypts when the registered item is marked
 * Encrypted, and falls back to the registered default. SaveValue wraps encrypted text in a salted
 * envelope that Decrypt later unwraps. A ConfigurationItemsReload event reruns the load on a
 * background task, and a finished LoadValues publishes ConfigurationItemsLoaded.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using PELVAVIO.Shipping.BusinessObjects.Events;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public class PELVAVIOConfigurationItemService : ITNTConfigurationItems
    {
        private const string SETTINGS_NAME = "PELVAVIO_SETTINGS";
        private const string ASSOCIATION_ID = "PELVAVIO";
        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;
        private ILogger _Logger;
        /// <summary>
        /// Settings cached by the last LoadValues. It starts as an empty array and is replaced as a
        /// whole on each load.
        /// </summary>
        private SettingItem[] _Items;
        /// <summary>
        /// Set once LoadValues has run, so GetValue does not reload every time when the stored set
        /// is genuinely empty.
        /// </summary>
        private bool _loaded = false;
        /// <summary>
        /// These three constants define the stored envelope: RandomString(8) + SALTED_TAG + salt
        /// index + SALT_DEVIDER + cipher text. SALTING_LENGTH is used both for the random prefix
        /// and for the salt built from the index.
        /// </summary>
        private const string SALTED_TAG = "_!TBEI!_";
        private const string SALT_DEVIDER = "(:}";
        private const int SALTING_LENGTH = 8;
        public PELVAVIOConfigurationItemService(IUnityContainer container)
        {
            _Container = container;
            _Items = new SettingItem[0];
            _EventAggregator = _Container.Resolve<IEventAggregator>();
            _Logger = container.Resolve<ILogger>();
            // The event's string payload is passed to Load, which ignores it.
            _EventAggregator.GetEvent<ConfigurationItemsReload>().Subscribe(Load);
        }

        /// <summary>
        /// Runs LoadValues off the caller's thread. Exceptions are caught inside the task and
        /// stored in exOutput rather than faulting it, so the OnlyOnRanToCompletion continuation
        /// still runs and logs the message.
        /// </summary>
        private void Load(string s)
        {
            Exception exOutput = null;
            Task.Run(() =>
            {

                try
                {
                    LoadValues();
                }
                catch(Exception ex)
                {
                    exOutput = ex;
                }

            }).ContinueWith((antecedent) =>
            {
                if (exOutput != null)
                {
                    string methodName = MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(methodName + System.Environment.NewLine + exOutput.Message, "PELVAVIO Business Objects", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.None, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }
        /// <summary>
        /// Collects the Key of every ITNTConfigurationItem registered in the container. If
        /// resolving or iterating fails, the keys gathered so far are returned instead of an
        /// exception.
        /// </summary>
        public List<string> Keys
        {
            get
            {
                var l = new List<string>();
                try
                {


                    var items = _Container.ResolveAll<ITNTConfigurationItem>();
                    foreach (var item in items)
                        l.Add(item.Key);
                }
                catch (Exception) { }
                return l;
            }
        }
        /// <summary>
        /// The reads run in a fixed order: the association-wide level, then the machine-wide level
        /// with a blank id, then this machine's level. GetValue takes the First match, so for a key
        /// stored at more than one level the earliest level wins. Each read has its own try, so a
        /// failing level leaves the others loaded.
        /// </summary>
        public void LoadValues()
        {
            var loaded = new List<SettingItem>();
            var _SettingsDatabase = _Container.Resolve<ISettingsProvider>();
            try
            {
                var globaloptions = _SettingsDatabase.GetItem(SETTINGS_NAME, SettingsImplementationLevel.AllUsers, ASSOCIATION_ID);
                loaded.AddRange(globaloptions);
            }
            catch (Exception) { }
            try
            {
                var globalnfificationsoptions = _SettingsDatabase.GetItem(SETTINGS_NAME, SettingsImplementationLevel.SingleMachineAllUsers, "");
                loaded.AddRange(globalnfificationsoptions);
            }
            catch (Exception) { }
            try
            {
                var machineoptions = _SettingsDatabase.GetItem(SETTINGS_NAME, SettingsImplementationLevel.SingleMachineAllUsers, Environment.MachineName);
                loaded.AddRange(machineoptions);
            }
            catch (Exception) { }

            _Items = loaded.ToArray();
            _loaded = true;
            _EventAggregator.GetEvent<ConfigurationItemsLoaded>().Publish(DateTime.Now.ToString());
        }
        /// <summary>
        /// GetByKey runs first, so an unregistered key throws even if a stored value exists.
        /// Example: key "Port" stored as "8080" with T = int gives 8080, while a stored "abc" gives
        /// the default. The default is cast with (T), so the registered DefaultValue must already
        /// be a T.
        /// </summary>
        public T GetValue<T>(string key)
        {
            var configItem = GetByKey(key);
            if ((_Items == null || _Items.Length < 1) && !_loaded)
                LoadValues();
            // Both sides go through ToUpper, so "port" and "PORT" match.
            if (_Items.Count(k => k.Key.ToUpper() == key.ToUpper()) > 0)
            {
                var item = _Items.First(k => k.Key.ToUpper() == key.ToUpper());
                object o = item.Value;
                // The Encrypted flag comes from the registered item, not from the stored
                // SettingItem.
                if (configItem.Encrypted)
                {
                    o = Decrypt(o.ToString());
                }
                return SafeConvert<T>(o, (T)configItem.DefaultValue);
            }
            else
            {
                var defaultVal = (T)configItem.DefaultValue;
                return defaultVal;
            }
        }

        /// <summary>
        /// Parses the envelope that SaveValue writes. It drops everything up to and including
        /// SALTED_TAG (the random prefix), reads the text before SALT_DEVIDER as the salt index,
        /// rebuilds the same salt, and decrypts the rest. Example: "abcdefgh_!TBEI!_42(:}XYZ" gives
        /// index 42 and cipher text "XYZ". Text without both markers throws.
        /// </summary>
        private string Decrypt(string val)
        {

            if (val.Contains(SALTED_TAG) && val.Contains(SALT_DEVIDER))
            {
                int randomIndex = -1;
                int pos = val.IndexOf(SALTED_TAG);
                val = val.Substring(pos + SALTED_TAG.Length);

                randomIndex = -1;
                int seedpos = val.IndexOf(SALT_DEVIDER);
                string strRndInt = val.Substring(0, seedpos);
                int.TryParse(strRndInt, out randomIndex);
                val = val.Substring(seedpos + SALT_DEVIDER.Length);
                if (randomIndex > -1)
                {
                    string salt = SettingsEncryptionHelper.CreateNewSalt(randomIndex, SALTING_LENGTH);
                    val = SettingsEncryptionHelper.Decrypt(val, salt);
                    return val;
                }
            }
            throw new Exception("This is not an encrypted value");
        }
        /// <summary>
        /// Uses the same lookup as GetValue&lt;T&gt; but returns the stored value, decrypted if
        /// needed, without converting it.
        /// </summary>
        public object GetValue(string key)
        {
            var configItem = GetByKey(key);
            if ((_Items == null || _Items.Length < 1) && !_loaded)
                LoadValues();
            if (_Items.Count(k => k.Key.ToUpper() == key.ToUpper()) > 0)
            {
                var item = _Items.First(k => k.Key.ToUpper() == key.ToUpper());
                object o = item.Value;
                if (configItem.Encrypted)
                {
                    o = Decrypt(o.ToString());
                }
                return o;
            }
            else
            {
                var defaultVal = configItem.DefaultValue;
                return defaultVal;
            }
        }

        /// <summary>
        /// Every input goes through ToString and then Convert.ChangeType. A null input, or a
        /// conversion that throws, yields defaultValue. Example: "true" becomes true for bool,
        /// while "yes" throws FormatException and returns the default.
        /// </summary>
        private T SafeConvert<T>(object input, T defaultValue)
        {
            if (input == null)
                return defaultValue;
            T o = default(T);
            try
            {
                o = (T)Convert.ChangeType(input.ToString(), typeof(T));
            }
            catch
            {
                o = defaultValue;
            }

            return o;
        }

        /// <summary>
        /// Resolves all registered items on each call and returns the first one whose key matches
        /// without regard to case. It throws when no item matches.
        /// </summary>
        private ITNTConfigurationItem GetByKey(string key)
        {
            var allItems = _Container.ResolveAll<ITNTConfigurationItem>();
            if (allItems.Count(k => k.Key.ToUpper() == key.ToUpper()) > 0)
            {
                var item = allItems.First(k => k.Key.ToUpper() == key.ToUpper());
                return item;
            }
            else
                throw new Exception("Unable to find configuration item registered with the container.");
        }

        /// <summary>
        /// Builds the SettingItem from the registered item's metadata and stores o.ToString().
        /// Global items go to the AllUsers level, and others go to this machine's level keyed by
        /// machine name. _Items is not updated, so GetValue returns the earlier value until
        /// LoadValues runs again.
        /// </summary>
        public void SaveValue(string key, object o)
        {
            SettingItem f = new SettingItem();
            f.ModuleName = SETTINGS_NAME;
            var item = GetByKey(key);
            f.Encrypted = item.Encrypted;
            f.Name = item.Name;
            string strVal = o.ToString();
            // Text that already starts with SALTED_TAG is stored as given.
            if (item.Encrypted && !strVal.StartsWith(SALTED_TAG))
            {
                int randInt = SettingsEncryptionHelper.RandomIndex(SALTING_LENGTH);
                string salt = SettingsEncryptionHelper.CreateNewSalt(randInt, SALTING_LENGTH);
                string enVal = SettingsEncryptionHelper.Encrypt(strVal, salt);
                strVal = SettingsEncryptionHelper.RandomString(SALTING_LENGTH) + SALTED_TAG + randInt + SALT_DEVIDER + enVal;
            }
            f.Value = strVal;
            f.ItemType = item.ValueType;
            f.Key = item.Key;
            if (item.Global)
                f.SettingImplementationLevel = SettingsImplementationLevel.AllUsers;
            else
            {
                f.SettingImplementationLevel = SettingsImplementationLevel.SingleMachineAllUsers;
                f.SettingImplementationLevelID = Environment.MachineName;
            }
            var _SettingsDatabase = _Container.Resolve<ISettingsProvider>();
            var result = _SettingsDatabase.AddUpdate(f);

            // A negative result from AddUpdate is treated as failure; zero or more counts as
            // saved.
            if (result < 0)
            {
                throw new Exception("Unable to save setting item.  Uncaught exception.");
            }
        }
    }





    internal class ITNTServiceAvailability
    {

    }
}
