/*
 * Keeps the script constants in memory and persists them as one setting file through
 * ISettingFileProvider, stored as base64-encoded UTF-8 XML of a List<ScriptConstant>. The list is
 * loaded in the background when authentication completes or a batch-list reload event fires. It is
 * loaded synchronously on first use if GetConstant or Get runs before that. Save writes the whole
 * list back, inserting a file when the query returns none and updating one otherwise.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Link.CSharpActions.Services
{
    public class ScriptConstantService : IScriptConstantService 
    {
        IUnityContainer _container = null;
        List<ScriptConstant> _constants = null;
        IEventAggregator _eventaggregator = null;
        ILogger _Logger = null;
        bool _Loading = false;
        /// <summary>
        /// Name of the setting file that Load picks from the query results and that Save writes
        /// under.
        /// </summary>
        string fileName = "LinkCSCriptsListCONST";

      
        /// <summary>
        /// Used as both the setting type and the subtype in every query and save, because
        /// settingType returns this same string.
        /// </summary>
        string settingSubType = "List<ScriptConstant>";

        public ScriptConstantService(IUnityContainer container, IEventAggregator eventaggregator, ILogger logger)
        {
            _container = container;
            _eventaggregator = eventaggregator;
            _Logger = logger;

            _constants = null;

            _eventaggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Subscribe( delegate( string s) {


                Load(s);

            });

            _eventaggregator.GetEvent<ReloadBatchListEvent>().Subscribe(delegate (string s)
            {
                Load(s);
            });


        }

        private void Load(string s)
        {
            // While a background load is running, this flag makes later events skip instead of
            // queueing a second load. It is cleared after the load finishes or fails.
            if (_Loading) return;

            _Loading = true;

            Task task = Task.Run(() =>
            {
                try
                {
                    Load();
                }
                catch (Exception ex)
                {
                    // A failed load leaves an empty, non-null list, so later lookups report
                    // missing constants instead of triggering another load.
                    _constants = new List<ScriptConstant>();

                    _Logger.Log("Error loading script constants: " + ex.Message, "Link Script Actions", Priority.High, 345, TraceEventType.Error);
                }

                _Loading = false;
            }).ContinueWith((antecedent) =>
            {


            }, TaskContinuationOptions.OnlyOnRanToCompletion);


        }


        /// <summary>
        /// Loads synchronously when nothing is cached yet. The name is upper-cased and trimmed,
        /// then compared exactly with stored names, so " pi " finds a constant stored as "PI". An
        /// empty name gives "[INVALID NAME]", no match gives "[CONSTANT NOT FOUND]", and a null
        /// value gives an empty string.
        /// </summary>
        public string GetConstant(string name)
        {
            if (String.IsNullOrEmpty(name)) return "[INVALID NAME]";

            if (_constants == null)
                Load();

            name = name.ToUpper().Trim();

            if (_constants.Count( k=>k.Name == name) >0)
            {
                ScriptConstant co = _constants.First(k => k.Name == name);
                return co.Value ?? "";
            }
            else
            {
                return "[CONSTANT NOT FOUND]";
            }
        }

        /// <summary>
        /// Returns the cached list itself, not a copy, so changes the caller makes are seen by
        /// GetConstant.
        /// </summary>
        public List<ScriptConstant> Get()
        {
            if (_constants == null)
                Load();

            return _constants;
        }

        /// <summary>
        /// Takes the first file named fileName from the query results. When none exists the current
        /// list is kept, and a null list becomes an empty one so later lookups never see null.
        /// </summary>
        public void Load()
        {
            ISettingFileProvider fileprovider = _container.Resolve<ISettingFileProvider>();

            List<DatabaseSettingFile> list = fileprovider.GetItems(settingType, settingSubType, null, new List<int>(), true);

            if (list.Count >0 && list.Count(k=>k.Name == fileName)>0)
            {
                DatabaseSettingFile file = list.First(k => k.Name == fileName);

                _constants = fromXML(file.XML);
            }

            if (_constants == null)
                _constants = new List<ScriptConstant>();

        }

        private string settingType
        {
            get
            {
                return settingSubType;
            }
        }

        /// <summary>
        /// Saves a null list as an empty one. The XML is encoded as UTF-8 and then base64 so it can
        /// be stored as plain text.
        /// </summary>
        private string toXML(List<ScriptConstant> keys)
        {
            if (keys == null)
                keys = new List<ScriptConstant>();

            StringBuilder builder = new StringBuilder();

            byte[] encoded;

            using (StringWriter writer = new StringWriter(builder))
            {
                XmlSerializer serializer = new XmlSerializer(keys.GetType());
                serializer.Serialize(writer, keys);
            }

            encoded = System.Text.Encoding.UTF8.GetBytes(builder.ToString());

            return Convert.ToBase64String(encoded);
        }

        /// <summary>
        /// Accepts either plain XML starting with "&lt;?xml" or the base64 form written by toXML.
        /// Bad base64 or unreadable XML makes the method return an empty list instead of throwing.
        /// </summary>
        private List<ScriptConstant> fromXML(string base64EncodedData)
        {
            List<ScriptConstant> list = new List<ScriptConstant>();

            try
            {
                string xml = "";

                if (base64EncodedData.StartsWith("<?xml"))
                {
                    xml = base64EncodedData;
                }
                else
                {
                    byte[] encoded = Convert.FromBase64String(base64EncodedData);

                    xml = Encoding.UTF8.GetString(encoded);
                }

                using (StringReader builder = new StringReader(xml))
                {
                    XmlSerializer serializer = new XmlSerializer(list.GetType());

                    list = (List<ScriptConstant>)serializer.Deserialize(builder);
                }
            }
            catch (Exception)
            {
            }


            return list;
        }

        public void Save(List<ScriptConstant> c)
        {
            if (c == null)
                c = new List<ScriptConstant>();

            ISettingFileProvider fileprovider = _container.Resolve<ISettingFileProvider>();

            List<DatabaseSettingFile> list = fileprovider.GetItems(settingType, settingSubType, null, new List<int>(), true);

            DatabaseSettingFile file = new DatabaseSettingFile();

            file.DatabaseID = null;
            file.Name = fileName;
            file.SettingSubType = settingSubType;
            file.SettingType = settingType;
            file.XML = toXML(c);

            // When any file is returned, the update targets the DatabaseID of the first one in the
            // query results.
            if (list.Count < 1)
            {
                fileprovider.Insert(file);
            }
            else
            {
                file.DatabaseID = list[0].DatabaseID;

                fileprovider.Update(file);
            }
        }
    }


}
