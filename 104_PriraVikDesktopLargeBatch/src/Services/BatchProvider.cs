/*
 * Writes imported batch rows into the large-batch data layer and reports the outcome of each row.
 * ProcessItem checks the BatchInformation and then hands the row to InsertRecordIntoDatabase,
 * which takes its database and job state from the additional settings. Before the typed insert,
 * the row's raw values are flattened into one delimited string. The column headers are written on
 * the first row, and again on later rows until the job's HeaderRowProcessed flag is set. The
 * insert is chosen by the runtime type of the input object, and progress text is published through
 * the event aggregator from the current call. Failures inside the insert come back as error
 * replies and are not thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using Unity;
using PriraVik.Desktop.LargeBatch.Models;
using PriraVik.DataHelper.Entities.Toolbox;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Windows;
using System.Threading;
using PriraVik.Client.Infrastructure.Cancelation;
using System.Diagnostics;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.LargeBatch.Services;
using PriraVik.Desktop.LargeBatch.Events;
using PriraVik.LargeBatch.BusinessObjects.Tracking;
using PriraVik.LargeBatch.BusinessObjects.SALM;
using PriraVik.BusinessObjects.AddressValidation;

namespace PriraVik.Desktop.LargeBatch.Services
{
    /// <summary>
    /// Handles one row per call and returns an IntegrationBatchReply. Only the container and event
    /// aggregator from the latest call are kept in fields.
    /// </summary>
    public class BatchProvider : IIntegrationBatchable
    {
        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;
        
        /// <summary>
        /// Process Item
        /// </summary>
        /// <param name="information"></param>
        /// <returns></returns>
        public IntegrationBatchReply ProcessItem(BatchInformation information)
        {
            // Row indexes that are multiples of 33, including row 0, pause the calling thread for
            // 50 ms before any other work. Rows without an index never pause.
            if (information.RowIndex.HasValue && information.RowIndex.Value % 33 == 0)
                System.Threading.Thread.Sleep(50);
            IntegrationBatchReply reply = new IntegrationBatchReply();

            reply.BatchJobID = information.BatchID;
            if (information.RowIndex.HasValue)
                reply.RowIndex = information.RowIndex.Value;
            else
                reply.RowIndex = -1;

            if (information == null)
            {
                reply.Message = "Batch information not supplied.";
                reply.Error = true;
                return reply;
            }


            // InsertRecordIntoDatabase casts AdditionalSettings to this type to reach the database
            // and the job information, so any other type is turned away here with an error reply.
            if (information.AdditionalSettings == null 
                || !(information.AdditionalSettings is LargeBatchDataProviderAdditionalSettings))
            {
                reply.Message =  "Additional settings is null or not a " ;
                reply.Error = true;
                return reply;
            }

            //extract information from the additional settings, if not provided we bomb
            _Container = information.Container;
            ILogger logger = information.Logger;
            // UpdateMessage publishes through this field, so it is assigned before the insert
            // runs.
            _EventAggregator = information.EventAggregator;
            
            // Any exception from the insert, such as a database error, becomes an error reply that
            // carries the exception's message instead of reaching the caller.
            try
            {
                InsertRecordIntoDatabase(information);
            }
            catch (Exception e)
            {

                
                reply.Error = true;
                reply.InputObject = information.InputObject;
                reply.Message = e.Message;
            }

            // Successful rows and caught failures both end here. InputObject is set either way and
            // OutputObjects always holds exactly one MockBatchReply, so callers must check Error
            // and not the output list.
            reply.InputObject = information.InputObject;
            reply.OutputObjects = new List<object>() { new MockBatchReply() };

            return reply;
        }

        #region database operations

        /// <summary>
        /// Inserts one row. An input object of a type not listed below inserts nothing and raises
        /// no error, and rownumber is -1 when the row has no index.
        /// </summary>
        private void InsertRecordIntoDatabase(BatchInformation information)
        {
            LargeBatchDataProviderAdditionalSettings settings = (LargeBatchDataProviderAdditionalSettings)information.AdditionalSettings;
            BasicDataLayer database = settings.DataBase;
            object inputObject = information.InputObject;
            int rownumber = information.RowIndex.HasValue?information.RowIndex.Value:-1;

            //Get original row data
            string originaldata = ProcessImportedData(information.DataSourceImportValues);
            // The first row imported also gives the job its column headers.
            if (!settings.JobInformation.HeaderRowProcessed)
                settings.JobInformation.HeaderRowProcessed = ProcessHeaderRowData(information.DataSourceImportValues, database);
            
            // The branches are tested in order and only the first matching type is inserted. SALM
            // references are the only branch that publishes no progress message.
            if (inputObject is SALMReference)
            {
                //Transform into LargeBatch BusinessObjects
                Reference reference = (SALMReference)inputObject;
                ListManagerData smallbatch = new ListManagerData(reference);
                
                database.InsertListManagerData(smallbatch);
            }
            else if (inputObject is BatchTrackRequest)
            {
                //Transform into LargeBatch BusinessObjects
                BatchTrackRequest item = (BatchTrackRequest)inputObject;
                // A missing ship date is replaced by the fixed default built here, so
                // InsertTrackingData always receives a value.
                DateTime shipdate = new DateTime(1900, 1, 1);
                if (item.ShipDate.HasValue)
                    shipdate = item.ShipDate.Value;
                database.InsertTrackingData(item.TrackingNumber, rownumber, originaldata, shipdate, item.AccountNumber);

                UpdateMessage( "Inserting Tracking No: "+((BatchTrackRequest)inputObject).TrackingNumber + "   row: "+rownumber.ToString());
            }
            else if (inputObject is RateRequest)
            {
                //Transform into LargeBatch BusinessObjects
                RateRequest item = (RateRequest)inputObject;
                item.OriginalData = originaldata;
                database.InsertRateItem(item);

                UpdateMessage("Inserting Rate Request... Row: " + rownumber.ToString());
            }
            else if (inputObject is BatchAddressItem)
            {
                //Transform into LargeBatch BusinessObjects

                BatchAddressItem item = (BatchAddressItem)inputObject;

                // The reply is checked in order: both address lines missing, then both state and
                // postal code missing, then city missing. Only the first failing rule sets its
                // message, so a row with no address lines and no city reports only the address
                // lines.
                BatchAVReply item_Response = new BatchAVReply(item);
               
                item_Response.OriginalData = originaldata;
                if (string.IsNullOrEmpty(item_Response.Address1) && string.IsNullOrEmpty(item_Response.Address2)) 
                {
                    item_Response.Error = true;
                    item_Response.Message = "Error: Address 1/2 are missing. (Quick Fail)";
                    item_Response.Checked = true;
                }
                else if ( string.IsNullOrEmpty(item_Response.State) && string.IsNullOrEmpty(item_Response.PostalCode))
                {
                    item_Response.Error = true;
                    item_Response.Message = "Error: State and Postal Code are missing. (Quick Fail)";
                    item_Response.Checked = true;
                }
                else if (string.IsNullOrEmpty(item_Response.City)) 
                {
                    item_Response.Error = true;
                    item_Response.Message =  "Error: City is missing. (Quick Fail)" ;
                    item_Response.Checked = true;
                }
                
                // Rows that failed a quick check are still inserted, with Error, Message and
                // Checked as set above.
                database.InsertAddressItem(item_Response);
                UpdateMessage("Inserting Address Checker Request... Row: " + rownumber.ToString());
            }

            
        }

        /// <summary>
        /// Any exception while publishing is caught and dropped, including one from an unset
        /// aggregator, so progress text never fails an insert.
        /// </summary>
        private void UpdateMessage(string message)
        {
            try{
                _EventAggregator.GetEvent<UpdateBatchDialogMessage>().Publish(message);
            }
            catch(Exception e)
            {

            }}

        /// <summary>
        /// Joins the values of the entries kept by the filter below with the separator ⊄⊅,
        /// stripping single and double quotes from each value, then removes the final separator and
        /// trims. Example: values A'1 and "B" give A1⊄⊅B. Null input gives an empty string.
        /// </summary>
        private string ProcessImportedData(List<BatchImportedValue> ImportedData)
        {
            string response = "";
            if (ImportedData == null)
                return "";
            foreach (BatchImportedValue filedata in ImportedData)
            {

                if (!filedata.Description.Contains("Toolbox⇒") && !filedata.Description.Contains("IntegrationIDUnparsed"))
                {
                    string CleanHeader = filedata.Description;
                    if (CleanHeader.Contains("⇒"))
                    {
                        string[] splithead = CleanHeader.Split('⇒');
                        if (splithead.Length > 1)
                            CleanHeader = splithead[1];
                    }
                    response += filedata.Value.ToString().Replace("'","").Replace("\"","") + "⊄⊅";
                 }
            }
            if (response.EndsWith("⊄⊅"))
                response = response.Substring(0, response.Length - "⊄⊅".Length).Trim();
            return response;
        }

        /// <summary>
        /// Inserts one header for each entry that is not filtered out. When the description
        /// contains ⇒, the header is the second ⇒-separated segment, so Input⇒Ship Date becomes
        /// Ship Date. Null data or a null database returns false, which leaves HeaderRowProcessed
        /// unset so the next row tries again. In every other case it returns true, even if every
        /// entry was filtered out.
        /// </summary>
        private bool ProcessHeaderRowData(List<BatchImportedValue> ImportedData, BasicDataLayer database)
        {
            if (ImportedData == null || database == null)
                return false;
            foreach (BatchImportedValue filedata in ImportedData)
            {

                if (!filedata.Description.Contains("Toolbox⇒") && !filedata.Description.Contains("IntegrationIDUnparsed"))
                {                    
                    string CleanHeader = filedata.Description;
                    if (CleanHeader.Contains("⇒"))
                    {
                        string[] splithead = CleanHeader.Split('⇒');
                        if (splithead.Length > 1)
                            CleanHeader = splithead[1];
                    }
                    database.InsertHeader(CleanHeader);
                }
            }
            return true;
        }
        #endregion
    }
}
