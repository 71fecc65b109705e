/*
 * Sends one FSMS transaction per call over TCP and turns the reply text back into a transaction
 * object. SendTransaction first copies the batch GUID and module name from the request. Connect
 * and HandleCommuncationErrors read those values to decide whether to cancel the batch and whether
 * to fail over. SendTransaction connects on demand through Connect and TestConnection, writes the
 * request as UTF-8 and reads until the reply end marker. Every path that gets a stream ends with
 * Disconnect, so the next call opens a fresh connection. Failover runs through ChangeFSMSServer
 * only when a backup server is defined and the module is Shipping.
 */
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace PriraVik.Shipping.LormeVik
{
    public class SocketServer
    {
        /// <summary>
        /// TestConnection replaces this with a new TcpClient on each connection attempt, since a
        /// closed TcpClient cannot be reconnected.
        /// </summary>
        private TcpClient tcpClient;
        private IUnityContainer _container;

        /// <summary>
        /// Set true by a successful TestConnection and cleared by a Disconnect that finds the
        /// client connected; SendTransaction skips Connect while it is true.
        /// </summary>
        private bool socketConnected = false;
        private ILogger _logger;
        private IEventAggregator _eventAggregator;
        private List<string> _WaitingTransactions;
        /// <summary>
        /// An empty string means no batch is running. The value decides whether a failure publishes
        /// BatchCancel and which failover message is shown.
        /// </summary>
        private string _BatchID;
        /// <summary>
        /// Compared with "Shipping" to decide whether a failure may fail over to the backup server.
        /// </summary>
        private string _ModuleName;

        /// <summary>
        /// Supplies the IP, port and both timeouts used for connecting, reading and status
        /// messages.
        /// </summary>
        private FSMSServer _ConnectedFSMS;
        private bool _BackupFSMSDefined;

        public SocketServer(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator, FSMSServer activeFSMS, bool userHasBackupFSMS)
        {
            _container = container;
            _logger = logger;
            _eventAggregator = eventAggregator;
            _WaitingTransactions = new List<string>();
            tcpClient = new TcpClient();
            ConnectedFSMS = activeFSMS;
            BackupFSMSDefined = userHasBackupFSMS;
            // Starting with empty strings makes the != "" checks treat the instance as having no
            // batch until a transaction is sent.
            BatchID = "";
            ModuleName = "";
        }

        public string BatchID
        {
            get { return _BatchID; }
            set { _BatchID = value; }
        }

        public string ModuleName
        {
            get { return _ModuleName; }
            set { _ModuleName = value; }
        }

        public FSMSServer ConnectedFSMS
        {
            get { return _ConnectedFSMS; }
            set { _ConnectedFSMS = value; }
        }



        public bool BackupFSMSDefined
        {
            get { return _BackupFSMSDefined; }
            set { _BackupFSMSDefined = value; }
        }



        /// <summary>
        /// Shared failure path for read errors and bad replies. It cancels any running batch first,
        /// then either fails over or only reports the problem together with the server IP.
        /// </summary>
        private void HandleCommuncationErrors(string message)
        {
            //Publication of event to cancel a batch
            if (BatchID != "")
            {
                _eventAggregator.GetEvent<BatchCancel>().Publish(BatchID);
            }


            if (BackupFSMSDefined && ModuleName == @"Shipping")
            {

                ChangeFSMSServer();
            }
            else
            {
                _eventAggregator.GetEvent<ShippingStatusUpdateEvent>().Publish(message + @": " + ConnectedFSMS.IP);
            }

        }




        /// <summary>
        /// Sends the transaction to the FSMS port and reads the reply, which is converted back to a transaction object.
        /// Returns false when the connection fails or the reply cannot be read.
        /// </summary>
        /// <param name="tranIn"></param>
        /// <param name="tranOut"></param>
        /// <returns></returns>
        public bool SendTransaction(FSMSTransaction tranIn, ref FSMSTransaction tranOut)
        {
            // status only feeds the stream-capability messages below. The return value comes from
            // sent, which stays true unless a path clears it.
            NetworkStatus status = new NetworkStatus(true, @"Success");
            bool sent = true;

            string strTran = tranIn.FSMSTransacation;

            // Log transacation
            LogTransacation.Log(TransacationType.Request, _logger, _eventAggregator, tranIn, @"PriraVik Ship Manager Server", PriraVik.Shipping.LormeVik.ModuleName.Name, ConnectedFSMS.IP);


            // Must be set before Connect, since a failed connection uses BatchID and ModuleName to
            // cancel the batch and choose failover.
            BatchID = tranIn.BatchGUID;

            ModuleName = tranIn.ModuleName;






            SendTransactionEvent STE = new SendTransactionEvent(true, strTran);

            // When Continue is false nothing is sent and tranOut is left as passed in. The method
            // still logs the cancellation and returns true.
            if (STE.Continue)
            {
                strTran = STE.TransacationString;

                try
                {
                    // A connection is opened only when none is marked open. When Connect returns
                    // false, it has already published the failure events and run any failover.
                    if (!socketConnected)
                    {
                        if (!Connect())
                        {
                            return false;
                        }
                    }

                    NetworkStream stream = tcpClient.GetStream();

                    if (stream.CanRead && stream.CanWrite)
                    {
                        TransactionProcessingTimePayload ProcessingTimeInfo = new TransactionProcessingTimePayload();
                        ProcessingTimeInfo.Engine = @"FSMS";
                        ProcessingTimeInfo.Gateway = ConnectedFSMS.IP;
                        ProcessingTimeInfo.TransactionName = @"Ship";


                        byte[] sendData = Encoding.UTF8.GetBytes(strTran);
                        stream.Write(sendData, 0, sendData.Length);

                        List<byte> _returnData = new List<byte>();
                        // Sized to the socket receive buffer and reused for each Read.
                        byte[] readData = new byte[tcpClient.ReceiveBufferSize];
                        int _timeout = ConnectedFSMS.TimeoutInMilliSeconds;

                        // Field 0 holds the transaction code. "035" matches ChildMeterRegistration
                        // in TransacationTypes and gets 600000 ms (ten minutes) instead of the
                        // server's timeout.
                        if (TransactionFunctions.GetField(strTran, @"0") == @"035")
                        {
                            _timeout = 600000;
                        }


                        try
                        {
                            do
                            {
                                // Each Read blocks up to the timeout. Reading goes on until the
                                // reply end marker has arrived or the server closes the stream.
                                stream.ReadTimeout = _timeout;

                                int bytesRead = stream.Read(readData, 0, readData.Length);
                                // Only the bytes this Read filled are kept, since the reused
                                // buffer may still hold bytes from an earlier read.
                                _returnData.AddRange(readData.Take(bytesRead));
                                // A zero-byte Read means the server closed the connection, so the
                                // loop stops even without the end marker.
                                if (bytesRead == 0) break;

                            } while (stream.DataAvailable || Encoding.ASCII.GetString(_returnData.ToArray()).IndexOf("99,\"\"") < 0);
                        }
                        catch (Exception)
                        {
                            // A read timeout or socket error ends here. The batch is canceled,
                            // failover or a status update runs, and the connection is closed
                            // before returning false.
                            HandleCommuncationErrors(@"Unable to read the reply stream from the FSMS");
                            Disconnect();
                            return false;
                        }

                        string strReplyTran = Encoding.ASCII.GetString(_returnData.ToArray());

                        //There can be lingering data that must be cleared
                        int intReplyEnd = strReplyTran.IndexOf("99,\"\"");
                        // Keeps the text up to and including the five-character end marker 99,"".
                        // With the marker at index 40, characters 0 to 44 remain. If the loop
                        // stopped without a marker, IndexOf gives -1 and only the first four
                        // characters remain, which the length check below rejects; a reply shorter
                        // than four characters makes Substring throw into the outer catch.
                        strReplyTran = strReplyTran.Substring(0, intReplyEnd + 5);

                        TransacationSentEventArgs TEA = new TransacationSentEventArgs();
                        TEA.InputTransaction = strTran;
                        TEA.OutputTransaction = strReplyTran;

                        // Anything under ten characters after trimming is treated as no valid
                        // reply.
                        if (strReplyTran.Length < 10)
                        {
                            HandleCommuncationErrors(@"Invalid reply from the FSMS");
                            Disconnect();
                            return false;
                        }

                        // tranOut is replaced only here, so every earlier failure leaves the
                        // caller's object untouched.
                        tranOut = new FSMSTransaction(strReplyTran);

                        ProcessingTimeInfo.EndTime = DateTime.Now;
                        _eventAggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(ProcessingTimeInfo);


                    }

                    else
                    {
                        // The stream cannot both read and write. Nothing is sent and a status is
                        // published and logged. Flow then falls through to the final log and
                        // Disconnect without canceling the batch.
                        sent = false;
                        if (stream.CanRead == false)
                        {
                            status = new NetworkStatus(false, @"Cannot read data from FSMS network stream.");
                            _eventAggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("Cannot read data from FSMS network stream.");
                            LogTransacation.Log(TransacationType.Response, _logger, _eventAggregator, status.Message, @"PriraVik Ship Manager Server", PriraVik.Shipping.LormeVik.ModuleName.Name, ConnectedFSMS.IP);
                        }
                        else if (stream.CanWrite == false)
                        {
                            status = new NetworkStatus(false, @"Cannot write data from FSMS network stream.");
                            _eventAggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("Cannot write data from FSMS network stream.");
                            LogTransacation.Log(TransacationType.Response, _logger, _eventAggregator, status.Message, @"PriraVik Ship Manager Server", PriraVik.Shipping.LormeVik.ModuleName.Name, ConnectedFSMS.IP);
                        }
                    }

                }
                catch (Exception exc)
                {
                    // Catches failures from GetStream, Write, trimming or reply parsing. The
                    // result becomes false and the exception text is logged and published; only
                    // the message prefix depends on which exception it was.
                    Debug.Print(@"SocketServer - SendTransaction: " + exc.Message);
                    sent = false;
                    LogTransacation.Log(TransacationType.Response, _logger, _eventAggregator, @"Exception: " + exc.Message.ToString(), @"PriraVik Ship Manager Server", PriraVik.Shipping.LormeVik.ModuleName.Name, ConnectedFSMS.IP);

                    if (exc.Message == @"A connect request was made on an already connected socket")
                    {
                        _eventAggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("SocketServer.SendTransaction: " + exc.Message);
                    }
                    else
                    {
                        _eventAggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("Send Transaction Exception: " + exc.Message.ToString());
                    }
                }



            }
            else
            {
                LogTransacation.Log(TransacationType.Response, _logger, _eventAggregator, @"Transaction was canceled from being sent by user event.", @"PriraVik Ship Manager Server", PriraVik.Shipping.LormeVik.ModuleName.Name, ConnectedFSMS.IP);
            }

            // Runs for every path that did not return early, so the logged response may be the
            // unchanged tranOut.
            LogTransacation.Log(TransacationType.Response, _logger, _eventAggregator, tranOut, @"PriraVik Ship Manager Server", PriraVik.Shipping.LormeVik.ModuleName.Name, ConnectedFSMS.IP);

            // Closing after each send means each transaction opens its own connection.
            Disconnect();
            return sent;
        }

        /// <summary>
        /// Switches the shared sender to its backup server and tells the user to retry there.
        /// </summary>
        private void ChangeFSMSServer()
        {
            try
            {
                var serverService = _container.Resolve<ICurrentSender>();

                // Display names are read before and after FailOverFSMSServer so the message can
                // name both servers.
                string PreviousFSMS = serverService.CurrentSender.ActiveFSMSServer.DisplayName;

                serverService.CurrentSender.FailOverFSMSServer();
                string NewFSMS = serverService.CurrentSender.ActiveFSMSServer.DisplayName;

                string strMessage = "";

                // Without a batch the user is sent back to the Ship button; with one, the batch
                // has to be re-run.
                if (BatchID == "")
                {
                    strMessage = @"The PriraVik Shipping Server `" + PreviousFSMS + @"` cannot be reached at this time. " +
                                            "\n\nClick Close, then click the Ship button to process on your secondary server `" + NewFSMS + @"`." +
                                            "\n\nPlease notify your administrator the your primary server may be offline.";
                }
                else
                {
                    strMessage = @"The PriraVik Shipping Server `" + PreviousFSMS + @"` cannot be reached at this time. " +
                                            "\n\nClick Close, then re-run the batch to process on your secondary server `" + NewFSMS + @"`." +
                                            "\n\nPlease notify your administrator the your primary server may be offline.";
                }


                Message msg = new Message() { Title = @"FSMS Failover", MessageContents = strMessage };
                _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);

                // ConnectedFSMS on this instance is not changed here, so this status names the IP
                // that failed.
                _eventAggregator.GetEvent<ShippingStatusUpdateEvent>().Publish(@"Failed to communicate with the FSMS: " + ConnectedFSMS.IP);

            }
            catch (Exception exc)
            {
                // Any failure while resolving the sender or failing over is shown to the user as
                // an FSMS Error message instead of propagating.
                Message msg = new Message() { Title = @"FSMS Error", MessageContents = exc.Message };
                _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }
        }

        /// <summary>
        /// Tests a socket connection to the connected FSMS. On failure the batch is canceled and,
        /// when a backup FSMS is defined, the server is failed over.
        /// </summary>
        /// <returns></returns>
        public bool Connect()
        {
            // With no server set, the method returns false without publishing any event.
            if (ConnectedFSMS == null) return false;

            bool success = false;

            success = TestConnection(ConnectedFSMS);

            if (success)
            {
                return true;
            }
            else
            {
                // A failed connection during a batch always publishes BatchCancel. The Batch
                // Canceled dialog appears only when no backup is defined.
                if (BatchID != "")
                {

                    _eventAggregator.GetEvent<BatchCancel>().Publish(BatchID);

                    if(!BackupFSMSDefined)
                    {
                        Message msg = new Message();
                        msg.Title = @"Batch Canceled";
                        msg.MessageContents = @"Failed to communicate with the FSMS";
                        _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                    }
                }


                // Failover needs both a backup and module Shipping. The failure status below is
                // published either way.
                if (BackupFSMSDefined && ModuleName == @"Shipping")
                {
                    ChangeFSMSServer();
                }

                _eventAggregator.GetEvent<ShippingStatusUpdateEvent>().Publish(@"Failed to communicate with the FSMS: " + ConnectedFSMS.IP);
                return false;
            }




        }

        /// <summary>
        /// A missing or already-closed client counts as success. socketConnected is cleared only
        /// when a connected client is actually closed.
        /// </summary>
        public bool Disconnect()
        {
            try
            {

                if (tcpClient == null || tcpClient.Connected == false)
                {
                    return true;
                }

                tcpClient.Close();
                socketConnected = false;

                return true;
            }

            catch (Exception exc)
            {
                Debug.Print(@"SocketServer - Disconnect: " + exc.Message);
                return false;
            }

        }

        /// <summary>
        /// Opens a new connection to s within the timeout. On success it returns true and marks the
        /// socket connected; otherwise it publishes the error text and returns false.
        /// </summary>
        private bool TestConnection(FSMSServer s)
        {
            bool isConnectEstablished = false;

            try
            {


                // Any previous client is closed first, because a new TcpClient is created below
                // for every attempt.
                Disconnect();

                tcpClient = new TcpClient();
                tcpClient.SendTimeout = ConnectedFSMS.TimeoutInMilliSeconds;


                // Waiting on the BeginConnect handle bounds the connect time by TimeoutInSeconds,
                // which a plain Connect call cannot do.
                IAsyncResult asyncResult = tcpClient.BeginConnect(s.IP, s.Port, null, null);
                isConnectEstablished = asyncResult.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(ConnectedFSMS.TimeoutInSeconds));
                if (!isConnectEstablished)
                {
                    throw new TimeoutException(@"Failed to connect to the FSMS");
                }

                // EndConnect completes the attempt and throws if the connection was refused or
                // failed, which lands in the catch.
                tcpClient.EndConnect(asyncResult);


                ConnectedFSMS = s;
                socketConnected = true;

                isConnectEstablished = true;

            }
            catch (Exception exc)
            {
                Debug.Print(@"FSMTransFunctions -Test Connection: " + exc.Message);
                // The exception text, including the TimeoutException message, is published as the
                // shipping status.
                _eventAggregator.GetEvent<ShippingStatusUpdateEvent>().Publish(exc.Message);
                isConnectEstablished = false;
            }

            return isConnectEstablished;

        }
    }
}
