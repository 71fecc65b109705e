using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.Shipping.Enums;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using DatabaseStatus = PriraVik.BusinessObjects.DatabaseStatus;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;

namespace PriraVik.Shipping.Data.SQLProvider
{
    /// <summary>
    /// Keeps shipments on hold in the HoldFileItems table: the whole shipment as XML with its
    /// address, references and status beside it for searching. Lists and searches read the table
    /// without the XML (HoldFileNoXMLEntities); Get(id) reads the whole shipment.
    /// </summary>
    public class HoldFileProvider : IHoldFileProvider
    {
        private string _connectionString;
        private string _provider;
        private ILogger _logger;
        private IEventAggregator _eventaggregator;

        public HoldFileProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            DatabaseConnection databaseSettings = new DatabaseConnection();
            databaseSettings.Load();
            _connectionString = databaseSettings.ConnectionString;
            _provider = databaseSettings.Provider;
            _logger = logger;
            _eventaggregator = eventaggregator;
        }

        public DbConnection Connection
        {
            get
            {
                DbConnection connection = DbProviderFactories.GetFactory(_provider).CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }

        public DatabaseStatus Insert(Shipment shipment, int? user, int? group)
        {
            try
            {
                HoldFileItem i = new HoldFileItem();
                RecipientAddress r = shipment.Recipient ?? new RecipientAddress();
                ShipmentReferences refs = shipment.References ?? new ShipmentReferences();
                i.ShipmentID = Cut(shipment.ID, 40);
                i.Address1 = Cut(r.Address1, 40);
                i.Address2 = Cut(r.Address2, 40);
                i.City = Cut(r.City, 40);
                i.State = Cut(r.State, 2);
                i.Zip = Cut(r.Zip, 15);
                i.Country = Cut(r.Country, 3);
                i.Contact = Cut(r.ContactName, 40);
                i.Company = Cut(r.CompanyName, 40);
                i.Reference = Cut(refs.CustomerReference, 40);
                i.PONumber = Cut(refs.PONumber, 40);
                i.InvoiceNumber = Cut(refs.InvoiceNumber, 40);
                i.Service = Cut(PriraVik.BusinessObjects.EnumNames.MemberName(shipment.Service), 130);
                i.ShipmentType = ((int)shipment.ShipmentType).ToString();
                i.Status = (int)HoldFileStatus.Active;
                i.UserName = Cut(shipment.UserName, 130);
                if (i.UserName == "")
                    i.UserName = "Unknown User";
                i.UserID = user.HasValue && user.Value > -1 ? user : null;
                i.GroupID = group.HasValue && group.Value > -1 ? group : null;
                using (StringWriter sw = new StringWriter())
                {
                    new XmlSerializer(typeof(Shipment)).Serialize(sw, shipment);
                    i.ShipmentXML = sw.ToString();
                }

                using (HoldFileEntities entities = new HoldFileEntities(Connection))
                {
                    entities.HoldFileItems.Add(i);
                    entities.SaveChanges();
                }
                LogItem("Hold file item `" + i.ID + "` added.");
                FireDatabaseEvent(i, DatabaseAction.Insert);
                return new DatabaseStatus(true, i.ID.ToString(), "Inserted hold file shipment: " + i.ShipmentID, "");
            }
            catch (Exception e)
            {
                LogItem("Error inserting hold file shipment: " + e.Message, Priority.High, TraceEventType.Error, 2);
                return new DatabaseStatus(false, shipment == null ? "" : shipment.ID, "Error inserting shipment into the hold file. " + (e.InnerException ?? e).Message, e.StackTrace);
            }
        }

        /// <summary>
        /// Deletes the rows of the user (without group), of the group (without user) and, with
        /// Global, the rows of neither, as ShipmentProvider.Delete does.
        /// </summary>
        public void Delete(int? User, int? Group, bool Global)
        {
            using (HoldFileNoXMLEntities entities = new HoldFileNoXMLEntities(Connection))
            {
                var rows = entities.HoldFileNoXMLItems.Where(a =>
                    (User != null && a.UserID == User && a.GroupID == null) ||
                    (Group != null && a.UserID == null && a.GroupID == Group) ||
                    (Global && a.UserID == null && a.GroupID == null)).ToList();
                foreach (var row in rows)
                {
                    entities.HoldFileNoXMLItems.Remove(row);
                    FireDatabaseEvent(row, DatabaseAction.Delete);
                }
                entities.SaveChanges();
                LogItem(rows.Count + " hold file items deleted.");
            }
        }

        public void Delete(int id)
        {
            using (HoldFileNoXMLEntities entities = new HoldFileNoXMLEntities(Connection))
            {
                foreach (var row in entities.HoldFileNoXMLItems.Where(a => a.ID == id).ToList())
                {
                    entities.HoldFileNoXMLItems.Remove(row);
                    FireDatabaseEvent(row, DatabaseAction.Delete);
                    LogItem("Hold file item `" + id + "` deleted.");
                }
                entities.SaveChanges();
            }
        }

        /// <summary>
        /// The rows of the user (without group), of the groups (without user) and, with
        /// returnGlobals, the rows of neither, oldest first, without their shipments' XML.
        /// </summary>
        public List<HoldFileShipment> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            List<int> groups = Groups ?? new List<int>();
            using (HoldFileNoXMLEntities entities = new HoldFileNoXMLEntities(Connection))
            {
                return entities.HoldFileNoXMLItems.Where(a =>
                        (User != null && a.UserID == User && a.GroupID == null) ||
                        (a.UserID == null && a.GroupID != null && groups.Contains(a.GroupID.Value)) ||
                        (returnGlobals && a.UserID == null && a.GroupID == null))
                    .OrderBy(a => a.ProcessDate).ToList().Select(Convert).ToList();
            }
        }

        public HoldFileShipment Get(int id)
        {
            using (HoldFileEntities entities = new HoldFileEntities(Connection))
            {
                HoldFileItem item = entities.HoldFileItems.FirstOrDefault(a => a.ID == id);
                if (item == null)
                    throw new Exception("Hold file item `" + id + "` was not found in the database.");
                HoldFileShipment toReturn = new HoldFileShipment();
                toReturn.DatabaseID = item.ID;
                toReturn.HoldItemStatus = (HoldFileStatus)item.Status;
                toReturn.Comment = item.Comment;
                using (StringReader sr = new StringReader(item.ShipmentXML))
                {
                    toReturn.Shipment = (Shipment)new XmlSerializer(typeof(Shipment)).Deserialize(sr);
                }
                return toReturn;
            }
        }

        /// <summary>
        /// Rows that the user, one of the groups or (with returnGlobals) nobody owns, as
        /// ShipmentProvider's search, that meet every criterion; text compares without case.
        /// </summary>
        public List<HoldFileShipment> Get(List<ShipmentSearchCriteria> criteria, int? User, List<int> Groups, bool returnGlobals)
        {
            List<int> groups = Groups ?? new List<int>();
            List<HoldFileItemNoXML> rows;
            using (HoldFileNoXMLEntities entities = new HoldFileNoXMLEntities(Connection))
            {
                rows = entities.HoldFileNoXMLItems.Where(a =>
                        (User != null && a.UserID == User) ||
                        (a.GroupID != null && groups.Contains(a.GroupID.Value)) ||
                        (returnGlobals && a.UserID == null && a.GroupID == null))
                    .OrderBy(a => a.ProcessDate).ToList();
            }
            foreach (ShipmentSearchCriteria c in criteria ?? new List<ShipmentSearchCriteria>())
            {
                Func<HoldFileItemNoXML, string> field = Field(c.searchField);
                if (field != null)
                    rows = rows.Where(k => Matches(field(k), c.searchType, c.value1)).ToList();
                else if (c.searchField == SearchType.ShipDate || c.searchField == SearchType.ProcessTime)
                {
                    DateTime day = System.Convert.ToDateTime(c.value1).Date;
                    rows = rows.Where(k => k.ProcessDate.Date == day).ToList();
                }
            }
            return rows.Select(Convert).ToList();
        }

        public DatabaseStatus UpdateStatus(int id, HoldFileStatus statusHoldItem, string comment)
        {
            try
            {
                using (HoldFileNoXMLEntities entities = new HoldFileNoXMLEntities(Connection))
                {
                    HoldFileItemNoXML item = entities.HoldFileNoXMLItems.FirstOrDefault(a => a.ID == id);
                    if (item == null)
                        return new DatabaseStatus(false, id.ToString(), "Update failure: hold file item `" + id + "` was not found in the database.", "");
                    item.Status = (int)statusHoldItem;
                    item.Comment = Cut(comment, 255);
                    entities.SaveChanges();
                    FireDatabaseEvent(item, DatabaseAction.Update);
                }
                return new DatabaseStatus(true, id.ToString(), "Updated hold file item: " + id, "");
            }
            catch (Exception e)
            {
                LogItem("Error updating hold file item: " + e.Message, Priority.High, TraceEventType.Error, 2);
                return new DatabaseStatus(false, id.ToString(), "Error updating hold file item. " + (e.InnerException ?? e).Message, e.StackTrace);
            }
        }

        private static Func<HoldFileItemNoXML, string> Field(SearchType type)
        {
            switch (type)
            {
                case SearchType.TrackingNumber: return k => k.TrackingNumber;
                case SearchType.ShipmentID: return k => k.ShipmentID;
                case SearchType.Ref: return k => k.Reference;
                case SearchType.Inv: return k => k.InvoiceNumber;
                case SearchType.PO: return k => k.PONumber;
                case SearchType.Company: return k => k.Company;
                case SearchType.Contact: return k => k.Contact;
                case SearchType.City: return k => k.City;
                case SearchType.State: return k => k.State;
                case SearchType.Zip: return k => k.Zip;
                case SearchType.Country: return k => k.Country;
                case SearchType.Service: return k => k.Service;
                case SearchType.Status: return k => ((HoldFileStatus)k.Status).ToString();
                case SearchType.ShipmentType: return k => k.ShipmentType;
                case SearchType.UserName: return k => k.UserName;
                case SearchType.UserID: return k => k.UserID.ToString();
                case SearchType.GroupID: return k => k.GroupID.ToString();
                case SearchType.UniqueID: return k => k.UniqueID;
                default: return null;
            }
        }

        private static bool Matches(string value, SearchQualifier qualifier, object wanted)
        {
            string v = (value ?? "").Trim().ToUpper();
            string w = (wanted == null ? "" : wanted.ToString()).Trim().ToUpper();
            switch (qualifier)
            {
                case SearchQualifier.Like: return v.Contains(w);
                case SearchQualifier.NotEqual: return v != w;
                case SearchQualifier.StartsWith: return v.StartsWith(w);
                case SearchQualifier.EndsWith: return v.EndsWith(w);
                default: return v == w;
            }
        }

        /// <summary>
        /// A listed row: its status and comment, and a shipment holding only the searchable
        /// columns; Get(id) returns the whole shipment.
        /// </summary>
        private static HoldFileShipment Convert(HoldFileItemNoXML k)
        {
            HoldFileShipment h = new HoldFileShipment();
            h.DatabaseID = k.ID;
            h.HoldItemStatus = (HoldFileStatus)k.Status;
            h.Comment = k.Comment;
            h.Shipment.ID = k.ShipmentID;
            h.Shipment.UserName = k.UserName;
            h.Shipment.UserID = k.UserID;
            h.Shipment.GroupID = k.GroupID;
            h.Shipment.Recipient = new RecipientAddress { Address1 = k.Address1, Address2 = k.Address2, City = k.City, State = k.State, Zip = k.Zip, Country = k.Country, ContactName = k.Contact, CompanyName = k.Company };
            h.Shipment.References = new ShipmentReferences { CustomerReference = k.Reference, PONumber = k.PONumber, InvoiceNumber = k.InvoiceNumber };
            return h;
        }

        private static string Cut(string value, int length)
        {
            if (value == null) return "";
            return value.Length > length ? value.Substring(0, length) : value;
        }

        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                if (_eventaggregator == null) return;
                DatabaseUpdatePayload p = new DatabaseUpdatePayload();
                p.Action = action;
                p.DatabaseName = "HOLDFILE";
                p.Item = item;
                _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(p);
            }
            catch (Exception)
            {
            }
        }

        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (_logger != null && _logger.LoggingEnabled())
                _logger.Log(message, "Shipping SQL Data Provider", p, id, e);
        }
    }
}
