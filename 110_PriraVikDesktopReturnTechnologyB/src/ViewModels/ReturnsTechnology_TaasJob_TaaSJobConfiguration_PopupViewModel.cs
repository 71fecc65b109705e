/*
 * Backs the configuration popup for the upload job, where the user picks a batch and an input
 * file. The constructor loads the batch list from IGetBatches. The private _Settingz property
 * converts between the bindable InputFileName and SelectedBatch and a
 * ReturnsTechnology_TaasJob_TaaSJobSettings, and LoadXML, SavedXML and Settings all go through it.
 * Restoring a batch searches Batches by DatabaseID, so the list must be loaded before any settings
 * arrive.
 */
using PriraVik.BusinessObjects.ReturnsTechnology.Models;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Desktop.ReturnTechnology.Batch.Services;
using PriraVik.Desktop.ReturnTechnology.Batch.TaaSJob;
using PriraVik.Desktop.ReturnTechnology.Batch.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace PriraVik.Desktop.ReturnTechnology.Batch.ViewModels
{
    public class ReturnsTechnology_TaasJob_TaaSJobConfiguration_PopupViewModel : PopupViewModelBase, IReturnsTechnology_TaasJob_TaaSJobConfiguration_PopupViewModel, IServiceConfigurationScreen
    {
        #region Private Variables

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;
        private string _InputFileName;
        private RelayCommand _SelectFileCommand;
        private BatchesToRun _SelectedBatch;
        private List<BatchesToRun> _Batches;

        #endregion

        #region Constructors

        public ReturnsTechnology_TaasJob_TaaSJobConfiguration_PopupViewModel(IReturnsTechnology_TaasJob_TaaSJobConfiguration_PopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry)
            : base(view, container, "ReturnsTechnology_TaasJob_TaaSJob Configuration", "Returns Tech Upload", "ReturnsTechnology_TaasJob_TaaSJob Configuration", PopupWindowState.Large)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            Batches = new List<BatchesToRun>();
            // Replaces the empty list with the available batches, which must happen before
            // settings are applied so the saved batch can be found.
            Batches = _Container.Resolve<IGetBatches>().GetBatches();


        }
        #endregion

        /// <summary>
        /// Deserializes saved XML and applies it through the _Settingz setter.
        /// </summary>
        public void LoadXML(string s)
        {
            _Settingz = ConfigurationSerialization<ReturnsTechnology_TaasJob_TaaSJobSettings>.Deserialize(s);
        }
        public string SettingsTypeName => typeof(ReturnsTechnology_TaasJob_TaaSJobSettings).FullName;

        /// <summary>
        /// Serializes a fresh snapshot of the current selections.
        /// </summary>
        public string SavedXML
        {
            get
            {
                return ConfigurationSerialization<ReturnsTechnology_TaasJob_TaaSJobSettings>.Serialize(_Settingz);
            }
        }

        #region Public Properties  
        public string InputFileName
        {
            get
            {
                return _InputFileName;
            }
            set
            {
                _InputFileName = value;
                OnPropertyChanged("InputFileName");
            }
        }

        /// <summary>
        /// The command is created once on first read and reused afterward; it can always execute.
        /// </summary>
        public System.Windows.Input.ICommand SelectFileCommand
        {
            get
            {
                if (_SelectFileCommand == null)
                {
                    _SelectFileCommand = new RelayCommand(
                        (param) =>
                        {
                            // An empty result means the dialog was cancelled or nothing was
                            // chosen, so the previous file name is kept.
                            var selected = this.SelectFile(InputFileName);
                            if (!string.IsNullOrEmpty(selected))
                                InputFileName = selected;
                        },
                        (param) =>
                        {
                            return true;
                        });
                }
                return _SelectFileCommand;
            }
        }

        /// <summary>
        /// Opens a single-file dialog with f preselected and returns the first selected name, or an
        /// empty string when no file was selected.
        /// </summary>
        private string SelectFile(string f)
        {

            var openFileDialogService = _Container.Resolve<Client.Infrastructure.Services.IOpenFileDialogService>();
            var file = new Client.Infrastructure.Services.OpenFile();
            file.Filter = "Text File (*.txt)|*.txt|Excel File (*.xlsx)|*.xlsx|Text File (*.CSV)|*.csv|All files (*.*)|*.* ";
            file.Title = "Select File";
            file.MultiSelect = false;
            file.SelectedFileName = new List<string>() { f };
            openFileDialogService.OpenFileDialog(ref file);
            if (file.FileSelected)
            {
                foreach (var filename in file.SelectedFileName)
                {
                    return filename;
                }
            }
            return "";
        }

        public BatchesToRun SelectedBatch
        {
            get
            {
                return _SelectedBatch;
            }
            set
            {
                _SelectedBatch = value;
                OnPropertyChanged("SelectedBatch");
            }
        }

        #endregion

        #region IServiceConfigurationScreen Implementation
        /// <summary>
        /// Non-null values of any other type are ignored, leaving the current selections unchanged.
        /// </summary>
        public object Settings
        {
            get
            {
                return _Settingz;
            }
            set
            {
                if (value != null && value is ReturnsTechnology_TaasJob_TaaSJobSettings)
                    _Settingz = (ReturnsTechnology_TaasJob_TaaSJobSettings)value;
            }
        }
        /// <summary>
        /// Computed property with no backing field. Reading builds a new settings object from
        /// InputFileName and the selected batch's DatabaseID, which is null when no batch is
        /// selected. Writing copies the file name and selects the first batch whose DatabaseID
        /// matches. Example: a saved BatchDatabaseID of 7 with no batch 7 in Batches sets
        /// SelectedBatch to null.
        /// </summary>
        private ReturnsTechnology_TaasJob_TaaSJobSettings _Settingz
        {
            get
            {
                var result = new ReturnsTechnology_TaasJob_TaaSJobSettings();
                result.InputFileName = InputFileName ?? "";
                result.BatchDatabaseID = SelectedBatch?.DatabaseID;
                return result;
            }
            set
            {
                if (value != null)
                {
                    InputFileName = value.InputFileName ?? "";
                    // A null BatchDatabaseID leaves the current selection as it is.
                    if (Batches != null && value.BatchDatabaseID.HasValue)
                        SelectedBatch = Batches.FirstOrDefault(k => k.DatabaseID == value.BatchDatabaseID);
                }
            }
        }
        /// <summary>
        /// Checks for a selected batch with a non-negative DatabaseID and for an input file that
        /// exists on disk, adding one line for each check that fails.
        /// </summary>
        public void Validate()
        {
            var sb = new StringBuilder();
            if (SelectedBatch == null || SelectedBatch?.DatabaseID < 0)
                sb.AppendLine("Select Batch Type");
            if (string.IsNullOrEmpty(InputFileName) || !System.IO.File.Exists(InputFileName))
                sb.AppendLine("Import file is missing");
        }
        public void Dispose()
        {
        }

        /// <summary>
        /// Bound batch list; setting it raises a change notification so the view refreshes.
        /// </summary>
        public List<BatchesToRun> Batches
        {
            get
            {
                return _Batches;
            }
            set
            {
                _Batches = value;
                OnPropertyChanged("Batches");
            }
        }
        #endregion
    }
}
