/*
 * Runs batches of shipment tracking requests and SPOD letter downloads in parallel on the thread
 * pool, one task per input item, and gathers the replies into a shared list. Each processor
 * resolves its provider from the transaction store in its constructor, so it cannot be built
 * without one. StartProcessing saves the pool's maximum thread counts and changes the worker
 * maximum. It then starts every task against a fresh cancellation source, blocks until all have
 * ended and restores the saved maximums. Cancel has an effect only after StartProcessing has
 * created that source. The start and completion events are raised from the worker tasks, and the
 * SPOD path can finally merge the saved PDF letters into one file.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;

using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.Desktop.Tracking.Models;             

namespace PriraVik.Desktop.Tracking.ViewModels
{
    /// <summary>
    /// Downloads SPOD letters for a set of shipments, saves each non-empty letter as a PDF in a
    /// target folder and can merge all PDFs in that folder afterwards.
    /// </summary>
    public class ThreadedSPOD
    {
        IEventAggregator _eventaggregator;
        IUnityContainer _container;
        ILogger _logger;
        IDownloadSPOD _track;
        TrackingData[] _Data;
        /// <summary>
        /// A new list is created at each StartProcessing call, and the worker tasks fill it under a
        /// lock on the list itself, so entries follow completion order, not input order.
        /// </summary>
        public List<SPODReply> results { get; private set; }
        CancellationTokenSource _cancelSource;
        /// <summary>
        /// Both events are raised on pool threads with a new object as sender, so a handler that
        /// touches the UI has to marshal to the UI thread itself.
        /// </summary>
        public event EventHandler<TrackCompletedEventArgs> TrackingCompleted;
        public event EventHandler<TrackCompletedEventArgs> TrackingStarted;
        public int NumberOfThreads {get;set;}

        /// <summary>
        /// The two null checks turn a missing transaction store or a missing download provider into
        /// an exception at construction, so later calls use _track without checking it.
        /// </summary>
        public ThreadedSPOD(IEventAggregator events, IUnityContainer container, ILogger logging, int NoThreads)
        {
            NumberOfThreads = NoThreads;
            _eventaggregator = events;
            _container = container;
            _logger = logging;

            var transactionStore = _container.Resolve<ITransactionStore>();
            if (transactionStore == null)
            {
                var ex = new Exception("The Transaction Store is missing, please verify the module is in the framework.");
                throw ex;
            }

            _track = (IDownloadSPOD)transactionStore.ResolveTransacationProvider(typeof(IDownloadSPOD));
            if (_track == null)
            {
                var ex = new Exception("The tracking module is missing, please verify the module is in the framework.");
                throw ex;
            }
        }

        /// <summary>
        /// Signals the token given to the tasks; tasks not yet started are skipped, while a task
        /// already running finishes its work because the task body never reads the token.
        /// </summary>
        public void Cancel()
        {
            if (_cancelSource!=null)
                _cancelSource.Cancel();
        }

        /// <summary>
        /// Blocks the caller until every item has been processed or cancelled. path is joined to
        /// the tracking number by plain string concatenation, so it needs a trailing directory
        /// separator: for path "...\Out\" and number 123 the letter goes to "...\Out\123.PDF".
        /// </summary>
        public void StartProcessing(SPODData[] data, string path, WSSettings webServieSettings, bool consolidate)
        {   
            results = new List<SPODReply>();
            _cancelSource = new CancellationTokenSource();
            CancellationToken ct = _cancelSource.Token;

            int minCompPortThreads;
            int minIOCompPortThreads;

            // The current maximums (not minimums, whatever the variable names say) are saved here
            // so the last SetMaxThreads can restore them.
            ThreadPool.GetMaxThreads(out minCompPortThreads, out minIOCompPortThreads);
            // The pool's worker cap is set to NumberOfThreads for the whole process while this
            // runs, which throttles every other pool user too; the I/O cap is kept. SetMaxThreads
            // returns false without changing anything if a value is below the minimum thread
            // count.
            ThreadPool.SetMaxThreads(NumberOfThreads, minIOCompPortThreads);

            try
            {   
                // All tasks are created before WaitAll. If the token is already cancelled,
                // StartNew returns tasks that never run, WaitAll then throws and the outer catch
                // absorbs it.
                var tasks = Enumerable.Range(0, data.Length).Select(i => Task.Factory.StartNew(() =>
                {
                    SPODRequest sr = new SPODRequest();
                    sr.ShipDate = data[i].ShipDate;
                    sr.ShipmentAccountorSPODGroupNumber = data[i].SPODGroup;
                    sr.TrackingNumber = data[i].TrackingNumber;
                    sr.UniqueIdentifier = data[i].UniqueID;
                    SPODReply trackReply;

                    // The null check avoids a NullReferenceException when nothing has subscribed.
                    if (TrackingStarted != null)
                    {
                        TrackCompletedEventArgs complete = new TrackCompletedEventArgs(sr.TrackingNumber);
                        TrackingStarted(new object(), complete);
                    }
                    {
                        // The download runs synchronously on the pool thread. A null reply adds
                        // nothing to results, but TrackingCompleted is still raised below.
                        trackReply = _track.Download(sr, _container, _logger, _eventaggregator, webServieSettings, "");
                        if (trackReply != null)
                        {
                            string p = path + sr.TrackingNumber + ".PDF";
                            // An empty tracking number on the reply is filled from the request, so
                            // every stored reply can be matched to its shipment.
                            if (trackReply.TrackingNumber == "")
                                trackReply.TrackingNumber = sr.TrackingNumber;

                            if (trackReply.Letter != null && trackReply.Letter.Length > 0)  //write out the file
                            {
                                // An existing file with the same name is deleted first so the
                                // letter replaces it. If the delete throws, for instance because
                                // the file is open, the loop below picks the first free numbered
                                // name instead.
                                try
                                {
                                    //more info on thread processing with IO can be found at...
                                    //http://support.microsoft.com/kb/555895

                                    if (System.IO.File.Exists(p))
                                    {
                                        try
                                        {
                                            System.IO.File.Delete(p);
                                        }
                                        catch (Exception e)
                                        {
                                            // Dropping the last four characters removes ".PDF".
                                            // For example, if "123.PDF" cannot be deleted and
                                            // "123_1.PDF" already exists, the letter is written to
                                            // "123_2.PDF".
                                            string filename = p.Substring(0, p.Length - 4);
                                            int i2 = 0;

                                            while (System.IO.File.Exists(p))
                                            {
                                                i2++;
                                                p = filename + "_" + i2.ToString() + ".PDF";
                                            }
                                        }
                                    }

                                    // After a successful write the bytes are removed from the
                                    // reply and replaced by the file path, so results holds paths
                                    // rather than letter contents.
                                    System.IO.File.WriteAllBytes(p, trackReply.Letter);
                                    trackReply.Letter = new byte[0];
                                    trackReply.Path = p;
                                }
                                catch (Exception e)
                                {
                                    // A write failure is recorded on the reply instead of being
                                    // thrown, so the reply is still added to results and the other
                                    // tasks continue.
                                    trackReply.Message += "\nError saving SPOD Letter: " + e.Message.ToString();
                                    trackReply.Error = true;
                                }

                                try
                                {
                                    // This runs even when the write above failed, and any
                                    // exception from the permission change is ignored.
                                    FileIOSecurity.AdjustReadWriteFile(p);   //over-ride so we can see the file, why? if our user is Administrator he'd be Administrator: R/W access, not Authenticated Users: the group most likely associated with this running process
                                }
                                catch (Exception) { }
                            }

                            // Tasks run concurrently and List is not thread-safe, so every Add
                            // goes through this lock.
                            lock (results)
                            {
                                results.Add(trackReply);
                            }
                        }

                        if (TrackingCompleted != null)
                        {
                            TrackCompletedEventArgs complete = new TrackCompletedEventArgs(sr.TrackingNumber);
                            TrackingCompleted(new object(), complete);
                        }
                    }

                }, ct)).ToArray();

                // WaitAll throws an AggregateException if any task faulted or was cancelled. The
                // catch below then swallows it and consolidation is skipped.
                Task.WaitAll(tasks);    //wait on all the track calls to complete before we leave!

                if (consolidate)
                {
                    // Consolidation starts only after every task has finished, so all letters of
                    // this batch are already on disk.
                    ConsolidateSPODs(path);
                }
            }
            catch (Exception e)
            {
                //this is a form of mass cancel if the user is on an thread calling the GUI
                //do nothing
            }

            // This runs after a catch that absorbs every exception, so the saved maximums are
            // restored on both successful and failed runs.
            ThreadPool.SetMaxThreads(minCompPortThreads, minIOCompPortThreads);  //set the threadpool back to what it was
        }

        /// <summary>
        /// Copies every page of every PDF in the folder into one new document, named after the
        /// folder and saved inside it; for a folder named Out the result is Out.pdf in Out. If the
        /// folder does not exist, the method returns without doing anything.
        /// </summary>
        private void ConsolidateSPODs(string path)
        {
            if (!System.IO.Directory.Exists(path))
                return;

            // The pattern matches every PDF in the folder, not only those written by the current
            // batch.
            string[] files = System.IO.Directory.GetFiles(path, "*.pdf");
            // DirectoryInfo.Name yields the last folder name, which becomes the merged file's
            // name.
            string full = System.IO.Path.Combine(path, new System.IO.DirectoryInfo(path).Name + ".pdf");

            using (PdfSharp.Pdf.PdfDocument outputDocument = new PdfSharp.Pdf.PdfDocument())
            {
                foreach (string fileName in files)
                {
                    // PdfSharp requires Import mode before pages can be copied into another
                    // document. Each input document is disposed once its pages have been added.
                    using (PdfSharp.Pdf.PdfDocument inputDocument = PdfSharp.Pdf.IO.PdfReader.Open(fileName, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                    {
                        for (int idx = 0; idx < inputDocument.PageCount; idx++)
                        {
                            outputDocument.AddPage(inputDocument.Pages[idx]);
                        }
                    }
                }

                outputDocument.Save(full);
            }
        }



    }

    /// <summary>
    /// Input for one SPOD download. The constructor sets every string to empty and leaves ShipDate
    /// null, so unset fields are sent as empty values rather than null.
    /// </summary>
    public class SPODData
    {
        public string TrackingNumber;

        public DateTime? ShipDate { get; set; }

        public string SPODGroup { get; set; }

        public string UniqueID { get; set; }

        public SPODData()
        {
            TrackingNumber = "";
            ShipDate = null;
            SPODGroup = "";
            UniqueID = "";
        }
    }





    /// <summary>
    /// Tracks a set of shipments in parallel and collects every reply, tagging each reply with the
    /// Index of its input item.
    /// </summary>
    public class ThreadedTracking
    {
        IEventAggregator _eventaggregator;
        IUnityContainer _container;
        ILogger _logger;
        ITrackShipment _track;
        TrackingData[] _Data;
        /// <summary>
        /// A new list is created for each run and filled under a lock in completion order; one
        /// request can add several replies or none.
        /// </summary>
        public List<TrackReply> results { get; private set; }
        CancellationTokenSource _cancelSource;
        public event EventHandler<TrackCompletedEventArgs> TrackingCompleted;
        public event EventHandler<TrackCompletedEventArgs> TrackingStarted;
        public int NumberOfThreads { get; set; }

        public ThreadedTracking(IEventAggregator events, IUnityContainer container, ILogger logging, int NoThreads)
        {
            NumberOfThreads = NoThreads;
            _eventaggregator = events;
            _container = container;
            _logger = logging;

            var transactionStore = _container.Resolve<ITransactionStore>();
            if (transactionStore == null)
            {
                var ex = new Exception("The Transaction Store is missing, please verify the module is in the framework.");
                throw ex;
            }

            _track = (ITrackShipment)transactionStore.ResolveTransacationProvider(typeof(ITrackShipment));
            if (_track == null)
            {
                var ex = new Exception("The tracking module is missing, please verify the module is in the framework.");
                throw ex;
            }
        }

        public void Cancel()
        {
            if (_cancelSource != null)
                _cancelSource.Cancel();
        }

        /// <summary>
        /// Blocks until every item is done. results can hold more or fewer entries than data,
        /// because a request may return several replies or none.
        /// </summary>
        public void StartProcessing(TrackingData[] data, WSSettings webServieSettings)
        {
            results = new List<TrackReply>();
            _cancelSource = new CancellationTokenSource();
            CancellationToken ct = _cancelSource.Token;

            int minCompPortThreads;
            int minIOCompPortThreads;

            ThreadPool.GetMaxThreads(out minCompPortThreads, out minIOCompPortThreads);

            // Here the worker maximum is only ever raised. For example, with a current maximum of
            // 1000 and NumberOfThreads of 10 the pool is left unchanged.
            if (minCompPortThreads < NumberOfThreads)   //lest normal operations slow to a crawl then bump up the number of threads!
            {
                ThreadPool.SetMaxThreads(NumberOfThreads, minIOCompPortThreads);
            }

            try
            {                
                var tasks = Enumerable.Range(0, data.Length).Select(i => Task.Factory.StartNew(() => 
                {                                      
                   TrackRequest tr = new TrackRequest();
                    tr.DayRange = data[i].DayRange;
                    tr.DetailScans = data[i].DetailScans;
                    tr.Identifier = data[i].Identifier;
                    tr.ShipmentAccount = data[i].AccountNumber;
                    tr.IdentifierType = data[i].IdentifierType;

                    tr.DestinationCountry = data[i].CountryCode;
                    tr.DestinationZip = data[i].PostalCode;
                    // The destination counts as supplied only when neither the country nor the
                    // postal code equals the empty string. With the TrackingData defaults both are
                    // empty, so the flag is not set here.
                    if (data[i].CountryCode != "" && data[i].PostalCode != "")
                        tr.DestinationAddressSupplied = true;

                    // The ship date is copied only when present, together with the flag telling
                    // the request that a date was given.
                    if (data[i].ShipDate.HasValue)
                    {
                        tr.ShipDateSupplied = true;
                        tr.ShipDate = data[i].ShipDate.Value;
                    }                    

                    List<TrackReply> trackReplies;

                    if (TrackingStarted != null)
                    {
                        TrackCompletedEventArgs complete = new TrackCompletedEventArgs(tr.Identifier);
                        TrackingStarted(new object(), complete);
                    }

                    trackReplies = _track.Track(tr, _container, _logger, _eventaggregator, webServieSettings, "");
                    if (trackReplies != null)
                    {                                                
                        foreach(TrackReply rep in trackReplies)
                        {
                            // Replies arrive in completion order, so the Index copied from the
                            // input is what relates each reply to its input row.
                            rep.Index = data[i].Index;                            
                        }

                        lock (results)
                        {
                            results.AddRange(trackReplies);
                        }
                    }
                    else if (trackReplies == null)
                    {
                        // When the first call returns null, the same request is sent once more. A
                        // second null leaves nothing in results for this item, though
                        // TrackingCompleted is still raised.
                        trackReplies = _track.Track(tr, _container, _logger, _eventaggregator, webServieSettings, "");
                        if (trackReplies != null)
                        {
                            foreach (TrackReply rep in trackReplies)
                            {
                                rep.Index = data[i].Index;
                            }

                            lock (results)
                            {
                                results.AddRange(trackReplies);
                            }
                        }
                    }
                    
                    if (TrackingCompleted != null)
                    {
                        TrackCompletedEventArgs complete = new TrackCompletedEventArgs(tr.Identifier);
                        TrackingCompleted(new object(), complete);
                    }

                }, _cancelSource.Token)).ToArray();

                // As in the SPOD run, a faulted or cancelled task makes WaitAll throw. The catch
                // keeps only the message, in a local variable, and discards it.
                Task.WaitAll(tasks);    //wait on all the track calls to complete before we leave!
            }
            catch (Exception ex)
            {
                //this is a form of mass cancel if the user is on an thread calling the GUI
                //do nothing, or log a message
                string s = ex.Message.ToString();
            }

            try
            {
                // The restore is wrapped on its own so that a failure here cannot escape
                // StartProcessing. It runs even when the maximums were not changed above.
                ThreadPool.SetMaxThreads(minCompPortThreads, minIOCompPortThreads);  //set the threadpool back to what it was
            }
            catch(Exception ex)
            {
                string s3 = ex.Message.ToString();
            }
        }
    }

    /// <summary>
    /// Input for one tracking request. The defaults are the Express type, a 15-day range, no detail
    /// scans, no ship date and empty strings, so a caller that sets only Identifier sends an
    /// Express request over 15 days.
    /// </summary>
    public class TrackingData
    {
        public TrackingTypes IdentifierType { get; set; }
        public string Identifier { get; set; }
        public DateTime? ShipDate { get; set; }
        public string AccountNumber { get; set; }

        public bool DetailScans { get; set; }

        public int DayRange { get; set; }

        /// <summary>
        /// Copied onto every reply produced for this item so the caller can match replies to its
        /// input.
        /// </summary>
        public int Index { get; set; }

        public string PostalCode { get; set; }
        public string CountryCode { get; set; }

        public TrackingData()
        {
            Identifier = "";
            IdentifierType = TrackingTypes.Express;
            ShipDate = null;
            AccountNumber = "";
            DetailScans = false;
            DayRange = 15;
            Index = 0;
            CountryCode = "";
            PostalCode = "";
        }
    }

    /// <summary>
    /// Carries the identifier being processed; the same type serves both the started and the
    /// completed event.
    /// </summary>
    public class TrackCompletedEventArgs : EventArgs
    {
        public string TrackingNumber { get; set; }

        public TrackCompletedEventArgs(string s)
        {
            TrackingNumber = s;
        }
    }


}
