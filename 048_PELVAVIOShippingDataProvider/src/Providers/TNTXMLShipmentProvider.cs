/*
 * Stores shipments as serialized XML rows, one row per shipment with its ShipmentType text,
 * through a TNTXMLShipmentEntities context. The constructor resolves the logger, event aggregator
 * and dispatcher from the container and loads the provider name and connection string. Every
 * public call then builds its own connection and context. Insert and update turn the Shipment into
 * XML with GetXML, and get turns stored XML back into a Shipment with FromXML. Each call catches
 * its own exceptions and reports the outcome in a DatabaseMessage with a status, a message and the
 * concatenated exception text.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.DataProvider.Providers
{
    public class TNTXMLShipmentProvider : ITNTXMLShipmentProvider
    {
        private string _connectionString;
        private string _provider;
        private ILogger _logger;
        private IEventAggregator _EventAggregator;
        private IDispatcher _Dispatcher;
        private IUnityContainer _Container;
        private string _DatabaseName = "XMLShipmentProvider";
        /// <summary>
        /// Each read creates a new, unopened connection from the provider factory named by
        /// _provider. This only works after the constructor has filled _provider and
        /// _connectionString.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                DbProviderFactory factory =
                 DbProviderFactories.GetFactory(_provider);
                DbConnection connection = factory.CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }
        /// <summary>
        /// Logging is treated as off whenever no logger was resolved, so LogItem never calls a null
        /// logger.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null)
                    return false;
                return _logger.LoggingEnabled();
            }
        }
        /// <summary>
        /// All entries go out under one fixed source name; the priority, event type and id default
        /// to Medium, Verbose and 1 unless the caller overrides them.
        /// </summary>
        private void LogItem(string message,
                             Priority p = Priority.Medium,
                             TraceEventType e = TraceEventType.Verbose, int id = 1)
        {
            if(loggingEnabled)
            {
                _logger.Log(message, "PELVAVIO SQL Provider", p, id, e);
            }
        }
        public TNTXMLShipmentProvider(IUnityContainer container)
        {
            _Container = container;
            _EventAggregator = _Container.Resolve<IEventAggregator>();
            _logger = _Container.Resolve<ILogger>();
            _Dispatcher = _Container.Resolve<IDispatcher>();
            // The settings must be loaded here, before any call reads Connection, because
            // Connection reads these two fields.
            DatabaseConnection db = new DatabaseConnection();
            db.Load();
            _connectionString = db.ConnectionString;
            _provider = db.Provider;
        }
        /// <summary>
        /// Looks up the row by ID and deserializes its XML. If no row matches, reading ShipmentXML
        /// from the null row throws, and the call returns Status false with the exception text.
        /// Result is still set either way, to the deserialized shipment or to the empty Shipment
        /// created below.
        /// </summary>
        public async Task<DatabaseMessage<BusinessObjects.Shipment>> GetAsync(int id)
        {
            var result = new DatabaseMessage<BusinessObjects.Shipment>();
            Exception ex = null;
            BusinessObjects.Shipment s = new BusinessObjects.Shipment();
            using (var db = new TNTXMLShipmentEntities(Connection))
            {
                try
                {
                    var ship = await db.TNTXMLShipments.FirstOrDefaultAsync(
                        k => k.ID == id);
                    s = FromXML(ship.ShipmentXML);
                }
                catch (Exception e1)
                {
                    ex = e1;
                }
            }
            result.Result = s;
            if (ex != null)
            {
                result.Status = false;
                result.Message = ex.Message;
                result.DetailedError = FormatException(ex);
            }
            else
            {
                result.Status = true;
                result.Message = "found " + id.ToString();
                result.DetailedError = "";
            }
            return result;
        }


        /// <summary>
        /// On success Result carries the same "Deleted {id}" text as Message. On failure Result is
        /// left unset. A missing ID fails inside Remove or save and is reported through the catch.
        /// </summary>
        public async Task<DatabaseMessage<string>> DeleteAsync(int id)
        {
            var result = new DatabaseMessage<string>();
            Exception ex = null;
            using (var db = new TNTXMLShipmentEntities(Connection))
            {
                try
                {
                    var ship = await db.TNTXMLShipments.FirstOrDefaultAsync(
                        k => k.ID == id);
                    db.TNTXMLShipments.Remove(ship);
                    await db.SaveChangesAsync();
                }
                catch (Exception e1)
                {
                    ex = e1;
                }
            }
            if (ex != null)
            {
                result.Status = false;
                result.Message = ex.Message;
                result.DetailedError = FormatException(ex);
            }
            else
            {
                result.Status = true;
                result.Message = "Deleted " + id.ToString();
                result.Result = result.Message;
                result.DetailedError = "";
            }
            return result;
        }


        /// <summary>
        /// The XML is built before the row is fetched, so a serialization error stops the call
        /// before anything is changed. ID, RecordID and Result (the shipment as passed in) are
        /// filled whether or not the save succeeded, so callers must check Status.
        /// </summary>
        public async Task<DatabaseMessage<BusinessObjects.Shipment>> UpdateAsync(int id, 
            ShipmentType type, BusinessObjects.Shipment shipment)
        {
            var result = new DatabaseMessage<BusinessObjects.Shipment>();
            Exception ex = null;
            using (var db = new TNTXMLShipmentEntities(Connection))
            {
                try
                {
                    string xml = GetXML(shipment);
                    var ship = await db.TNTXMLShipments.FirstOrDefaultAsync(
                        k => k.ID == id);
                    ship.ShipmentXML = xml;
                    ship.ShipmentType = type.ToString();
                    await db.SaveChangesAsync();
                }
                catch (Exception e1)
                {
                    ex = e1;
                }
            }
            if (ex != null)
            {
                result.Status = false;
                result.Message = ex.Message;
                result.DetailedError = FormatException(ex);
            }
            else
            {
                result.Status = true;
            }
            result.ID = id.ToString();
            result.RecordID = id;
            result.Result = shipment;
            return result;
        }

        /// <summary>
        /// Joins the message of the exception and of each inner exception, outermost first and with
        /// no separator. For example, "A" wrapping "B" gives "AB".
        /// </summary>
        private string FormatException(Exception e)
        {
            string s = "";
            FormatException(e, ref s);
            return s;
        }

        private void FormatException(Exception e, ref string s)
        {
            if (e != null)
                s = s + e.Message;
            if (e.InnerException != null)
                FormatException(e.InnerException, ref s);
        }

        /// <summary>
        /// A null shipment is stored as an empty string. The method works on the result of
        /// CloneObject and sets each missing or disabled address to null, so only enabled addresses
        /// appear in the XML.
        /// </summary>
        private string GetXML(BusinessObjects.Shipment ship)
        {
            if (ship == null)
                return "";
            var copy = ship.CloneObject();
            if (copy.Receiver is null || !copy.Receiver.Enabled)
                copy.Receiver = null;
            if (copy.Sender is null || !copy.Sender.Enabled)
                copy.Sender = null;
            if (copy.Pickup is null || !copy.Pickup.Enabled)
                copy.Pickup = null;
            if (copy.Delivery is null || !copy.Delivery.Enabled)
                copy.Delivery = null;
            return copy.ObjectAsXML();
        }

        /// <summary>
        /// This is the reverse of GetXML: each address absent from the XML is replaced by a
        /// placeholder of its own type with Enabled false. The reader refuses DTDs and has no
        /// resolver, so external entities are not fetched.
        /// </summary>
        private BusinessObjects.Shipment FromXML(string xml)
        {
            var sh = new BusinessObjects.Shipment();
            try
            {
                using (StringReader stringReader = new StringReader(xml))
                using (XmlReader xmlReader = XmlReader.Create(stringReader,
                    new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(sh.GetType());
                    sh = (BusinessObjects.Shipment)xmlSerializer.Deserialize(xmlReader);
                }
                // The placeholders are only added when deserialization succeeds. If it throws, for
                // example on empty or malformed XML, the plain Shipment created above is returned
                // as is.
                if (sh.Pickup is null)
                {
                    sh.Pickup = new BusinessObjects.Address(PELVAVIOAddressTypes.Pickup);
                    sh.Pickup.Enabled = false;
                }
                if (sh.Receiver is null)
                {
                    sh.Receiver = new BusinessObjects.Address(PELVAVIOAddressTypes.Receiver);
                    sh.Receiver.Enabled = false;
                }
                if (sh.Sender is null)
                {
                    sh.Sender = new BusinessObjects.Address(PELVAVIOAddressTypes.Sender);
                    sh.Sender.Enabled = false;
                }
                if (sh.Delivery is null)
                {
                    sh.Delivery = new BusinessObjects.Address(PELVAVIOAddressTypes.Delivery);
                    sh.Delivery.Enabled = false;
                }
            }
            catch(Exception)
            {
            }
            return sh;
        }


        /// <summary>
        /// Enum.TryParse always writes its out argument, so on text that does not parse, the result
        /// is the enum's default value rather than the Undefined set first.
        /// </summary>
        private ShipmentType GetShipmentType(string s)
        {
            ShipmentType type = ShipmentType.Undefined;
            Enum.TryParse(s, out type);
            return type;
        }


        /// <summary>
        /// id starts at -5 and is replaced by the database-assigned ID only after SaveChangesAsync
        /// succeeds. For example, if saving throws, the result has Status false, ID "-5" and
        /// RecordID -5. Result is always the shipment passed in.
        /// </summary>
        public async Task<DatabaseMessage<BusinessObjects.Shipment>> InsertAsync(ShipmentType type,
            BusinessObjects.Shipment shipment)
        {
            int id = -5;
            var result = new DatabaseMessage<BusinessObjects.Shipment>();
            Exception ex = null;
            using (var db = new TNTXMLShipmentEntities(Connection))
            {
                try
                {
                    string xml = GetXML(shipment);
                    var ship = new TNTXMLShipment();
                    ship.ShipmentXML = xml;
                    ship.ShipmentType = type.ToString();
                    db.TNTXMLShipments.Add(ship);
                    await db.SaveChangesAsync();
                    id = ship.ID;
                }
                catch (Exception e1)
                {
                    ex = e1;
                }
            }
            if (ex != null)
            {
                result.Status = false;
                result.Message = ex.Message;
                result.DetailedError = FormatException(ex);
            }
            else
            {
                result.Status = true;
            }
            result.ID = id.ToString();
            result.RecordID = id;
            result.Result = shipment;
            return result;
        }

        /// <summary>
        /// Builds a payload tagged with this provider's database name and publishes it through the
        /// dispatcher's BeginInvoke, so subscribers run on the dispatcher thread. It returns
        /// without publishing when no aggregator was resolved. Any exception while setting up the
        /// publish is caught and ignored.
        /// </summary>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                if (_EventAggregator == null) return;
                var payLoad = new DatabaseUpdatePayload();
                payLoad.Action = action;
                payLoad.DatabaseName = _DatabaseName;
                payLoad.Item = item;
                var a = new Action(() =>
                {
                    _EventAggregator.GetEvent<DatabaseUpdateEvent>().Publish(payLoad);
                });
                _Dispatcher.BeginInvoke(a);
            }
            catch (Exception)
            {
            }
        }
    }
}
