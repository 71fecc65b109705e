// The popup that asks which level (global, the user or one of the
// user's groups) an import goes into. ImportListSelectionService opens it and waits for its answer
// on ImportListSelectedEvent.
using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ImportWizard.GUI.Events;
using PriraVik.Desktop.ImportWizard.GUI.Models;
using PriraVik.Desktop.ImportWizard.GUI.Views;
using Unity;

namespace PriraVik.Desktop.ImportWizard.GUI.ViewModels
{
    public class SelectImportGroupPopupViewModel : PopupViewModelBase, ISelectImportGroupPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ObservableCollection<DatabaseType> _DatabaseSaveLevels;
        private DatabaseType _SelectedSaveLevel;
        private RelayCommand _ImportCommand;
        private RelayCommand _CancelCommand;
        private bool _Cancel = true;
        private bool _Answered;

        public SelectImportGroupPopupViewModel(ISelectImportGroupPopupView view, IEventAggregator eventaggregator, IUnityContainer container)
            : base(view, container, "Import Into", "Import Wizard GUI", "SelectImportGroup", PopupWindowState.Normal)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            JobID = "";
            // Every level but the combined one can receive an import.
            DatabaseSaveLevels = new ObservableCollection<DatabaseType>();
            foreach (DatabaseType level in DatabaseSecurity.PopulateUserGroupList(container, container.Resolve<IUser>()))
            {
                if (level.SelectedType != DatabasesType.GlobalUserGroup) { DatabaseSaveLevels.Add(level); }
            }
            if (DatabaseSaveLevels.Count > 0) { SelectedSaveLevel = DatabaseSaveLevels[0]; }
            // Import's and Cancel's Closed, the frame's X Closed, Hidden and Minimized each answer
            // the waiting import once; any close but Import's answers Cancel.
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "WindowState" && (WindowState == PopupWindowState.Closed || WindowState == PopupWindowState.Hidden || WindowState == PopupWindowState.Minimized) && !_Answered)
                {
                    _Answered = true;
                    _EventAggregator.GetEvent<ImportListSelectedEvent>().Publish(new DialogBoxPayload() { JobID = JobID, Database = SelectedSaveLevel, Cancel = _Cancel });
                }
            };
        }

        /// <summary>The import job the answer belongs to.</summary>
        public string JobID { get; set; }

        public ObservableCollection<DatabaseType> DatabaseSaveLevels
        {
            get { return _DatabaseSaveLevels; }
            set { _DatabaseSaveLevels = value; OnPropertyChanged("DatabaseSaveLevels"); }
        }

        public DatabaseType SelectedSaveLevel
        {
            get { return _SelectedSaveLevel; }
            set { _SelectedSaveLevel = value; OnPropertyChanged("SelectedSaveLevel"); }
        }

        public ICommand ImportCommand
        {
            get
            {
                return _ImportCommand ?? (_ImportCommand = new RelayCommand(param => Answer(false), param => SelectedSaveLevel != null));
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return _CancelCommand ?? (_CancelCommand = new RelayCommand(param => Answer(true), param => true));
            }
        }

        private void Answer(bool cancel)
        {
            _Cancel = cancel;
            WindowState = PopupWindowState.Closed;
        }
    }
}
