/*
 * Starts an automatic shipping batch run when the action is applied, and marks the run finished
 * when a matching completion event arrives. ApplyAction first checks a shared
 * IBatchShippingAutoProcessFlag from the container and confirms, on the dispatcher, that the
 * shipping main view model can be reached. It then picks the input: a file moved from a single
 * path or a watch folder into the output folder, or the XML form of the settings' parameters. It
 * writes the job ID onto the view model, sets the flag and publishes BatchRunEvent. Complete,
 * subscribed in the constructor, clears the flag when its job ID comes back and then closes the
 * message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services.LogManager;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Adapters.Configuration;
using PriraVik.Client.Infrastructure.Adapters.Configuration.Interfaces;
using PriraVik.Desktop.Integration.GUI.Common;
using PriraVik.Client.Infrastructure.Token;

using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Helpers;
using PELVAVIO.Shipping.BusinessObjects.Samples;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.IntegrationInteraction.Models;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using PELVAVIO.Shipping.IntegrationInteraction.ViewModels;

using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Authentication;

namespace PELVAVIO.Shipping.IntegrationInteraction.Actions
{
    /// <summary>
    /// The Type and Description properties describe the action to its host, and ApplyAction
    /// performs it with a BatchAutoProcessSettings object.
    /// </summary>
    public class AutoProcessShippingBatchAction : IAction
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;

        /// <summary>
        /// vmName keys every GetActiveViewModel, GetViewModelProperty and SetViewModelProperty
        /// call, and viewName is matched against view type full names in _BatchHelper.
        /// </summary>
        string vmName = "PELVAVIO.Shipping.GUI.ViewModels.MainViewModel";
        string viewName = "PELVAVIO.Shipping.GUI.Views.MainView";
        string tabName = "";
        string tabSelectedProperty = "TabBatchSelected";

        IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// _ShippingOpen and _CheckingShippingStatus are written by the dispatcher callback in
        /// CheckShippingOpen and read by ApplyAction.
        /// </summary>
        bool _ShippingOpen = false;
        bool _CheckingShippingStatus = false;
        /// <summary>
        /// Job ID of the last run started by ApplyAction; Complete ignores every BatchComplete
        /// event whose JobID differs from it.
        /// </summary>
        string _uniqueId = "";

        IApplicationCommands _Commands;
        IDispatcher _Dispatcher;
        
        /// <summary>
        /// Items of the selected user profile, filled by LoadUserProfile; while the list is null or
        /// lacks a key, the ProfileGet helpers return empty string, false or 0.
        /// </summary>
        List<ProfileItem> _ShippingProfileItems;


        /// <summary>
        /// Commands and dispatcher are resolved here, so both must be registered in the container
        /// before this action is built. Completion events reach Complete as soon as the instance
        /// exists.
        /// </summary>
        public AutoProcessShippingBatchAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _Commands = _Container.Resolve<IApplicationCommands>();
            _Dispatcher = _Container.Resolve<IDispatcher>();

            _EventAggregator.GetEvent<BatchComplete>().Subscribe(Complete);

        }

        /// <summary>
        /// Calls GetActiveViewModel on the dispatcher and waits for it to finish. Any return
        /// without an exception counts as open. Any exception counts as closed and shows the closed
        /// notice in the notification area.
        /// </summary>
        private void CheckShippingOpen()
        {
            _CheckingShippingStatus = true;
            _Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    var hi = _Commands.GetActiveViewModel(vmName);
                    _ShippingOpen = true;
                }
                catch (Exception ex)
                {
                    _Commands.NotificationAreaMessage(PriraVik.Languages.Resources.Resources.Link_AutoBatchShippingClosed);
                    _ShippingOpen = false;
                }

                // Cleared inside the callback, so the polling loop in ApplyAction ends only after
                // _ShippingOpen has been set.
                _CheckingShippingStatus = false;
            })).Wait();
                
        }


    
       
        /// <summary>
        /// For its own job ID, this frees the shared flag so ApplyAction can start another run. It
        /// then closes the message box after the worker's short sleep.
        /// </summary>
        void Complete(BatchCompleteEventArgs ar)
        {
            if (ar.JobID == _uniqueId)
            {


                IBatchShippingAutoProcessFlag f = _Container.Resolve<IBatchShippingAutoProcessFlag>();
                f.ProcessingShipments = false;

                // The worker delays CloseMessageBoxEvent by about 100 ms: bw_DoWork sleeps, and
                // RunWorkerCompleted publishes the event.
                System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;
                bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWork);
                bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                bw.RunWorkerAsync();

            }
        }
        void bw_DoWork(object s, DoWorkEventArgs args)
        {
            System.Threading.Thread.Sleep(100); 
        }
        void bw_RunWorkerCompleted(object s, RunWorkerCompletedEventArgs args)
        {
            _EventAggregator.GetEvent<CloseMessageBoxEvent>().Publish("");
        }
    

        /// <summary>
        /// Writes an error entry under ModuleName.Name at medium priority only when a logger exists
        /// and reports logging enabled; otherwise the message is dropped.
        /// </summary>
        void LogError(string s)
        {
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(s, ModuleName.Name, Priority.Medium, 56, TraceEventType.Error);
            }
        }




        /// <summary>
        /// Returns the wizard engine only when the selected integration is a wizard. A non-wizard
        /// selection gives null, and so does any exception while resolving.
        /// </summary>
        IIntegrationWizardEngine Wizard
        {
            get
            {
                try
                {
                    var selInt = _Container.Resolve<ISelectedIntegration>();

                    if (selInt.IsWizard)
                    {
                        return _Container.Resolve<IIntegrationWizardEngine>();
                    }
                }
                catch (Exception ex) 
                { 
                }

                return null;

            }
        }

        /// <summary>
        /// Moves file into outputFolder, creating the folder when needed, and returns the new full
        /// path. It returns an empty string when the source is absent or anything throws (the error
        /// is logged), which ApplyAction treats as nothing to process.
        /// </summary>
        string moveFile(string file, string outputFolder)
        {
            try
            {
                if (!Directory.Exists(outputFolder))
                    Directory.CreateDirectory(outputFolder);

                if (File.Exists(file))
                {
                    string filename = Path.GetFileName(file);
                    //make sure unique filename
                    filename = DateTime.Now.ToString("yyyyMMdd_HHmmss_fffff") + "_" + filename;
                    filename = outputFolder + "\\" + filename;

                    // File.Move throws when the target already exists. The yyyyMMdd_HHmmss_fffff
                    // prefix, down to five fractional-second digits, keeps names made at different
                    // moments apart, so a.csv becomes <timestamp>_a.csv.
                    File.Move(file, filename);

                    return filename;
                }
            }
            catch (Exception ex)
            {
                LogError("Error moving file `" + file + "` for batch to `" + outputFolder + "` ex: " + ex.Message);
            }

            return "";
        }

        /// <summary>
        /// Queues, without waiting, a write of _uniqueId into BatchViewModel.BatchUniqueGUID, so
        /// the shipping view carries the same job ID that Complete compares against. Failures to
        /// queue are logged.
        /// </summary>
        void setProcessingID(string id)
        {
            try
            {
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    var bvm = _Commands.GetViewModelProperty(vmName, "BatchViewModel");
                    _Commands.SetViewModelProperty(vmName, "BatchViewModel.BatchUniqueGUID", _uniqueId);
                }));

            }
            catch (Exception ex)
            {
                LogError("Unable to unqiue ID: " + ex.Message);
            }

        }
        /// <summary>
        /// Queues, without waiting, setting tabSelectedProperty to true on the main view model;
        /// failures to queue are logged.
        /// </summary>
        void setSelectedTab()
        {
            try
            {
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    _Commands.SetViewModelProperty(vmName, tabSelectedProperty, true);                    
                }));

            }
            catch (Exception ex)
            {
                LogError("Unable to set selected tab: " + ex.Message);
            }

        }

        /// <summary>
        /// Starts at most one automatic run at a time. It returns without doing anything for null
        /// settings, while the shared flag shows a run in progress, or when the shipping view model
        /// cannot be reached.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object st)
        {

            if (st == null)
                return;
                
            IBatchShippingAutoProcessFlag f = _Container.Resolve<IBatchShippingAutoProcessFlag>();

            if (f.ProcessingShipments)
            {
                //app is still processing previous batch so can't do anything.
                //simple do nothing
                return;
            }

            // The job ID depends only on the current date (yyyy_MM_dd), so every run started on
            // the same day gets the same ID.
            _uniqueId = "PELVAVIO_AutoBatchProcess_" + DateTime.Now.ToString("yyyy_MM_dd");
        
            CheckShippingOpen();
            // Polls every 50 ms until the dispatcher callback has cleared the checking flag.
            while (_CheckingShippingStatus)
                System.Threading.Thread.Sleep(50);

            if (!_ShippingOpen)
                return;
            
            string fileName = "";
            // The settings must be exactly BatchAutoProcessSettings; a subclass or any other type
            // ends the call with nothing done.
            if (st.GetType() == SettingType)
            {
                BatchAutoProcessSettings setting = (BatchAutoProcessSettings)st;
                var selInt = _Container.Resolve<ISelectedIntegration>();
                var ss = _Container.Resolve<ISavedScriptsAndTranslationService>();

                // When Values has no "Object" key, FirstOrDefault yields a default pair, so oo is
                // null.
                object oo = Values.FirstOrDefault(k => k.Key == "Object").Value;


                // File-based runs need an output folder. The chosen input file is moved there
                // first, and its new path becomes the batch file name.
                if (setting.FileBasedBatch)
                {
                    if ( setting.OutputFolder == null || setting.OutputFolder.Trim() == "")
                    {
                        LogError("Auto Process batch output folder is null.");
                        return;
                    }
                    if (!Directory.Exists(setting.OutputFolder))
                    {
                        LogError("Creating output folder");
                        try
                        {
                            Directory.CreateDirectory(setting.OutputFolder);
                        }
                        catch (Exception ex)
                        {
                            LogError("Error creating output folder for batch. `" + setting.OutputFolder + "`");
                            return;
                        }
                    }


                    // SingleFile mode uses DefaultFileName and ends the call when that file does
                    // not exist.
                    if (setting.SingleFile)
                    {
                        if (File.Exists(setting.DefaultFileName))
                        {
                            fileName = moveFile(setting.DefaultFileName, setting.OutputFolder);
                        }
                        else
                        {
                            return;
                        }

                    }
                    else
                    {
                        // watch folder
                        List<string> found;
                        // With no search filter, every file in WatchFolder is a candidate. Only
                        // the first entry Directory.GetFiles returns is taken per call, and that
                        // list's order is not guaranteed.
                        if (string.IsNullOrEmpty(setting.SearchFilter))
                            found = Directory.GetFiles(setting.WatchFolder).ToList();
                        else
                            found = Directory.GetFiles(setting.WatchFolder, setting.SearchFilter.Trim()).ToList();

                        if (found.Count > 0)
                        {
                            fileName = moveFile(found[0], setting.OutputFolder);
                        }
                        else
                        {
                            return;
                        }

                    }

                    // Empty when moveFile failed, so no run starts.
                    if (fileName == "")
                        return;
                }
                else
                {
                    // Runs that are not file-based pass the XML serialization of Parameters in
                    // FileName instead of a path. With null Parameters, FileName stays empty.
                    if (setting.Parameters != null)
                    {
                        var sbldr = new StringBuilder();
                        using (var sww = new StringWriter(sbldr))
                        {
                            var serializer = new XmlSerializer(setting.Parameters.GetType());
                            serializer.Serialize(sww, setting.Parameters);
                        }

                        fileName = sbldr.ToString();
                    }

                }


                // Queues the job ID onto the view model before the run is published.
                setProcessingID(_uniqueId);

                var args = new BatchRunEventArgs();

                // Builds a fresh integration instance from the saved parent ID and takes the batch
                // type from its import mapping type GUID.
                args.WizardMappings = _Container.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(setting.ParentID);
                args.BatchTypeGUID = args.WizardMappings.ImportMappingTypeGUID;
                args.UniqueJOBId = _uniqueId;

                PELVAVIOBatchAdditionalSettings additConfig = new PELVAVIOBatchAdditionalSettings();
                // Fetches the shipping view model through the dispatcher, blocking until it is
                // available.
                additConfig.BatchHelper = BatchHelper;

                additConfig.OverwriteTemplateID = null;
                additConfig.AutoBatch = true;

                args.FileName = fileName;
                args.BlockingStatusDialogBox = false;
                args.AdditionalSettings = additConfig;
                // Set just before publishing, so later ApplyAction calls return early until
                // Complete sees this job ID and clears the flag.
                f.ProcessingShipments = true;
                _EventAggregator.GetEvent<BatchRunEvent>().Publish(args);

            }
        }




        private PELVAVIO.Shipping.BusinessObjects.Services.IBatchHelper BatchHelper
        {
            get
            {
                // Reads _BatchHelper on the UI dispatcher. As in CheckShippingOpen, Wait blocks the
                // caller until rs has been assigned, whichever thread the action runs on.
                PELVAVIO.Shipping.BusinessObjects.Services.IBatchHelper rs = null;

                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    rs = _BatchHelper;
                })).Wait();

                return rs;

            }
        }

        /// <summary>
        /// Takes the first view in the content region whose type full name equals viewName and
        /// casts its ViewModel to IBatchHelper. First throws when no such view is present, and the
        /// cast throws when the view model does not implement the interface.
        /// </summary>
        private PELVAVIO.Shipping.BusinessObjects.Services.IBatchHelper _BatchHelper
        {
            get
            {
                IRegionManager rm = _Container.Resolve<IRegionManager>();
                var shipview = (IView)rm.Regions[RegionNames.ContentRegion].Views.First(k => k.GetType().FullName == viewName);
                return (PELVAVIO.Shipping.BusinessObjects.Services.IBatchHelper)shipview.ViewModel;
                    
            }
        }



        public Profile ShippingProfile { get; private set; }

        /// <summary>
        /// Popup view model type the host uses to edit this action's settings.
        /// </summary>
        public Type ControlForEditing
        {
            get { return typeof(ShippingBatchAutoProcessPopupViewModel); }
        }

        public string Description
        {
            get { 
                return PriraVik.Languages.Resources.Resources.Link_PELVAVIOAutoBatchName; 
            }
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
        /// Compared by exact type in ApplyAction to accept the settings object.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(BatchAutoProcessSettings); }
        }



        /// <summary>
        /// Returns the trimmed value of the first item with key ID when its behaviour is Required
        /// or Selected. A null list, a missing key or any other behaviour gives an empty string.
        /// </summary>
        private string ProfileGetString(string ID)
        {
            string rs = "";
            if (_ShippingProfileItems != null)
            {
                if (_ShippingProfileItems.Count(k => k.Key == ID) > 0)
                {
                    var pp = _ShippingProfileItems.First(k => k.Key == ID);

                    if (pp.Behaviour == Behaviours.Required || pp.Behaviour == Behaviours.Selected)
                        rs = pp.Value.Trim();
                }
            }

            return rs;
        }

        /// <summary>
        /// True only for an item with key ID whose behaviour is Required; a null list or a missing
        /// key gives false.
        /// </summary>
        private bool ProfileItemEnabled(string ID)
        {
            bool rs = false;
            if (_ShippingProfileItems != null)
            {
                if (_ShippingProfileItems.Count(k => k.Key == ID) > 0)
                {
                    var pp = _ShippingProfileItems.First(k => k.Key == ID);

                    if (pp.Behaviour == Behaviours.Required)
                        return true;
                }
            }

            return rs;

        }

        /// <summary>
        /// Converts ValueDouble of a Required item to decimal, otherwise returns 0.
        /// Convert.ToDecimal throws OverflowException outside decimal's range, for example for
        /// 1e30, which exceeds decimal's maximum of about 7.9e28.
        /// </summary>
        private decimal ProfileGetDecimal(string ID)
        {
            decimal rs = 0;

            if (_ShippingProfileItems != null)
            {
                if (_ShippingProfileItems.Count(k => k.Key == ID) > 0)
                {
                    var pp = _ShippingProfileItems.First(k => k.Key == ID);

                    if (pp.Behaviour == Behaviours.Required)
                        return Convert.ToDecimal(pp.ValueDouble);
                }
            }

            return rs;

        }

        /// <summary>
        /// Returns ValueBool of a Required item with key ID, otherwise false.
        /// </summary>
        private bool ProfileGetBool(string ID)
        {
            bool rs = false;
            if (_ShippingProfileItems != null)
            {
                if (_ShippingProfileItems.Count(k => k.Key == ID) > 0)
                {
                    var pp = _ShippingProfileItems.First(k => k.Key == ID);

                    if (pp.Behaviour == Behaviours.Required)
                        rs = pp.ValueBool;
                }
            }

            return rs;

        }

        /// <summary>
        /// Picks one profile for the current user and loads its items, requesting only the top
        /// match for the user ID and group IDs.
        /// </summary>
        private void LoadUserProfile()
        {
            if (_ShippingProfileItems == null)
                _ShippingProfileItems = new List<ProfileItem>();

            ShippingProfile = new Profile();

            IProfileProvider profilerepo = _Container.Resolve<IProfileProvider>();
            ILoadUserProfile profile = _Container.Resolve<ILoadUserProfile>();
            IProfileItemProvider itemrepo = _Container.Resolve<IProfileItemProvider>();
            IDefaultUserProfileProvider def = _Container.Resolve<IDefaultUserProfileProvider>();
            IUser currentuser = _Container.Resolve<IUser>();

            List<Profile> profiles = new List<Profile>();
            DefaultProfile defaultProfile = new DefaultProfile();
            bool top1only = true;


            int? UserID = null;
            List<int> groups = new List<int>();
            // A null or unauthenticated user queries with a null UserID and an empty group list;
            // groups without an ID are skipped.
            if (currentuser != null)
            {
                if (currentuser.IsAuthenticated)
                {
                    UserID = currentuser.UserId;

                    foreach (PriraVik.Client.Infrastructure.Authentication.Group gg in currentuser.Groups)
                    {
                        if (gg.GroupId.HasValue)
                            groups.Add(gg.GroupId.Value);
                    }
                }
            }


            profiles = profilerepo.Get(UserID, groups, top1only);

            //set profiles

            if (profiles == null)
                return;

            // For a null or empty result the method returns here, leaving ShippingProfile as a new
            // empty Profile and the previous items untouched.
            if (profiles.Count < 1)
                return;

            defaultProfile = def.Get(currentuser.UserName);

            ShippingProfile = null;
            _ShippingProfileItems.Clear();

            // The user's default profile is used only when it is among the returned profiles;
            // otherwise the first returned profile is used.
            if (defaultProfile != null && defaultProfile.ProfileID.HasValue)
            {
                if (profiles.Count(k => k.DatabaseID == defaultProfile.ProfileID) > 0)
                {
                    ShippingProfile = profiles.First(k => k.DatabaseID == defaultProfile.ProfileID);
                }
                else
                {
                    if (profiles.Count > 0)
                    {
                        ShippingProfile = profiles[0];
                    }

                }
            }
            else
            {
                if (profiles.Count > 0)
                {
                    ShippingProfile = profiles[0];
                }
            }




            // A positive database ID loads the stored items; a missing, zero or negative ID falls
            // back to the clean profile list.
            if (ShippingProfile.DatabaseID.HasValue && ShippingProfile.DatabaseID > 0)
            {
                _ShippingProfileItems = itemrepo.GetProfile(ShippingProfile.DatabaseID.Value);     
            }
            else
            {
                _ShippingProfileItems = profile.CleanProfile;
            }

        }

        /// <summary>
        /// ProfileItemEnabled already requires Required behaviour, so this returns ValueInt for a
        /// Required item and 0 in every other case.
        /// </summary>
        private int ProfileGetInt(string ID)
        {
            if (!ProfileItemEnabled(ID)) return 0;

            int rs = 0;
            if (_ShippingProfileItems != null)
            {
                if (_ShippingProfileItems.Count(k => k.Key == ID) > 0)
                {
                    var pp = _ShippingProfileItems.First(k => k.Key == ID);

                    if (pp.Behaviour == Behaviours.Required)
                        rs = pp.ValueInt;
                }
            }

            return rs;

        }
    }
}
