/*
 * Keeps arbitrary objects under string keys in a persisted store by passing GlobalSettingItem
 * records to IGlobalPersistedDataStoreProvider. GlobalSettingItem turns each value into text plus
 * its runtime type and rebuilds the value from both. Numbers, booleans and chars are stored with
 * ToString and parsed back by type, strings are trimmed, and any other object goes through
 * XmlSerializer in both directions. Keys are checked for null or empty before any keyed call
 * reaches the provider.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.IO;
using System.Xml.Serialization;

namespace PriraVik.Data.SQLProvider
{
    public class GlobalPresistedDataStore : IGlobalDataStorePersisted
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;

        private IGlobalPersistedDataStoreProvider _database;

        public GlobalPresistedDataStore(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IGlobalPersistedDataStoreProvider database)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            _database = database;
        }

        /// <summary>
        /// Only null and "" are rejected; a key made only of whitespace passes.
        /// </summary>
        private void CheckKey(string key)
        {
            if (String.IsNullOrEmpty(key)) throw new Exception("Item key cannot be null or empty.");
        }

        private void CheckObject(object o)
        {
            if (o == null) throw new Exception("cannot insert null global persisted data store item.");
        }

        /// <summary>
        /// A null ID marks the item as new. The object is serialized in SetObject before Insert, so
        /// an object that XmlSerializer cannot handle throws here and never reaches the provider.
        /// </summary>
        public void AddItem(string key, object o)
        {
            CheckKey(key);
            CheckObject(o);

            var i = new GlobalSettingItem();
            i.ID = null;
            i.UniqueKey = key;
            i.SetObject(o);
            _database.Insert(i);
        }

        /// <summary>
        /// Builds and inserts a new item exactly as AddItem does, so replacing an existing key is
        /// left to the provider's Insert.
        /// </summary>
        public void UpdateItem(string key, object o)
        {
            CheckKey(key);
            CheckObject(o);
            AddItem(key, o);
        }

        public void ClearStore()
        {
            _database.Delete();
        }

        /// <summary>
        /// Returns a value rebuilt from the stored text, not the instance that was stored.
        /// </summary>
        public object GetItem(string key)
        {
            CheckKey(key);
            var i = _database.Get(key);
            return i.GetObject();
        }

        public System.Type GetItemType(string key)
        {
            CheckKey(key);
            var i = _database.Get(key);
            return i.ObjectType;
        }

        public int ItemCount
        {
            get { return _database.Count(); }
        }

        public bool ItemExists(string key)
        {
            CheckKey(key);
            return _database.KeyExists(key);
        }

        /// <summary>
        /// Returns false for an invalid key or any exception from the provider, and true otherwise.
        /// </summary>
        public bool RemoveItem(string key)
        {
            try
            {
                CheckKey(key);
                _database.Delete(key);
                return true;
            }
            catch (Exception) { return false; }
        }
    }

    public class GlobalSettingItem
    {
        public int? ID { get; set; }

        public Type ObjectType { get; set; }

        public string XML { get; set; }

        public string UniqueKey { set; get; }

        /// <summary>
        /// Normalised form of UniqueKey: " abc " becomes "ABC". Reading it throws when UniqueKey is
        /// null.
        /// </summary>
        public string Key { get { return (UniqueKey.Trim().ToUpper()); } }

        /// <summary>
        /// The runtime type is recorded, so a boxed int is recorded as Int32 and GetObject can
        /// parse it back.
        /// </summary>
        public void SetObject(object o)
        {
            XML = formatValue(o);
            ObjectType = o.GetType();
        }

        /// <summary>
        /// Simple values use ToString, so a double 3.5 is written in the current culture's format.
        /// Strings are trimmed, so "  a " is stored as "a".
        /// </summary>
        private string formatValue(object o)
        {
            if (o == null) return "";
            else
            if (
                o.GetType() == typeof(System.Int16) |
                o.GetType() == typeof(System.Int32) |
                o.GetType() == typeof(System.Int64) |
                o.GetType() == typeof(System.UInt16) |
                o.GetType() == typeof(System.UInt32) |
                o.GetType() == typeof(System.UInt64) |
                o.GetType() == typeof(System.Decimal) |
                o.GetType() == typeof(System.Double) |
                o.GetType() == typeof(System.Single) |
                o.GetType() == typeof(System.Int32) |
                o.GetType() == typeof(System.Int64) |
                o.GetType() == typeof(System.Double) |
                o.GetType() == typeof(System.Decimal) |
                o.GetType() == typeof(System.Boolean) |
                o.GetType() == typeof(System.Boolean) |
                o.GetType() == typeof(System.UInt16) |
                o.GetType() == typeof(System.Int16) |
                o.GetType() == typeof(System.Char)
                )
            { return o.ToString(); }
            else
            if (o.GetType() == typeof(System.String)) return ((String)o).Trim();
            else
            {
                // XmlSerializer needs a public type with a parameterless constructor and throws
                // InvalidOperationException when it cannot handle the type.
                var sb = new System.Text.StringBuilder();
                using (StringWriter sw = new StringWriter(sb))
                {
                    XmlSerializer serialiser = new XmlSerializer(o.GetType());
                    serialiser.Serialize(sw, o);
                }
                return (sb.ToString());
            }
        }

        /// <summary>
        /// Chooses the conversion from ObjectType. Numeric parse failures return 0 and booleans
        /// return false, because TryParse sets its output to the default when it fails. For
        /// example, Int32 with "12" gives 12, and with "x" gives 0. A null string value comes back
        /// as "".
        /// </summary>
        public object GetObject()
        {
            if (ObjectType == typeof(string))
            {
                if (XML == null) return "";
                else return XML;
            }
            else
            {
                if (ObjectType == typeof(System.Int16) || ObjectType == typeof(Int16))
                {
                    System.Int16 i = 0;
                    System.Int16.TryParse(XML, out i);
                    return i;
                }
                else
                if (ObjectType == typeof(System.Int32) || ObjectType == typeof(Int32))
                {
                    System.Int32 i = 0;
                    System.Int32.TryParse(XML, out i);
                    return i;
                }
                else
                if (ObjectType == typeof(System.Int64) || ObjectType == typeof(Int64))
                {
                    System.Int64 i = 0;
                    System.Int64.TryParse(XML, out i);
                    return i;
                }
                else
                if (ObjectType == typeof(System.UInt16) || ObjectType == typeof(UInt16))
                {
                    System.UInt16 i = 0;
                    System.UInt16.TryParse(XML, out i);
                    return i;
                }
                else
                if (ObjectType == typeof(System.UInt32) || ObjectType == typeof(UInt32))
                {
                    System.UInt32 i = 0;
                    System.UInt32.TryParse(XML, out i);
                    return i;
                }
                else
                if (ObjectType == typeof(System.UInt64) || ObjectType == typeof(UInt64))
                {
                    System.UInt64 i = 0;
                    System.UInt64.TryParse(XML, out i);
                    return i;
                }
                else
                if (ObjectType == typeof(System.Char) || ObjectType == typeof(Char))
                {
                    // Returns the first stored character; empty text gives a space.
                    if (XML.Length > 0) return XML[0];
                    else
                    {
                        Char c = ' ';
                        return c;
                    }
                }
                else
                if (ObjectType == typeof(System.Single))
                {
                    Single i = 0;
                    Single.TryParse(XML, out i);
                    return i;
                }
                else
                if (ObjectType == typeof(System.Decimal) || ObjectType == typeof(Decimal))
                {
                    Decimal i = new Decimal();
                    Decimal.TryParse(XML, out i);
                    return i;
                }
                else
                if (ObjectType == typeof(System.Double) || ObjectType == typeof(Double))
                {
                    Double i = 0;
                    Double.TryParse(XML, out i);
                    return i;
                }
                else
                if (ObjectType == typeof(System.Boolean) || ObjectType == typeof(Boolean))
                {
                    System.Boolean i = false;
                    Boolean.TryParse(XML, out i);
                    return i;
                }
                else
                {
                    // Any other type is deserialized with the recorded type, so that type must
                    // still be loadable when the item is read.
                    Object o = null;
                    using (StringReader sr = new StringReader(XML))
                    {
                        XmlSerializer serialiser = new XmlSerializer(this.ObjectType);
                        o = serialiser.Deserialize(sr);
                    }
                    return o;
                }
            }
        }
    }
}
