/*
 * Hands out per-machine identifiers, each built from a web service account meter number and a
 * database row number. The constructor reads the database settings and the meter number once.
 * GetAsync looks a machine up by its trimmed upper-case name and adds a row when none exists,
 * while GetAllAsync lists an identifier for every stored row. Both methods open a fresh context on
 * a new connection, turn failures into a DatabaseMessage with Status false and log them, and pad
 * row numbers to four digits.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using System.Collections.Generic;
using System.Threading.Tasks;
using PriraVik.Languages;
using Resources = PriraVik.Languages.Resources;

namespace PELVAVIO.Shipping.DataProvider
{
    public class PELVAVIOUniqueMachineIDProvider :ITNTUniqueMachineIDProvider
    {
        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;
        private ILogger _Logger;
        private string _connectionString;
        private string _provider;
        private string _wsMeterNumber;
        /// <summary>
        /// The constructor calls GetWSMeterNumber, which throws when the account provider cannot be
        /// resolved or read, so construction then fails.
        /// </summary>
        public PELVAVIOUniqueMachineIDProvider(ILogger logger, IUnityContainer container, IEventAggregator eventaggregator)
        {            
            _Container = container;
            _EventAggregator = eventaggregator;
            _Logger = logger;
            var s = new PriraVik.Client.Infrastructure.Settings.DatabaseConnection();
            s.Load();
            _connectionString =s.ConnectionString;
            _provider = s.Provider;            
            _wsMeterNumber = GetWSMeterNumber();
        }
         /// <summary>
         /// Each access creates a new, unopened connection from the cached provider name and
         /// connection string.
         /// </summary>
         public  System.Data.Common.DbConnection Connection
        {
           
             get
             {
                    DbProviderFactory dbFactory = DbProviderFactories.GetFactory(_provider);
                    DbConnection con = dbFactory.CreateConnection();
                    con.ConnectionString = _connectionString;
                    return con;

             }

        }


         public async Task<PELVAVIO.Shipping.BusinessObjects.DatabaseMessage<string>> GetAsync(string machineName)
         {
             PELVAVIO.Shipping.BusinessObjects.DatabaseMessage<string> table = new PELVAVIO.Shipping.BusinessObjects.DatabaseMessage<string>();
             Exception ex = null;
             var t = new PELVAVIOUniqueMachineID();
             string id = "";
             using (var db = new PELVAVIOUniqueMachineIDEntity(Connection))
             {
                 try
                 {
                     // The name is trimmed and upper-cased here and again when a row is added, so
                     // " pc1 " and "PC1" match the same row; a null name fails inside the try and
                     // is reported as an error.
                     var res = from m in db.PELVAVIOUniqueMachineIDs
                               where m.MachineName == machineName.Trim().ToUpper()
                               select m;
                     var item = await res.ToListAsync();

                     // With no match a new row is added and saved, and the result is built from
                     // t.ID after SaveChanges; for example, meter "M1" and ID 7 give "M10007".
                     if (item.Count == 0)
                     {
                         t.MachineName = machineName.Trim().ToUpper();
                         db.PELVAVIOUniqueMachineIDs.Add(t);
                         db.SaveChanges();
                         id = _wsMeterNumber + FormatItem(t.ID);
                     }
                     else if (item.Count > 0)
                     {
                         // When more than one row matches, the first one returned is used.
                         t = item[0];
                         id = _wsMeterNumber + FormatItem(item[0].ID);
                     }
                 }
                 catch (Exception e)
                 {
                     ex = e;
                 }
             }
             // On failure the message joins the localized error text, the machine name and the
             // exception message, and the detailed error holds the whole inner-exception chain.
             if (ex != null)
             {
                 table.Status = false;
                 table.Message =Resources.PELVAVIODatabaseProvider.ErrorGettingMachineID + machineName + System.Environment.NewLine + ex.Message;
                 table.DetailedError = FormatException(ex);
                 Log(ex.Message, Priority.High, TraceEventType.Error, 2);
             }
             else
             {
                 // ID and RecordID carry the row number, while Result carries the combined
                 // meter-and-number identifier.
                 table.Status = true;
                 table.ID = t.ID.ToString();
                 table.RecordID = t.ID;
                 table.Message = "Get Machine ID complete";                 
                 table.Result = id;

             }
             return table;
         }
      
         public async Task<PELVAVIO.Shipping.BusinessObjects.DatabaseMessage<List<string>>> GetAllAsync()
         {
            // The meter number is read again here instead of using the cached field, and outside
            // the try, so a failure there escapes as an exception rather than becoming a failed
            // message.
            string wsMeterNumber =  GetWSMeterNumber();
            PELVAVIO.Shipping.BusinessObjects.DatabaseMessage<List<string>> table = new PELVAVIO.Shipping.BusinessObjects.DatabaseMessage<List<string>>();
            Exception ex = null;
            List<string> items = new List<string>();
           using (var db = new PELVAVIOUniqueMachineIDEntity(Connection))
            {
                try
                {
                    var res = from m in db.PELVAVIOUniqueMachineIDs
                                select m;
                    var itemz = await res.ToListAsync();
                    // One identifier per row, in the order the query returns them, since no
                    // ordering is applied.
                    foreach (var t in itemz)
                    {
                        items.Add(wsMeterNumber + FormatItem(t.ID));
                    }
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            if (ex != null)
            {
                table.Status = false;
                table.Message = Resources.PELVAVIODatabaseProvider.ErrorGettingMachineIDs + System.Environment.NewLine + ex.Message;
                table.DetailedError = FormatException(ex);
                Log(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                table.Status = true;
                // No single record applies here, so ID is empty and RecordID is -1.
                table.ID = "";
                table.RecordID = -1;
                table.Message = "Get Machine IDs complete";
                table.Result = items;

            }
            return table;
        }
        /// <summary>
        /// Pads to at least four digits: 7 gives "0007", while 12345 stays "12345".
        /// </summary>
        private string FormatItem(int id)
        {
            return id.ToString().PadLeft(4, '0');
        }
        private string FormatException(Exception e)
        {
            string s = "";
            FormatException(e, ref s);
            return s;
        }
        /// <summary>
        /// Appends messages from the outer exception down through each inner one, with no separator
        /// between them.
        /// </summary>
        private void FormatException(Exception e, ref string s)
        {
            if (e != null)
                s += e.Message;
            if (e.InnerException != null)
                FormatException(e.InnerException, ref s);
        }
        /// <summary>
        /// Logging is skipped when no logger was supplied; every entry carries the same source
        /// name.
        /// </summary>
        private void Log(string message, Priority priority = Priority.Low, TraceEventType trace = TraceEventType.Information, int logNumber = 0)
        {
            if (_Logger != null)
            {
                _Logger.Log(message, "PELVAVIO SQL Provider", priority, logNumber, trace);
            }
        }

        /// <summary>
        /// Takes the Meter of the account with the lowest DatabaseID, or an empty string when there
        /// are no accounts. Any failure is wrapped with a localized prefix, logged, and thrown with
        /// the original exception as its inner exception.
        /// </summary>
        private string GetWSMeterNumber()
        {
            Exception ex = null;
            IList<WebServicesUserCredentials> _WsAccounts = new List<WebServicesUserCredentials>();
            try
            {
                var jsonDatasource = _Container.Resolve<IWebServiceAccountProvider>();
                _WsAccounts = jsonDatasource.Get(null, null, true).OrderBy(k => k.DatabaseID).ToList();
            }
            catch (Exception e)
            {
                ex = new Exception(Resources.PELVAVIODatabaseProvider.ErrorGettingWebServiceMeterNumber +
     System.Environment.NewLine + e.Message.ToString(), e);
                Log(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            if (ex != null)
                throw ex;
            string meter;
            if (_WsAccounts.Count > 0)
            {
                meter = _WsAccounts[0].Meter;
            }
            else
            {
                meter = "";
            }
            return meter;
        }

    }
}
