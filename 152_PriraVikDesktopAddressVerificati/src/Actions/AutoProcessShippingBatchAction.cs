/*
 * Runs an automated address-checker batch through the IAction contract. ApplyAction takes a
 * BatchAutoProcessSettings object and first checks, on the UI dispatcher, that the checker's main
 * view model can be reached. It then picks an input, which is either a file moved out of a folder
 * or the settings' parameters serialized as XML, and publishes a BatchRunEvent. An
 * IBatchProcessingFlag resolved from the container allows only one run at a time: ApplyAction sets
 * it just before publishing, and Complete clears it when a BatchComplete event carries the same
 * job id. _uniqueId and the two tracking fields are shared between ApplyAction and the dispatcher
 * callbacks.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.AddressVerification.Batch.Events;
using PriraVik.Desktop.AddressVerification.Batch.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PriraVik.Desktop.AddressVerification.Batch.Actions
{
    public class AutoProcessShippingBatchAction : IAction
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// _CheckingTrackingStatus is the handshake between the dispatcher callback in
        /// CheckTrackingOpen and the polling loop in ApplyAction, and _TrackingOpen carries the
        /// callback's answer back.
        /// </summary>
        bool _TrackingOpen = false; bool _CheckingTrackingStatus = false;

        /// <summary>
        /// Job id of the latest run; Complete compares the job id of each incoming BatchComplete
        /// against it.
        /// </summary>
        string _uniqueId = "";
        /// <summary>
        /// Name passed to GetActiveViewModel to test whether the checker's main view model is
        /// available.
        /// </summary>
        private string vmName = "PriraVik.Desktop.AddressVerification.Batch.ViewModels.MainViewModel";

        public AutoProcessShippingBatchAction(IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Every completed batch reaches Complete from now on, but only one whose job id
            // matches releases the processing flag.
            _EventAggregator.GetEvent<BatchComplete>().Subscribe(Complete);
        }

        private void CheckTrackingOpen()
        {
            // Set before the callback is queued so that the wait loop in ApplyAction cannot see
            // false and continue before the check has run.
            _CheckingTrackingStatus = true;
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                string msg = "";
                try
                {
                    // The returned view model is not examined; the check rests only on whether
                    // this call throws, and any exception is read as the checker module being
                    // closed.
                    var commands = _Container.Resolve<IApplicationCommands>();
                    var activeVM = commands.GetActiveViewModel(vmName);
                    _TrackingOpen = true;

                }
                catch (Exception e)
                {
                    msg = e.Message.ToString();
                    _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload()
                    {


                        Color = System.Windows.Media.Colors.Red,
                        Text = "Auto-Batch failed due to the batch address checker module being closed.",
                    });
                    _EventAggregator.GetEvent<QuickLinksOpen>().Publish("AutoBatchError");
                    _TrackingOpen = false;
                }
                // Cleared after either branch, which releases the polling loop in ApplyAction.
                _CheckingTrackingStatus = false;
            }));
        }


        private void Complete(BatchCompleteEventArgs ar)
        {
            // Batches started elsewhere carry other job ids and leave the flag untouched.
            if (ar.JobID == _uniqueId)
            {
                var flag = _Container.Resolve<IBatchProcessingFlag>();
                flag.ProcessingAddresses = false;
            }
        }

        private void LogError(string s)
        {
            // Messages are dropped silently when no logger is injected or logging is turned off.
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(s, "Batch Address Checker", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 56, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);

            }
        }

        /// <summary>
        /// Yields the wizard engine only when the selected integration reports IsWizard; a
        /// non-wizard selection or any resolve failure gives null.
        /// </summary>
        private IIntegrationWizardEngine Wizard
        {
            get
            {
                var isWizard = false;
                try
                {
                    var selectedEngine = _Container.Resolve<ISelectedIntegration>();
                    if (selectedEngine.IsWizard)
                    {
                        isWizard = true;
                    }

                    if (isWizard)
                    {
                        return _Container.Resolve<IIntegrationWizardEngine>();
                    }
                }
                catch (Exception) { }
                return null;
            }
        }

        /// <summary>
        /// Moves a file into outputFolder under a timestamped name and returns the new path, or an
        /// empty string when the file does not exist or the move throws, in which case the error is
        /// logged. Example: orders.csv moved at 14:05:09.12345 becomes the yyyyMMdd date followed
        /// by _140509_12345_orders.csv, so inputs that share a name get distinct targets.
        /// </summary>
        private string moveFile(string file, string outputFolder)
        {
            try
            {
                if (!Directory.Exists(outputFolder)) Directory.CreateDirectory(outputFolder);

                if (File.Exists(file))
                {
                    var fileName = Path.GetFileName(file);

                    fileName = DateTime.Now.ToString("yyyyMMdd_HHmmss_fffff") + "_" + fileName;
                    fileName = outputFolder + "\\" + fileName;
                    File.Move(file, fileName);

                    return fileName;
                }
            }
            catch (Exception e)
            {
                LogError("Error moving file `" + file + "` for batch to `" + outputFolder + "` ex: " + e.Message);
            }
            return "";
        }

        /// <summary>
        /// Returns early without touching the flag when st is null, when a batch is already
        /// running, when the checker module is closed, when st is not exactly
        /// BatchAutoProcessSettings, or when no input file can be found.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object st)
        {
            if (st == null) return;

            var flag = _Container.Resolve<IBatchProcessingFlag>();
            // A run is still in progress, and Complete must clear the flag before a new one can
            // start.
            if (flag.ProcessingAddresses) return;

            // The id has only day resolution, so every run started on the same day gets the same
            // id: AutoBatchProcess_ followed by yyyy_MM_dd.
            _uniqueId = "AutoBatchProcess_" + DateTime.Now.ToString("yyyy_MM_dd");

            CheckTrackingOpen();
            while (_CheckingTrackingStatus) System.Threading.Thread.Sleep(50);
            if (!_TrackingOpen) return;


            var file = "";

            // The comparison is on the exact type, so a subclass of BatchAutoProcessSettings is
            // ignored and the method ends having done nothing.
            if (st.GetType() == SettingType)
            {

                var settings = (BatchAutoProcessSettings)st;

                var integrationObj = _Container.Resolve<ISelectedIntegration>();
                var scriptService = _Container.Resolve<ISavedScriptsAndTranslationService>();

                var obj = Values.FirstOrDefault(k => k.Key == "Object").Value;


                // In file mode, file ends up holding the path of the moved input. Otherwise it
                // holds the XML text of Parameters, or stays empty when Parameters is null.
                if (settings.FileBasedBatch)
                {
                    if (settings.OutputFolder == null || settings.OutputFolder.Trim() == "")
                    {
                        LogError("Auto Process batch output folder is null.");
                        return;
                    }

                    if (!Directory.Exists(settings.OutputFolder))
                    {
                        LogError("Creating output folder");
                        try
                        {
                            Directory.CreateDirectory(settings.OutputFolder);
                        }
                        catch (Exception)
                        {
                            LogError("Error creating output folder for batch. `" + settings.OutputFolder + "`");
                            return;
                        }
                    }



                    // A non-blank DefaultFileName takes precedence over WatchFolder, and if that
                    // file is missing nothing runs.
                    if (settings.SingleFile)
                    {

                        if (File.Exists(settings.DefaultFileName))
                        {
                            file = moveFile(settings.DefaultFileName, settings.OutputFolder);

                        }
                        else
                        {
                            return;
                        }
                    }

                    else
                    {

                        // Only the first file returned by Directory.GetFiles is processed per
                        // call; the remaining files are left for later calls.
                        var files = Directory.GetFiles(settings.WatchFolder).ToList();

                        if (files.Count > 0)
                        {
                            file = moveFile(files.First(), settings.OutputFolder);
                        }
                        else
                        {
                            return;
                        }
                    }

                    // An empty result means moveFile failed; the flag has not been set yet, so
                    // returning leaves nothing to undo.
                    if (file == "")
                        return;
                }

                else
                {
                    if (settings.Parameters != null)
                    {
                        var sb = new System.Text.StringBuilder();
                        using (var writer = new StringWriter(sb))
                        {
                            // The serializer is built for the runtime type of Parameters, which is
                            // a List of KeyValue by default.
                            var serializer = new System.Xml.Serialization.XmlSerializer(settings.Parameters.GetType());
                            serializer.Serialize(writer, settings.Parameters);
                        }

                        // file now holds XML text that starts with the XML declaration, and the
                        // notification code below uses that prefix to tell it apart from a path.
                        file = sb.ToString();
                    }
                }

                // BeginInvoke queues these publishes on the UI dispatcher and returns at once, so
                // this method does not wait for them.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _EventAggregator.GetEvent<AddAutoBatchEvent>().Publish("AddAutoBatch");
                    _EventAggregator.GetEvent<SetBatchProcessingIDEvent>().Publish(_uniqueId);
                    _EventAggregator.GetEvent<BatchMaxRecordCount>().Publish(settings.MaxDisplayedRecordCount);

                }));

                var args = new BatchRunEventArgs();
                // ParentID selects the wizard integration instance, and its ImportMappingTypeGUID
                // becomes the batch type.
                args.WizardMappings = _Container.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(settings.ParentID);
                args.BatchTypeGUID = args.WizardMappings.ImportMappingTypeGUID;

                args.UniqueJOBId = _uniqueId;
                args.FileName = (file);
                // Set immediately before publishing, so any further ApplyAction call is rejected
                // until Complete sees a BatchComplete with this job id.
                flag.ProcessingAddresses = true;

                _EventAggregator.GetEvent<BatchRunEvent>().Publish(args);

                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    string msg = "";
                    // Parameter-based runs carry XML instead of a path, so only the id is shown
                    // for them.
                    if (file.StartsWith("<?xml version="))
                    {
                        msg = "Processing address checker auto-batch id: " + _uniqueId;

                    }
                    else
                    {
                        msg = "Processing address checker auto-batch: " + file + "  id: " + _uniqueId;
                    }
                    _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload()
                    {


                        Color = System.Windows.Media.Colors.Red,
                        Text = msg,
                    });

                }));
            }
        }

        public Type ControlForEditing
        {
            // Editor view model type used to edit these settings.
            get { return typeof(AutoBatchSetupPopupViewModel); }
        }

        public string Description
        {
            get { return "Batch Address Checker Auto Process"; }
        }

        public Type ObjectType
        {
            get { return typeof(string); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }

        public Type SettingType
        {
            get
            {
                // ApplyAction compares the runtime type of its settings object against this type.
                return typeof(BatchAutoProcessSettings);
            }
        }
    }

    [Serializable]
    public class BatchAutoProcessSettings
    {
        public int BatchID { get; set; }

        public int ParentID { get; set; }

        /// <summary>
        /// True when DefaultFileName is not blank; ApplyAction then ignores WatchFolder.
        /// </summary>
        public bool SingleFile
        {
            get
            {
                if (DefaultFileName == null || DefaultFileName.Trim() == "") return false;
                return true;
            }
        }

        /// <summary>
        /// True when WatchFolder is not blank; ApplyAction never reads this property.
        /// </summary>
        public bool Folder
        {
            get
            {
                if (WatchFolder == null || WatchFolder.Trim() == "") return false;
                return true;
            }
        }

        public string DefaultFileName { get; set; }

        public string WatchFolder { get; set; }

        public string OutputFolder { get; set; }

        public bool FileBasedBatch { get; set; }

        public List<Models.KeyValue> Parameters { get; set; }

        /// <summary>
        /// Published on BatchMaxRecordCount when a run starts.
        /// </summary>
        public int MaxDisplayedRecordCount { get; set; }


        public string UniqueID { get; set; }


        /// <summary>
        /// Because Parameters starts as an empty list rather than null, a non-file batch serializes
        /// that empty list instead of sending an empty string.
        /// </summary>
        public BatchAutoProcessSettings()
        {
            ParentID = -1;
            BatchID = -1;
            DefaultFileName = ""; WatchFolder = "";
            OutputFolder = "";
            FileBasedBatch = false;
            UniqueID = "";
            Parameters = new List<Models.KeyValue>();
            MaxDisplayedRecordCount = 100;
        }

    }
}
