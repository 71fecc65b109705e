/*
 * Requests rate downloads from each sender's FSMS server and reports the outcome to several
 * places. Download, DownloadAll and DownloadErrorStatus pick the senders. Each passes one sender
 * to ProcessDemandDownLoad, which builds a field-numbered transaction, sends it over a socket and
 * sorts the reply into a message. Along the way it publishes sent and received events and posts a
 * Factor notification for each stage. Download then records the message and elapsed time in the
 * download status store and returns it prefixed with the meter.
 */
namespace PriraVik.Desktop.RateValidation.Services
{
    using PriraVik.BusinessObjects;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.EnumHelpers;
    using PriraVik.Client.Infrastructure.DataProviders;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Client.Infrastructure.ServiceJobs;
    using PriraVik.Desktop.RateValidation.Models;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;

    public class DownloadRates : IDownloadRates
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ISenderHelper _SenderHelper;
        private ICurrentSender _CurrentSender;
        private IFSMSDownloadStatus _downloadStatus;
        private IFSMSRateStatus _RateStatusLog;
        private IMeterLogger _MeterLogger;
        private IServiceLogger _ServiceLogger;
        /// <summary>
        /// The master meter and account used for list downloads come from the first line of this
        /// file in the settings folder.
        /// </summary>
        private string _SettingsFileSpec = Paths.SettingsPath + "\\RVA.TXT";

        /// <summary>
        /// All services are resolved once, here. The container must already be able to supply every
        /// one of them, or construction fails.
        /// </summary>
        public DownloadRates(IUnityContainer c, IEventAggregator e)
        {
            _EventAggregator = e;
            _Container = c;
            _SenderHelper = _Container.Resolve<ISenderHelper>();
            _CurrentSender = _Container.Resolve<ICurrentSender>();
            _RateStatusLog = _Container.Resolve<IFSMSRateStatus>();
            _downloadStatus = _Container.Resolve<IFSMSDownloadStatus>();
            _MeterLogger = _Container.Resolve<IMeterLogger>();
            _ServiceLogger = _Container.Resolve<IServiceLogger>();
            _ServiceLogger.SetModuleName("FSMSRateDownload");
            // Defaults to false, so each notification object created in SendNotificationToFactor
            // starts with uploading disabled until a caller sets this.
            PostResultsToFactor = false;
        }

        public Boolean PostResultsToFactor
        {
            get;
            set;
        }

        /// <summary>
        /// Writes to the service logger when there is one and to the console otherwise. The meter
        /// logger, when present, also gets the message under the given meter.
        /// </summary>
        private void LogServiceMessage(string m, string meter)
        {
            if (_ServiceLogger != null)
            {
                _ServiceLogger.Log(m);
            }
            else
            {
                Console.WriteLine(m);
            }

            if (_MeterLogger != null)
            {
                _MeterLogger.Log(meter, m);
            }
        }

        /// <summary>
        /// Elapsed time uses the TimeSpan hours, minutes and seconds parts. For example, 75 seconds
        /// becomes "00:01:15", and any whole days are not shown.
        /// </summary>
        private FSMSRateDownloadStatus FormatStatus(Sender s, string message, TimeSpan elapsed)
        {
            return new FSMSRateDownloadStatus
            {
                Account = s.AccountNumber,
                Meter = s.FSMSMeter,
                Message = message,
                LastRequest = DateTime.Now,
                ElapsedTime = String.Format("{0:hh\\:mm\\:ss}", elapsed)
            };
        }

        private void UpdateStatus(Sender s, string message, TimeSpan elapsed)
        {
            FSMSRateDownloadStatus newStatus = FormatStatus(s, message, elapsed);
            _downloadStatus.UpdateStatus(newStatus);
        }

        /// <summary>
        /// The stopwatch only runs around the request. When the sender has no FSMS server address,
        /// elapsed stays zero and the "not configured" text is recorded instead.
        /// </summary>
        public string Download(Sender s, List<DownloadType> types)
        {
            string stringReturn = "";
            Stopwatch stopWatch = new Stopwatch();
            DownloadItems dr = new DownloadItems();
            if (s.ActiveFSMSServer != null && !string.IsNullOrEmpty(s.ActiveFSMSServer.Address))
            {
                dr.DownloadTypes = types;
                dr.AccountNumber = s.AccountNumber;
                dr.Meter = s.FSMSMeter;
                dr.IpAddress = s.ActiveFSMSServer.Address;
                dr.Port = s.ActiveFSMSServer.Port;
                dr.TransID = "Download Rates";
                stopWatch.Start();
                stringReturn = ProcessDemandDownLoad(dr);
                stopWatch.Stop();
            }
            else
            {
                stringReturn = "Sender `" + s.Name + "` does not have an FSMS device configured.  Not requesting rates!";
            }
            // A status is recorded on both paths. The status store ignores it when the sender's
            // meter or account is empty.
            this.UpdateStatus(s, stringReturn, stopWatch.Elapsed);
            return s.FSMSMeter + ": " + stringReturn;
        }

        /// <summary>
        /// Senders are chosen by the name of their default FSMS server. The address that Download
        /// then checks comes from the active server.
        /// </summary>
        public string DownloadAll(List<DownloadType> types)
        {
            FSMSRatingStatus currentRates = _RateStatusLog.Get();
            string results = "";
            foreach (var nextItem in _SenderHelper.GetSenders())
            {
                if (!string.IsNullOrEmpty(nextItem.DefaultFSMServer.Name))
                {
                    results += this.Download(nextItem, types);
                }
            }
            return results;
        }

        public string DownloadErrorStatus(List<DownloadType> types)
        {
            FSMSRatingStatus currentRates = _RateStatusLog.Get();
            string results = "";

            List<Sender> senders = _SenderHelper.GetSenders();
            foreach (var nextItem in currentRates.CurrentStatus)
            {
                
                // Only errors older than one hour are retried. For example, an error logged 30
                // minutes ago is left alone until a later call.
                if (nextItem.Status == FSMSStatus.Error && ((nextItem.StatusTime < DateTime.Now.AddHours(-1))))
                {
                    // Each such entry needs a sender with the same meter and account; with none,
                    // the entry is skipped.
                    Sender s = senders.FirstOrDefault(lk => lk.FSMSMeter == nextItem.FSMSMeter && lk.AccountNumber == nextItem.AccountNumber);
                    if (s != null)
                    {
                        results += Download(s, types);
                    }
                }
                
            }
            return results;
        }

        /// <summary>
        /// Send the download Transaction to the FXRS
        /// </summary>
        /// <param name="di"></param>
        public string ProcessDemandDownLoad(DownloadItems di)
        {
            // The download flag and the text descriptions both come from the same type list. The
            // descriptions go into the transaction ID and into all the messages below.
            string downloadFlag = TransactionFunctions.GetDownloadFlag(di.DownloadTypes);

            string descriptions = GetTypeDescriptions(di.DownloadTypes);

            string requestAccount = "";
            string requestMeter = "";

            // The check ignores case. When any description contains "list", the request goes out
            // under the master meter and account from the settings file rather than the sender's
            // own. If that file is missing or unreadable, both are empty strings.
            if (descriptions.ToUpper().Contains("LIST"))
            {
                requestAccount = GetMasterAccount();
                requestMeter = GetMasterMeter();
            }
            else
            {
                requestAccount = di.AccountNumber;
                requestMeter = di.Meter;
            }
            string tReceived = string.Empty;
            // Each field is a number followed by a quoted value, and the fields are run together
            // with no separator.
            string transaction =
                "0,\"057\"" + //ReqType required
                "1,\"Download " + descriptions + "\"" + //TransID optional
                "498,\"" + requestMeter + "\"" + //RequestMeter required
                "10,\"" + requestAccount + "\"" + //RequestAccount required
                "1053,\"" + downloadFlag + "\"" +
                "99,\"\""; //end transaction required
            try
            {
                SocketServer fsms = new SocketServer(di.IpAddress, di.Port);
                TransactionEventArgs new_args = new TransactionEventArgs();
                new_args.Transacation = transaction;
                new_args.TransacationSource = "FXRS";
                new_args.TransacationType = TransacationType.Sent;
                new_args.Server = di.IpAddress;
                // The sent event and the "begin" notification both go out before the socket call,
                // so listeners see the request even when the send throws.
                _EventAggregator.GetEvent<TransacationSentReceivedEvent>().Publish(new_args);
                SendNotificationToFactor("Begin Rates Download Meter: " + di.Meter + " " + descriptions, "2", di.Meter);
                tReceived = fsms.SendTransaction(transaction);

                // The same event args object is filled with the reply and published again as a
                // received transaction.
                new_args.Transacation = tReceived;
                new_args.TransacationSource = "FXRS";
                new_args.TransacationType = TransacationType.Received;
                new_args.Server = di.IpAddress;
                _EventAggregator.GetEvent<TransacationSentReceivedEvent>().Publish(new_args);

                // Field 3 holds the request error. When the request covered more than one type, or
                // included NONE, the full reply error list replaces it.
                string requestError = TransactionFunctions.GetField(tReceived, "3");
                if (requestError != string.Empty)
                {
                    if (di.DownloadTypes.Count > 1 || di.DownloadTypes.Exists(k => k == DownloadType.NONE))
                    {
                        requestError = TransactionFunctions.GetReplyErrors(tReceived);
                    }
                }
                string requestMessage = TransactionFunctions.GetField(tReceived, "560");
                string statusCode = TransactionFunctions.GetField(tReceived, "1155");
                string message = "";
                // Outcomes are checked in this order: no reply at all, then a hard error, then a
                // soft message in field 560, then success. Each outcome sends its own type code to
                // Factor. With an empty type list, none of the count branches sets the text, so an
                // empty message is sent and returned.
                if (tReceived == string.Empty)
                {
                    message = "Error communicating with FSMS: " + di.IpAddress + ":" + di.Port;
                    SendNotificationToFactor(message, "11", di.Meter);
                }
                else if (requestError.Trim() != string.Empty)
                {
                    if (di.DownloadTypes.Count == 1)
                    {
                        message = "Error downloading " + di.DownloadTypes[0].GetDescription() + " Meter: " + di.Meter + "  Error Message: " + requestError;
                    }
                    else if (di.DownloadTypes.Count > 1)
                    {
                        message = "Error downloading rates Meter: " + di.Meter + " Error Message: " + requestError;
                    }

                    SendNotificationToFactor(message, "11", di.Meter);
                }
                else if (requestMessage.Trim() != string.Empty)
                {
                    if (di.DownloadTypes.Count == 1)
                    {
                        message = "Soft error downloading " + di.DownloadTypes[0].GetDescription() + " Meter: " + di.Meter + "  Message: " + requestMessage;
                    }
                    else if (di.DownloadTypes.Count > 1)
                    {
                        message = "Soft error downloading rates Meter: " + di.Meter + " Message: " + requestMessage;
                    }

                    SendNotificationToFactor(message, "1", di.Meter);
                }
                else
                {
                    if (di.DownloadTypes.Count == 1)
                    {
                        message = "No error returned downloading " + di.DownloadTypes[0].GetDescription() + " Meter: " + di.Meter;
                    }
                    else if (di.DownloadTypes.Count > 1)
                    {
                        message = "No error returned downloading rates Meter: " + di.Meter;
                    }

                    SendNotificationToFactor(message, "8", di.Meter);
                }
                return message;
            }
            catch (Exception x)
            {
                string errMessage = "Exception thrown downloading " + System.Environment.NewLine + x.ToString() + di.DownloadTypes.ToString();
                LogServiceMessage(errMessage, di.Meter);
                return errMessage;
            }
        }

        /// <summary>
        /// Reads only the first line of the settings file and splits it on commas. The meter is the
        /// second of exactly three fields. For example, "x, 1234 , 5678" gives "1234". An empty
        /// file makes ReadLine return null, and the resulting exception is swallowed, leaving "".
        /// </summary>
        private string GetMasterMeter()
        {
            string output = "";
            try
            {
                if (File.Exists(_SettingsFileSpec))
                {
                    string[] cleanArray = new string[3];
                    using (StreamReader sr = new System.IO.StreamReader(_SettingsFileSpec))
                    {
                        cleanArray = sr.ReadLine().Split(',');
                    }
                    if (cleanArray.Length == 3)
                    {
                        output = cleanArray[1].Trim();
                    }
                }
            }
            catch (Exception x)
            {

            }
            return output;
        }

        /// <summary>
        /// Same parsing as GetMasterMeter, but it takes the third field, so "x, 1234 , 5678" gives
        /// "5678".
        /// </summary>
        private string GetMasterAccount()
        {
            string output = "";
            try
            {
                if (File.Exists(_SettingsFileSpec))
                {
                    string[] cleanArray = new string[3];
                    using (StreamReader sr = new System.IO.StreamReader(_SettingsFileSpec))
                    {
                        cleanArray = sr.ReadLine().Split(',');
                    }
                    if (cleanArray.Length == 3)
                    {
                        output = cleanArray[2].Trim();
                    }
                }
            }
            catch (Exception x)
            {

            }
            return output;
        }

        /// <summary>
        /// Concatenates each type's description. When the list has more than one type, " | " is
        /// appended after every description, so two types give "A | B | ".
        /// </summary>
        private string GetTypeDescriptions(List<DownloadType> types)
        {
            string output = "";
            try
            {
                foreach (DownloadType nextItem in types)
                {
                    output += nextItem.GetDescription();
                    if (types.Count > 1)
                    {
                        output += " | ";
                    }
                }
            }
            catch (Exception x)
            {

            }
            return output;
        }

        /// <summary>
        /// A new notification object is built for each message, so a change to PostResultsToFactor
        /// applies from the next call. Upload errors are only logged and never reach the download
        /// result.
        /// </summary>
        private void SendNotificationToFactor(string message, string typeCode, string meter)
        {
            try
            {
                // Send the data to factor
                var notification = new UploadStatusToFactor(_Container) { UploadEnabled = PostResultsToFactor };
                notification.SendNotificationToFactor(message, typeCode, meter);
            }
            catch (Exception x)
            {
                _ServiceLogger.Log("Factor Upload Error: " + x.Message);
            }
        }
    }
}
