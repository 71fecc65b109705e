/*
 * Backs a setup screen that picks which RVA batches a TaaS job runs and whether it uploads to
 * Factor. The constructor builds Batches from the integration wizard batches of one fixed wizard
 * type, sorted by name, with every row unselected. Through IServiceConfigurationScreen, the host
 * reads and writes an RVASettings object. The getter builds a fresh object from the selected rows,
 * and the setter marks the rows whose IDs appear in the given settings. SavedXML and LoadXML wrap
 * the same getter and setter with serialization. Settings can only mark rows that already exist,
 * so Batches must be loaded before settings are applied.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.TaaS;
using PriraVik.Desktop.RateValidation.Models;
using PriraVik.Desktop.RateValidation.TaaSJob;
using PriraVik.Desktop.RateValidation.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace PriraVik.Desktop.RateValidation.ViewModels
{
    public class JobConfigViewModelPopupViewModel : PopupViewModelBase, IJobConfigViewModelPopupViewModel, IServiceConfigurationScreen
    {
        #region Constructors

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public JobConfigViewModelPopupViewModel(IJobConfigViewModelPopupView view,
                                    IEventAggregator eventaggregator,
                                    IUnityContainer container,
                                    ILogger logger,
                                    IUserSecurityPermissions securityRegistry) : base(view, container, "TaaS RVA Setup", "Rate Health Check", "TaaSRVASetup", PopupWindowState.Closed)
        {
            // Created before LoadBatches runs, because LoadBatches clears and refills this
            // collection rather than replacing it.
            Batches = new ObservableCollection<BatchesToRun>();
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            LoadBatches("");
        }

        #endregion Constructors

        #region Properties


        private bool _FactorUpload;
        public bool FactorUpload
        {
            get { return _FactorUpload; }
            set
            {
                _FactorUpload = value;
                OnPropertyChanged(nameof(FactorUpload));
            }
        }

        #endregion Properties




        #region Foreach Batches

        private ObservableCollection<BatchesToRun> _Batches;
        /// <summary>
        /// Collection of batches that can be run
        /// </summary>
        public ObservableCollection<BatchesToRun> Batches
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _Batches; }
            set
            {
                _Batches = value;
                // The setter's method name is "set_Batches", so dropping the first four characters
                // gives "Batches" as the property name.
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// callerName is not used. Any exception is swallowed, so Batches ends up holding whatever
        /// rows were built before the failure, possibly none.
        /// </summary>
        private void LoadBatches(string callerName = "")
        {
            ObservableCollection<BatchesToRun> CollectionOfBatches = new ObservableCollection<BatchesToRun>();
            IIntegrationWizardEngine integrationEngine = Container.Resolve<IIntegrationWizardEngine>();
            try
            {
                List<IntegrationServiceItem> integrationService = new List<IntegrationServiceItem>();

                // Find the Processor that are for this Wizard
                IIntegrationService CurrentService = Container.Resolve<IIntegrationService>();
                if (CurrentService != null)
                {

                    //// Find only those Processors for this wizard
                    foreach (IntegrationServiceItem item in CurrentService.IntegrationItems)
                    {
                        // Only integration items that are batch providers, and whose provider is
                        // this module's BatchProvider type, are kept for the lookup below.
                        if (item.ProcessType == IntegrationProcessType.BatchProvider)
                        {
                            if (item.BatchProvider != null && item.BatchProvider is PriraVik.Desktop.RateValidation.Models.BatchProvider)
                            {
                                integrationService.Add(item);
                            }
                        }
                    }
                }

                // Get the Wizard List
                try
                {
                    if (integrationEngine != null)
                    {
                        // Get if valid
                        List<string> types = new List<string>();
                        types.Add("BatchRate_RVA_20210318");
                        // Requests wizard batches for a single fixed type name; a null result
                        // leaves the collection empty.
                        List<IntegrationWizardItem> wizardsList = integrationEngine.GetWizardBatches(types);
                        if (wizardsList != null)
                        {
                            foreach (IntegrationWizardItem wiz in wizardsList)
                            {
                                // Each mapping produces one row. The mapping key becomes the row's
                                // DatabaseID, which later matches BatchToRun.ID, and the value
                                // becomes its TypeGUID.
                                foreach (var map in wiz.BatchMappings)
                                {
                                    // Build a Batch Item
                                    BatchItem batchItem = new BatchItem();
                                    // Value throws when the wizard has no DatabaseID. The catch
                                    // below then ends the loop, but rows already built are kept.
                                    batchItem.ParentID = wiz.DatabaseID.Value; ;
                                    batchItem.DatabaseID = map.Key;
                                    batchItem.TypeGUID = map.Value;
                                    batchItem.Description = wiz.Name;

                                    // Get the Integration
                                    if (integrationService.Count(k => k.IntegrationGUID == map.Value) > 0)
                                    {
                                        batchItem.Description = wiz.Name;
                                    }

                                    // Every row starts unselected; saved selections are applied
                                    // later through the _Settings setter.
                                    bool selected = false;
                                    CollectionOfBatches.Add(new BatchesToRun(batchItem, selected));
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
            // Clearing and refilling the same instance lets views bound to Batches see the change
            // through collection notifications. Rows are ordered by BatchName.
            Batches.Clear();
            foreach (BatchesToRun item in CollectionOfBatches.OrderBy(k => k.BatchName))
            {
                Batches.Add(item);
            }
        }

        private BatchItem _SelectedBatch;
        /// <summary>
        /// The selected batch
        /// </summary>
        public BatchItem SelectedBatch
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _SelectedBatch; }
            set
            {
                _SelectedBatch = value;
                // Same name-from-method technique: "set_SelectedBatch" becomes "SelectedBatch".
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        #endregion Foreach Batches

        #region Save Things
        private string _BatchName;
        public string BatchName
        {
            get { return _BatchName; }
            set
            {
                _BatchName = value;
                OnPropertyChanged("BatchName");
            }
        }

        public void Validate()
        {
            
        }

        private bool _FullDetails;
        public bool FullDetails
        {
            get { return _FullDetails; }
            set
            {
                _FullDetails = value;
                // GetCurrentMethod returns the setter, so its name "set_FullDetails" becomes
                // "FullDetails".
                OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }
        #endregion Save Things




        #region Save Things

        public string SettingsTypeName
        {
            get
            {
                // Gives the host the full type name of the settings object that SavedXML
                // serializes.
                return typeof(RVASettings).FullName.ToString();
            }

        }

        public string SavedXML
        {
            get
            {
                // Serializes a freshly built snapshot of the current selection on every read.
                return ConfigurationSerialization<RVASettings>.Serialize(_Settings);

            }
        }


        private RVASettings _Settings
        {
            get
            {
                // Builds a new object on each read. For example, with rows for IDs 5 and 9
                // selected, BatchesToRun holds two entries, each carrying that row's
                // DefaultFileName.
                RVASettings returnValue = new RVASettings();
                returnValue.BatchesToRun = new List<BatchToRun>();
                returnValue.FactorUpload = FactorUpload;

                foreach (BatchesToRun batch in Batches.Where(k => k.Selected))
                {
                    returnValue.BatchesToRun.Add(new BatchToRun() { FileName = batch.DefaultFileName, ID = batch.DatabaseID });
                }


                return returnValue;
            }

            set
            {
                // A null value changes nothing. Rows with a matching ID get the saved file name
                // and are selected, while other rows keep their current state and are not
                // deselected. Saved IDs with no matching row are dropped.
                if (value != null)
                {
                    foreach (BatchesToRun sel in Batches)
                    {
                        if (value.BatchesToRun.Count(k => k.ID == sel.DatabaseID) > 0)
                        {
                            // Only set if the BatchItem is there
                            BatchToRun test = value.BatchesToRun.First(k => k.ID == sel.DatabaseID);
                            {
                                sel.DefaultFileName = test.FileName;
                                sel.Selected = true;
                            }
                        }
                    }

                    FactorUpload = value.FactorUpload;
                }
            }
        }


        object IServiceConfigurationScreen.Settings
        {
            get
            {
                return _Settings;
            }

            set
            {
                // Values that are null or of another type are ignored, leaving the current
                // selection unchanged.
                if ((value != null) && (value is RVASettings)) { _Settings = (RVASettings)value; }
            }
        }

        public void LoadXML(string s)
        {
            // Deserializes and applies the result through the _Settings setter, so only batches
            // already loaded into Batches can be marked selected.
            _Settings = PriraVik.Client.Infrastructure.ServiceJobs.ConfigurationSerialization<RVASettings>.Deserialize(s);
        }
        #endregion Save Things
    }

}
