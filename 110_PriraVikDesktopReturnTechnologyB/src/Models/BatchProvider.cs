/*
 * Uploads one imported returns row per call for the framework's batch runner. ProcessItem copies
 * the logger and event aggregator from the BatchInformation into fields, resolves the upload
 * service through the transaction store, then validates, truncates, converts and uploads the
 * BatchItem. The outcome is returned as an IntegrationBatchReply whose OutputObjects holds one
 * ReturnsTechUploadReply. Failures are passed to SaveUploadErrors, which appends a CSV line to a
 * daily file and raises a notification, and to Log. Both rely on the fields that ProcessItem sets
 * first.
 */
#region Directives

using System;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.BusinessObjects.ReturnsTechnology.Services;
using PriraVik.BusinessObjects.ReturnsTechnology.Models;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.ReturnTechnology.Batch.Converters;
using System.Collections.Generic;
using System.IO;
#endregion
namespace PriraVik.Desktop.ReturnTechnology.Batch.Models
{
    public class BatchProvider : IIntegrationBatchable
    {
        /// <summary>
        /// Set from the BatchInformation at the start of each ProcessItem call, and
        /// SaveUploadErrors publishes through it, so it is null until a first call.
        /// </summary>
        private IEventAggregator _eventAggregator = null;

        private ILogger _logger = null;

        private IServiceLogger _ServiceLogger = null;

        #region IIntegrationBatchable Members

        public IntegrationBatchReply ProcessItem(BatchInformation information)
        {
            IntegrationBatchReply reply = new IntegrationBatchReply();

            if (information == null)
            {
                reply.Message = "Batch information not supplied.";
                reply.Error = true;
                return reply;
            }

            // RowIndex falls back to -1 when the batch information carries none.
            reply.BatchJobID = information.BatchID;
            if (information.RowIndex.HasValue)
                reply.RowIndex = information.RowIndex.Value;
            else
                reply.RowIndex = -1;

            IUnityContainer container = information.Container;

            _logger = information.Logger;
            _eventAggregator = information.EventAggregator;


            try
            {
                // A failed resolution is swallowed, and the field keeps whatever an earlier call
                // on this instance stored, which is null on the first call.
                _ServiceLogger = container.Resolve<IServiceLogger>();
            }
            catch (Exception e)
            {
                //Who cares if there's no existing logger or service logger
            }


            ITransactionStore TS = container.Resolve<ITransactionStore>();

            if (TS == null)
            {
                reply.Message = "The Transaction Store is missing, please verify the module is in the framework.";
                reply.Error = true;
                return reply;
            }

            // The transaction store returns an object for the requested interface type; a null
            // result ends the item with an error before any validation.
            IReturnsTechnologyUpload RT = (IReturnsTechnologyUpload)TS.ResolveTransacationProvider(typeof(IReturnsTechnologyUpload));

            if (RT == null)
            {
                reply.Message = "The Returns Technology service is missing, please verify the module is in the framework.";
                reply.Error = true;
                return reply;
            }

            // This direct cast sits outside any try block, so an input that is not a BatchItem
            // throws to the caller.
            BatchItem batchrequest = (BatchItem)information.InputObject;


            string checkfields = ValidateReturnItem.CheckRequiredFields(batchrequest);

            string truncatedmessage = "";

            //checkfields will be "" if no fields are missing
            ReturnsTechUploadReply uploadreply = new ReturnsTechUploadReply();

            reply.InputObject = information.InputObject;

            // Missing required fields stop the item before the service is called: the reply
            // carries an Error upload reply, a CSV line is appended and the message is logged.
            if (checkfields != "")
            {
                reply.Message = checkfields;
                reply.Error = true;
                uploadreply.Status = PriraVik.BusinessObjects.ReturnsTechnology.Enums.UploadStatus.Error;
                uploadreply.Message = checkfields;
                reply.OutputObjects = new List<Object>() { uploadreply };
                SaveUploadErrors(batchrequest, checkfields);
                Log(checkfields);
                return reply;
            }

            try
            {
                //Truncate the fields that are too long and add a message about them to the reply.
                //This is because the upload can still be successful even if it's truncated
                truncatedmessage = ValidateReturnItem.ValidateFieldLengths(batchrequest);

                if (truncatedmessage != "")
                {
                    batchrequest = ValidateReturnItem.TruncateFields(batchrequest);
                    reply.InputObject = batchrequest;
                }


                ReturnsTechnologyUploadItem rtItem = BatchItemToUploadItemConverter.Convert(batchrequest);
                // GetAwaiter().GetResult() blocks this thread until the asynchronous upload
                // finishes, and any exception it raises lands in the catch below.
                ReturnsTechUploadReply r = RT.UploadReturnRequest(rtItem, false).GetAwaiter().GetResult();



                uploadreply = new ReturnsTechUploadReply();

                // Truncation overrides the service result, so a Success from the service still
                // reads as Resubmit when any field was cut.
                if (truncatedmessage != "")
                    uploadreply.Status = PriraVik.BusinessObjects.ReturnsTechnology.Enums.UploadStatus.Resubmit;
                else
                    uploadreply.Status = r.Status;

                reply.Error = r.Error;
                reply.Message = r.Message;
                // Errors reported by the service are written to the CSV file and the logs, but the
                // reply still completes normally.
                if(reply.Error)
                {
                    SaveUploadErrors(batchrequest, reply.Message);
                    Log(reply.Message);
                }


                if (truncatedmessage != "")
                {
                    if (reply.Message != "")
                        uploadreply.Message = uploadreply.Message + Environment.NewLine + truncatedmessage;
                    else
                        uploadreply.Message = truncatedmessage;
                }


                reply.OutputObjects = new List<Object>() { uploadreply };
            }
            catch (Exception e)
            {
                // Any exception in validation, conversion or upload marks the item failed with the
                // exception text and restores the original, untruncated input.
                reply.Error = true;
                reply.InputObject = information.InputObject;
                reply.Message = e.Message;
                SaveUploadErrors(batchrequest, e.Message);
                Log(e.Message);
            }

            return reply;
        }

        private void ServiceLog(string log)
        {
            if (_ServiceLogger != null)
                _ServiceLogger.Log(log);
        }

        /// <summary>
        /// Writes at error level to the framework logger, then to the service logger when one was
        /// resolved.
        /// </summary>
        private void Log(string msg)
        {
            _logger.Log(msg, "Returns Tech Upload", Priority.None, 0, TraceEventType.Error);
            ServiceLog(msg);
        }


        /// <summary>
        /// Appends one CSV row for each failing item to a daily file under the logging path, then
        /// raises a notification that points at it; any exception inside is swallowed, so it never
        /// changes the batch reply.
        /// </summary>
        private void SaveUploadErrors(BatchItem item, string message)
        {
            try
            {
                string uploadErrorsPath = Paths.LoggingPath;
                bool firstfile = false;

                if (!Directory.Exists(uploadErrorsPath))
                {
                    Directory.CreateDirectory(uploadErrorsPath);
                }


                string filenamestarter = "ReturnsTechnologyErrors_";
                // There is one file per calendar day, named from the prefix plus the local date as
                // yyyyMMdd and .txt.
                string filename = filenamestarter + DateTime.Now.Date.ToString("yyyyMMdd") + ".txt";

                if (!File.Exists(uploadErrorsPath + filename))
                    firstfile = true;

                // Doubled backslashes in the configured path are collapsed to single ones before
                // the file name is appended.
                var fullfilename = Path.Combine(uploadErrorsPath.Replace("\\\\", "\\"), filename);


                // The second argument opens the file in append mode, so each call adds to that
                // day's file and the header is written only once.
                using (StreamWriter SW = new StreamWriter(fullfilename, true))
                {
                    if (firstfile)
                    {
                        var header = "Description,";
                        header += "Name,";
                        header += "SKU,";
                        header += "UPC,";
                        header += "Error";

                        SW.WriteLine(header);
                        ServiceLog("Log file created: " + fullfilename);
                    }

                    var line = item.dscription + ",";
                    line = line + item.name + ",";
                    line = line + item.sku + ",";
                    line = line + item.upc + ",";
                    line += message;

                    SW.WriteLine(line);
                    SW.Close();
                    SW.Dispose();
                }

                // A notification is published for every saved error, not only the first error of
                // the day.
                _eventAggregator.GetEvent<NotificationAreaEvent>().Publish(
                   new NotificationAreaPayload
                   {
                       ReadMoreText = "Processing errors written to: " + fullfilename,
                       ReadMoreTextTitle = "Processing Error",
                       Text = "Processing Error"
                   });

            }
            catch (Exception)
            {
            }
        }


        #endregion
    }
}
