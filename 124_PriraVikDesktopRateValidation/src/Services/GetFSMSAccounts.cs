/*
 * Imports customer records from an ODBC data source as senders. GetAccounts reads every row of the
 * Customer table through LormeVik and turns each row into a Sender, filling blank columns with
 * defaults. AddFSMSAccounts takes that list, skips meters already in the sender database, creates
 * the rest through IAddSender, and builds a text report with one line per account. LormeVik opens
 * a new ODBC connection for each call and rethrows failures as new exceptions that carry the
 * original message.
 */
using PriraVik.Desktop.RateValidation.FACTOR;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.ServiceJobs;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;

namespace PriraVik.Desktop.RateValidation.Services
{
    public class GetFSMSAccounts : IGetFSMSAccounts
    {
        IEventAggregator _eventaggregator;
        IUnityContainer _container;

        IServiceLogger _ServiceLogger;
        /// <summary>
        /// SetModuleName is called on the resolved logger at once, so the container must supply a
        /// logger.
        /// </summary>
        public GetFSMSAccounts(IUnityContainer c)
        {
            _container = c;
            _eventaggregator = _container.Resolve<IEventAggregator>();
            _ServiceLogger = _container.Resolve<IServiceLogger>();
            _ServiceLogger.SetModuleName("FSMSMeterImport");
        }

        private void LogServiceMessage(string m)
        {
            if (_ServiceLogger != null)
            {
                _ServiceLogger.Log(m);
            }
            else
            {
                Console.WriteLine(m);
            }
        }

        /// <summary>
        /// Gets its accounts from the IGetFSMSAccounts registered in the container, not from this
        /// instance. An error for one sender is added to the report and the loop goes on. A failure
        /// while loading the existing senders is not caught.
        /// </summary>
        public string AddFSMSAccounts()
        {
            IGetFSMSAccounts g = _container.Resolve<IGetFSMSAccounts>();
            IAddSender a = _container.Resolve<IAddSender>();


            //check for sender

            ISenderProvider s = _container.Resolve<ISenderProvider>();
            LogServiceMessage("Loading FSMS Sender Database.");
            List<Sender> senders = s.Get(null, new List<int>(), true);

            List<BusinessObjects.Sender> ss = g.GetAccounts();
            string r = "";
            foreach (Sender fsmsSender in ss)
            {
                try
                {
                    LogServiceMessage("Found meter: " + fsmsSender.FSMSMeter);
                    // Matches on FSMSMeter only, against the senders loaded once before the loop,
                    // so two new rows with the same meter both reach CreateSenderAndMeter.
                    if (senders.Count(x => x.FSMSMeter == fsmsSender.FSMSMeter) > 0)
                    {
                        r += (fsmsSender.AccountNumber + "~Meter: " + fsmsSender.FSMSMeter + " Already exists in sender database.") + Environment.NewLine;
                    }
                    else
                    {
                        string rr = a.CreateSenderAndMeter(fsmsSender);
                        // Any reply containing SUCCESS, in any case, counts as created; any other
                        // reply text is copied into the report.
                        if (rr.ToUpper().Contains("SUCCESS"))
                        {
                            r += fsmsSender.AccountNumber + ": Sender Created." + Environment.NewLine;
                        }
                        else
                        {
                            r += fsmsSender.AccountNumber + ": " + rr + Environment.NewLine;
                        }
                    }

                }
                catch (Exception e)
                {
                    r += fsmsSender.AccountNumber + ":  Error: " + e.Message + Environment.NewLine;

                }
                // Logs the whole report built so far after each sender, so each log entry repeats
                // the lines before it.
                LogServiceMessage(r);

            }
            return r;
        }
        /// <summary>
        /// A failed query is logged and leaves the table empty, so the method returns an empty list
        /// rather than throwing.
        /// </summary>
        public List<BusinessObjects.Sender> GetAccounts()
        {
            List<BusinessObjects.Sender> l = new List<BusinessObjects.Sender>();
            string sql = "SELECT * FROM PriraVik.Customer";
            LormeVik s = new LormeVik();
            DataTable r = new DataTable();

            try
            {
                r = s.ExecuteSQL( sql, ShippingDatabaseType.Active);
            }
            catch (Exception e)
            {
                LogServiceMessage(e.Message);
            }
            foreach (DataRow dr in r.Rows)
            {
                BusinessObjects.Sender fsmsSender = new BusinessObjects.Sender();
                fsmsSender.AccountNumber = GetValue("CustNbr", dr);
                // Address lines are read directly, not through GetValue. They keep their case and
                // spacing, and a missing column throws out of this method.
                fsmsSender.Address1 = dr["AddrLn1"].ToString();
                fsmsSender.Address2 = dr["AddrLn2"].ToString();
                fsmsSender.City = GetValue("CityNm", dr);
                fsmsSender.Company = GetValue("CustNm", dr);
                fsmsSender.Contact = GetValue("CustContNm", dr, "Shipping Department");
                fsmsSender.Country = GetValue("CtryCd", dr, "US");
                fsmsSender.Email = new EmailAddress() { Address = "test@shipper.example" };
                // A blank meter number falls back to the account number. Example: account 12345
                // with no meter gives the name "FSMS Meter: 12345" and FSMSMeter "12345".
                fsmsSender.Name = "FSMS Meter: " + GetValue("MeterNbr", dr, fsmsSender.AccountNumber);
                fsmsSender.PhoneNumber = new Telephone();
                fsmsSender.PhoneNumber.PhoneNumber = GetValue("PhoneNbr", dr, "9999999999");
                fsmsSender.PostalCode = GetValue("PstlCd", dr);
                fsmsSender.Residential = false;
                fsmsSender.State = GetValue("StCd", dr);
                fsmsSender.WebServicesMeter = new WebServicesUserCredentials();
                fsmsSender.FSMSMeter = GetValue("MeterNbr", dr, fsmsSender.AccountNumber);


                l.Add(fsmsSender);
            }
            return l;
        }

      
        /// <summary>
        /// Returns the column value trimmed and upper-cased, or dflt when the value is blank or the
        /// column is missing. Example: " us " gives "US"; a DBNull value becomes an empty string
        /// and so returns dflt.
        /// </summary>
        private string GetValue(string col, DataRow row, string dflt = "")
        {
            try
            {
                string v = row[col].ToString().Trim().ToUpper();
                if (v == "") { return dflt; }
                return v;
            }
            catch (Exception)//shhhhh
            {
                return dflt;
            }
            
            

        }
    }

    /// <summary>
    /// Runs queries against the ODBC data source named by _DSN; each call opens and closes its own
    /// connection.
    /// </summary>
    public class LormeVik: iPriraVikShippingDeviceDatabase
    {
        /// <summary>
        /// Used as the command timeout in seconds; the constructor sets it to 300.
        /// </summary>
        public int ConnectionTimeOut { get; set; }

        private string _DSN = "ship";
        private string _USERName = "<username>";
        private string _Password = "<password>";

        public LormeVik()
        {
            ConnectionTimeOut = 300;
        }

        private string ConnectionString
        {
            get
            {
                return "DSN=" + _DSN + ";UID=" + _USERName + ";PWD=" + _Password + ";";
            }
        }

        /// <summary>
        /// Lists tables and views with the "PriraVik." prefix, so the names can go straight into
        /// queries like the one in GetAccounts. Any failure is rethrown with only the original
        /// message.
        /// </summary>
        public List<string> GetTables()
        {
            List<string> fxrsTables = new List<string>();
            try
            {
                using (OdbcConnection c = new OdbcConnection(ConnectionString))
                {
                    c.Open();
                    DataTable r = new DataTable();

                    foreach (DataRow row in c.GetSchema("Tables").Rows)
                    {
                        string tabletype = row["TABLE_TYPE"].ToString().ToUpper().Trim();
                        // Only schema rows whose TABLE_TYPE is BASE, VIEW or TABLE are listed.
                        if (tabletype == "BASE" || tabletype == "VIEW" || tabletype == "TABLE")
                        {
                            fxrsTables.Add("PriraVik." + row["TABLE_NAME"].ToString());
                        }
                    }
                    c.Close();
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error connecting to FXRS database: " + e.Message.ToString());
            }

            return fxrsTables;
        }

        /// <summary>
        /// Fills a new table from the query. Any error is rethrown with the SQL text appended, so
        /// the caller sees which statement failed.
        /// </summary>
        public DataTable ExecuteSQL(string sql,ShippingDatabaseType t)
        {

            DataTable r = new DataTable();

            try
            {
                using (OdbcConnection c = new OdbcConnection(ConnectionString))
                {
                    c.Open();
                    OdbcCommand command = new OdbcCommand(sql, c);
                    OdbcDataAdapter d = new OdbcDataAdapter(command);
                    Console.WriteLine("Setting FXRS DB Timeout to: " + ConnectionTimeOut.ToString() + " seconds");
                    command.CommandTimeout = ConnectionTimeOut;
                    d.Fill(r);
                    c.Close();
                    command.Dispose();
                    d.Dispose();
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error return rows from FXRS database: " + e.Message.ToString() + "\n\n" + sql);
            }

            return r;
        }
       
        public List<string> GetColumnsFromTable(string TableName)
        {
            List<string> r = new List<string>();
            // The table name is joined into the query text, so only letters, digits, underscore
            // and dot are accepted. Null or any other name returns an empty list without running a
            // query.
            if (TableName == null || !System.Text.RegularExpressions.Regex.IsMatch(TableName, @"^[A-Za-z0-9_.]+$"))
            {
                return r;
            }
            // Only the column schema of the result is used; TOP 1 keeps the returned rows to one.
            string q = "select Top 1 * from " + TableName;
            foreach (DataColumn dr in ExecuteSQL(q,ShippingDatabaseType.Active).Columns)
            {
                r.Add(dr.ColumnName);
            }
            return r;

        }

        /// <summary>
        /// Runs the given SQL unchanged and returns the column names of its result.
        /// </summary>
        public List<string> GetColumn(string sql)
        {
            List<string> cols = new List<string>();

            string[] arr = sql.ToUpper().Split(new string[] { "FROM" }, StringSplitOptions.None);
            string query = "select TOP 1 from " + arr[0];

            foreach (DataColumn dr in ExecuteSQL(sql, ShippingDatabaseType.Active).Columns)
            {
                cols.Add(dr.ColumnName);
            }
            return cols;
        }
    }
}
