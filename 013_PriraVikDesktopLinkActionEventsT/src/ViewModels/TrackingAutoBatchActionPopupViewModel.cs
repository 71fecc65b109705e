using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Link.ActionEvents.Tracking.Actions;
using PriraVik.Desktop.Tracking.Models;
using PriraVik.Desktop.Link.ActionEvents.Tracking.Views;
using Unity;

namespace PriraVik.Desktop.Link.ActionEvents.Tracking.ViewModels
{
    public interface ITrackingAutoBatchActionPopupViewModel : IViewModel { }

    /// <summary>
    /// Setup popup of the tracking batch action: the batch to run, its input file or watch
    /// folder, the output folder the files move to and the most rows to show. Save stores the
    /// settings as the event's action sub-item.
    /// </summary>
    public class TrackingAutoBatchActionPopupViewModel : PopupViewModelBase, ITrackingAutoBatchActionPopupViewModel, ISubItemControl
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private BatchAutoProcessSettings _Settings = new BatchAutoProcessSettings();

        public TrackingAutoBatchActionPopupViewModel(ITrackingAutoBatchActionPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Tracking Batch", Models.ModuleName.Name, "TrackingAutoBatchAction")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            Batches = new ObservableCollection<BatchItem>();
            LoadBatches();
        }

        /// <summary>The grouping the tracking screen registers its batch types under (080).</summary>
        private const string TrackingGroupingID = "TrackingGroup_1C9A937A-A850-454A-95EA-D37A4C991E2D";

        /// <summary>
        /// The batches of the saved Link batch profiles whose mappings are of a tracking batch
        /// type, as the batch screens list them: the profile's name and the type's description.
        /// </summary>
        private void LoadBatches()
        {
            try
            {
                var types = _Container.Resolve<IIntegrationService>().IntegrationItems.Where(k => k.IntegrationGroupingID == TrackingGroupingID && k.IntegrationMappingType == IntegrationImportExportType.Import).ToList();
                foreach (IntegrationWizardItem wizard in _Container.Resolve<IIntegrationWizardEngine>().GetWizardBatches(types.Select(k => k.IntegrationGUID).ToList()))
                    foreach (KeyValuePair<int, string> mapping in wizard.BatchMappings)
                        Batches.Add(new BatchItem { ParentID = wizard.DatabaseID.Value, DatabaseID = mapping.Key, Description = wizard.Name + " " + types.First(k => k.IntegrationGUID == mapping.Value).Description });
            }
            catch (Exception)
            {
                // No Link batch profiles to read: none is offered.
            }
        }

        /// <summary>The batches to pick from; the one picked is the batch the action runs.</summary>
        public ObservableCollection<BatchItem> Batches { get; private set; }

        public BatchItem SelectedBatch
        {
            get { return Batches.FirstOrDefault(k => k.ParentID == _Settings.ParentID && k.DatabaseID == _Settings.BatchID); }
            set
            {
                if (value != null) { _Settings.BatchID = value.DatabaseID; _Settings.ParentID = value.ParentID; }
                OnPropertyChanged("SelectedBatch");
            }
        }
        public string DefaultFileName { get { return _Settings.DefaultFileName; } set { _Settings.DefaultFileName = value; OnPropertyChanged("DefaultFileName"); } }
        public string WatchFolder { get { return _Settings.WatchFolder; } set { _Settings.WatchFolder = value; OnPropertyChanged("WatchFolder"); } }
        public string OutputFolder { get { return _Settings.OutputFolder; } set { _Settings.OutputFolder = value; OnPropertyChanged("OutputFolder"); } }
        public bool FileBasedBatch { get { return _Settings.FileBasedBatch; } set { _Settings.FileBasedBatch = value; OnPropertyChanged("FileBasedBatch"); } }
        public int MaxDisplayedRecordCount { get { return _Settings.MaxDisplayedRecordCount; } set { _Settings.MaxDisplayedRecordCount = value; OnPropertyChanged("MaxDisplayedRecordCount"); } }

        public int? DatabaseID { get; set; }
        public int? EventParentID { get; set; }

        public object Item
        {
            get { return _Settings; }
            set
            {
                if (value is BatchAutoProcessSettings)
                {
                    _Settings = (BatchAutoProcessSettings)value;
                    OnPropertyChanged("");
                }
            }
        }

        public Type ItemType { get { return typeof(BatchAutoProcessSettings); } }

        public SubItemType SubItemType { get { return SubItemType.Action; } }

        public string Name
        {
            get { return "Tracking Batch: " + (_Settings.SingleFile ? _Settings.DefaultFileName : _Settings.WatchFolder); }
            set { }
        }

        /// <summary>
        /// A file-based batch needs its file or an existing watch folder, and files move to an
        /// existing output folder.
        /// </summary>
        public string ValidationErrors
        {
            get
            {
                string errors = "";
                if (SelectedBatch == null)
                    errors += "Select the batch to run.\n";
                if (_Settings.FileBasedBatch && !_Settings.SingleFile && !Directory.Exists(_Settings.WatchFolder ?? ""))
                    errors += "Enter the batch file or an existing watch folder.\n";
                if (_Settings.FileBasedBatch && !Directory.Exists(_Settings.OutputFolder ?? ""))
                    errors += "Enter an existing output folder.\n";
                return errors;
            }
        }

        public void Show()
        {
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
        }

        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                    _SaveCommand = new RelayCommand(param =>
                    {
                        string errors = ValidationErrors;
                        if (errors != "")
                        {
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Tracking Batch", MessageContents = errors });
                            return;
                        }
                        try
                        {
                            var provider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                            WizardEventSubItem item = new WizardEventSubItem();
                            item.DatabaseID = DatabaseID.HasValue ? DatabaseID.Value : -500;
                            item.EventID = EventParentID.HasValue ? EventParentID.Value : -500;
                            item.Item = Item;
                            item.Name = Name;
                            item.JoinType = SubItemJoinType.NA;
                            item.ItemType = SubItemType.Action;
                            if (DatabaseID.HasValue) provider.Update(item);
                            else DatabaseID = provider.Insert(item);
                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
                            WindowState = PopupWindowState.Closed;
                        }
                        catch (Exception ex)
                        {
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Database Error", MessageContents = "Error saving action item: " + ex.Message });
                        }
                    }, param => true);
                return _SaveCommand;
            }
        }

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand(param => { WindowState = PopupWindowState.Closed; }, param => true);
                return _CancelCommand;
            }
        }
    }
}
