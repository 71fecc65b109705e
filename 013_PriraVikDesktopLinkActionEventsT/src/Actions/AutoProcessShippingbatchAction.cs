/*
 * Starts a tracking batch run from an action event that carries BatchAutoProcessSettings. The
 * input is either a file moved out of a fixed path or a watch folder into the output folder, or
 * the XML of the settings' Parameters. ApplyAction first checks on the UI dispatcher that the
 * tracking view model is active, then publishes events to the tracking UI and a BatchRunEvent. A
 * shared ITrackingAutoProcessFlag from the container blocks overlapping runs. ApplyAction sets it
 * before publishing the run, and Complete clears it when a BatchComplete event carries the current
 * job ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure;
using System.Xml.Serialization;
using System.IO;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;

using PriraVik.Desktop.Tracking.Events;
using PriraVik.Desktop.Link.ActionEvents.Tracking.Models;
using System.Windows;


namespace PriraVik.Desktop.Link.ActionEvents.Tracking.Actions
{
    /// <summary>
    /// Uses the container for every service it needs, and resolves them on each call rather than
    /// caching them.
    /// </summary>
    public class AutoProcessShippingBatchAction : IAction
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;
        /// <summary>
        /// View model name passed to GetActiveViewModel; the lookup completing without an exception
        /// is what counts as tracking being open.
        /// </summary>
        private string vmName = "PriraVik.Desktop.Tracking.ViewModels.TrackingViewModel";
        /// <summary>
        /// Written by the dispatcher callback in CheckTrackingOpen and read by ApplyAction only
        /// after _CheckingTrackingStatus goes back to false.
        /// </summary>
        private bool _TrackingOpen = false;
        private bool _CheckingTrackingStatus = false;
        /// <summary>
        /// Job ID of the latest run; Complete compares incoming completions against it.
        /// </summary>
        private string _uniqueId = "";

        public AutoProcessShippingBatchAction(IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Subscribing in the constructor lets Complete see every BatchComplete for the life of
            // this instance.
            _EventAggregator.GetEvent<BatchComplete>().Subscribe(Complete);
        }

        /// <summary>
        /// Queues the check on the UI dispatcher and returns at once, so the caller must poll
        /// _CheckingTrackingStatus before reading _TrackingOpen.
        /// </summary>
        private void CheckTrackingOpen()
        {
            // Set before BeginInvoke so the caller's wait loop cannot see false before the queued
            // check has run.
            _CheckingTrackingStatus = true;

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var s = "";
                try
                {
                    IApplicationCommands _ApplicationCommands = _Container.Resolve<IApplicationCommands>();
                    _ApplicationCommands.GetActiveViewModel(vmName);
                    _TrackingOpen = true;
                }
                catch (Exception e)
                {
                    s = e.Message.ToString();

                    _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload
                    {
                        Color = System.Windows.Media.Colors.Red,
                        Text = "Auto-Batch failed due to the tracking module being closed.",
                    });

                    _EventAggregator.GetEvent<QuickLinksOpen>().Publish("AutoBatchError");

                    _TrackingOpen = false;
                }
                // Cleared on both paths, which releases the wait loop in ApplyAction.
                _CheckingTrackingStatus = false;

            }));

        }

        private void Complete(BatchCompleteEventArgs ar)
        {
            // Only a completion carrying the current ID clears the flag; other jobs' completions
            // leave it set.
            if (ar.JobID == _uniqueId)
            {
                ITrackingAutoProcessFlag af = _Container.Resolve<ITrackingAutoProcessFlag>();
                af.ProcessingShipments = false;
            }
        }

        private void LogError(string s)
        {
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(s, ModuleName.Name, Priority.High, (int)ErrorLogID.AutoProcessBatchAction,
                    TraceEventType.Error);
            }
        }

        /// <summary>
        /// Returns the wizard engine only when the selected integration is a wizard; a failed
        /// resolve also yields null.
        /// </summary>
        private IIntegrationWizardEngine Wizard
        {
            get
            {
                try
                {
                    PriraVik.Client.Infrastructure.Integration.ISelectedIntegration sel = _Container.Resolve<PriraVik.Client.Infrastructure.Integration.ISelectedIntegration>();

                    if (sel.IsWizard == true)
                        return _Container.Resolve<IIntegrationWizardEngine>();
                }
                catch (Exception ) { }
                return null;
            }
        }

        /// <summary>
        /// Returns the full new path, or "" when the file does not exist or any step throws (the
        /// error is logged).
        /// </summary>
        private string moveFile(string file, string outputFolder)
        {
            try
            {
                if (!Directory.Exists(outputFolder))
                    Directory.CreateDirectory(outputFolder);

                if (File.Exists(file))
                {
                    string s = Path.GetFileName(file);

                    // Prefixes a timestamp, so a file named orders.csv becomes
                    // yyyyMMdd_HHmmss_fffff_orders.csv, keeping separate moves of the same name
                    // apart.
                    s =DateTime.Now.ToString("yyyyMMdd_HHmmss_fffff") + "_" + s;
                    s = outputFolder + "\\" + s;

                    File.Move(file, s);

                    return s;
                }
            }
            catch (Exception e)
            {
                this.LogError("Error moving file `" + file + "` for batch to `" + outputFolder + "` ex: " + e.Message);
            }

            return "";
        }

        public void ApplyAction(ref Dictionary<string, object> Values, object st)
        {
            // Returns without doing anything when settings are missing, a run is already flagged,
            // or tracking is not open.
            if (st == null) return;

            ITrackingAutoProcessFlag af = _Container.Resolve<ITrackingAutoProcessFlag>();

            if (af.ProcessingShipments == true)
                return;

            // Built from the date alone, so every run on the same day shares one ID, of the form
            // AutoBatchProcess_yyyy_MM_dd.
            _uniqueId = "AutoBatchProcess_" + DateTime.Now.ToString("yyyy_MM_dd");

            CheckTrackingOpen();

            // Blocks the calling thread in 50 ms steps until the dispatcher callback has finished.
            while( _CheckingTrackingStatus == true)
                System.Threading.Thread.Sleep(50);

            if( _TrackingOpen == false)
                return;

            string file = "";

            // An exact runtime type match; a subclass of BatchAutoProcessSettings would not pass.
            if (st.GetType() == this.SettingType)
            {
                BatchAutoProcessSettings bs = (BatchAutoProcessSettings)st;

                var sel = _Container.Resolve<PriraVik.Client.Infrastructure.Integration.ISelectedIntegration>();
                var Scripts = _Container.Resolve<ISavedScriptsAndTranslationService>();
                var shipment = Values.FirstOrDefault(k => k.Key == "Object").Value;

                // In file mode the batch input is the path of the moved file; otherwise it is an
                // XML string.
                if (bs.FileBasedBatch)
                {
                    //Validate output folder
                    if (bs.OutputFolder == null || bs.OutputFolder.Trim() == "")
                    {
                        this.LogError("Auto Process batch output folder is null.");
                        return;
                    }
                    //make dir if not there
                    if (!Directory.Exists(bs.OutputFolder))
                    {
                        this.LogError("Creating output folder");
                        try
                        {
                            Directory.CreateDirectory(bs.OutputFolder);
                        }
                        catch (Exception e)
                        {
                            this.LogError("Error creating output folder for batch. `" + bs.OutputFolder + "`");
                            return;
                        }
                    }

                    // A non-blank DefaultFileName takes priority over the watch folder.
                    if (bs.SingleFile == true)
                    {
                        if (File.Exists(bs.DefaultFileName))
                        {
                            file = this.moveFile(bs.DefaultFileName, bs.OutputFolder);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        // Only the first file returned is taken per call; any others stay for
                        // later calls.
                        var list = Directory.GetFiles(bs.WatchFolder).ToList();

                        if (list.Count > 0)
                        {
                            file = this.moveFile(list[0], bs.OutputFolder);
                        }
                        else
                        {
                            return;
                        }
                    }

                    // A failed move leaves file as "" and stops here, before the processing flag
                    // is set.
                    if (file == "")
                        return;
                }
                else
                {
                    // Parameters are serialized as XML and passed in FileName; when Parameters is
                    // null, FileName is "".
                    if (bs.Parameters != null)
                    {
                        StringBuilder sb = new StringBuilder();

                        using (StringWriter sw = new StringWriter(sb))
                        {
                            XmlSerializer xs = new XmlSerializer(bs.Parameters.GetType());

                            xs.Serialize(sw, bs.Parameters);
                        }

                        file = sb.ToString();
                    }
                }

                // These tracking UI events are queued to the dispatcher rather than published on
                // the calling thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    //send the running batch to tracking
                    this._EventAggregator.GetEvent<AddAutoBatchEvent>().Publish("AddAutoBatch");
                    this._EventAggregator.GetEvent<SetBatchProcessingIDEvent>().Publish(_uniqueId);
                    this._EventAggregator.GetEvent<BatchMaxRecordCount>().Publish(bs.MaxDisplayedRecordCount);
                }));

                BatchRunEventArgs args = new BatchRunEventArgs();

                // Mappings come from the wizard engine by ParentID, and the batch type GUID is
                // copied from their import mapping type.
                args.WizardMappings = _Container.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(bs.ParentID);

                args.BatchTypeGUID = args.WizardMappings.ImportMappingTypeGUID;
                args.UniqueJOBId = _uniqueId;
                args.FileName = file;

                //SET THE FLAG
                af.ProcessingShipments = true;

                _EventAggregator.GetEvent<BatchRunEvent>().Publish(args);

                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload
                    {
                        Color = System.Windows.Media.Colors.Red,
                        Text = "Processing tracking auto-batch: " + file + "  id: " +
                        _uniqueId
                    })));
            }
            
        }

        /// <summary>
        /// Type of the popup view model used to edit this action's settings.
        /// </summary>
        public Type ControlForEditing
        {
            get { return typeof(Link.ActionEvents.Tracking.ViewModels.TrackingAutoBatchActionPopupViewModel); }
        }

        public string Description
        {
            get { return "Batch Tracking Auto Process"; }
        }

        public Type ObjectType
        {
            get { return typeof(string); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }

        /// <summary>
        /// The type that ApplyAction checks its settings object against.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(BatchAutoProcessSettings); }
        }
    }

    /// <summary>
    /// Serializable settings for one auto batch. IDs default to -1, strings to blank, Parameters to
    /// an empty list, and the displayed record limit to 100.
    /// </summary>
    [Serializable()]
    public class BatchAutoProcessSettings
    {
        public BatchAutoProcessSettings()
        {
            this.ParentID = -1;
            this.BatchID = -1;
            this.DefaultFileName = "";
            this.WatchFolder = "";
            this.OutputFolder = "";
            this.FileBasedBatch = false;
            this.UniqueID = "";
            this.Parameters = new List<KeyValue>();
            this.MaxDisplayedRecordCount = 100;
        }

        public int BatchID { get; set; }
        public int ParentID { get; set; }
        public string DefaultFileName { get; set; }
        public string WatchFolder { get; set; }
        public string OutputFolder { get; set; }
        public bool FileBasedBatch { get; set; }
        public List<PriraVik.Desktop.Link.ActionEvents.Tracking.Models.KeyValue> Parameters { get; set; }
        public int MaxDisplayedRecordCount { get; set; }

        /// <summary>
        /// True only when DefaultFileName holds non-whitespace text; this selects single-file mode
        /// in ApplyAction.
        /// </summary>
        public bool SingleFile
        {
            get
            {
                if (this.DefaultFileName == null || this.DefaultFileName.Trim() == "")
                    return false;
                return true;
            }
        }

        /// <summary>
        /// True only when WatchFolder holds non-whitespace text.
        /// </summary>
        public bool Folder
        {
            get
            {
                if (this.WatchFolder == null || this.WatchFolder.Trim() == "")
                    return false;
                return true;
            }
        }

        public string UniqueID { get; set; }
    }
}
