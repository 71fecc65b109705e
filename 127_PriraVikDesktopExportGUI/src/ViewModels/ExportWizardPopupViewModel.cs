using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Export.GUI.Events;
using PriraVik.Desktop.Export.GUI.Models;
using PriraVik.Desktop.Export.GUI.ViewModels.Events;
using PriraVik.Desktop.Export.GUI.Views;
using Unity;

namespace PriraVik.Desktop.Export.GUI.ViewModels
{
    /// <summary>
    /// The export wizard that IExportWizard.Export opens: lists the saved export mappings (basic and advanced)
    /// of the data's type that the user may use, runs the chosen one over the data through IExportServiceRunner,
    /// or opens the mapping editor for a new one.
    /// </summary>
    public class ExportWizardPopupViewModel : PopupViewModelBase, IExportWizardPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private ExportData _ExportData;
        private ExportDatabaseSetting _SelectedItem;
        private RelayCommand _RunCommand, _CreateNewCommand;

        public ExportWizardPopupViewModel(IExportWizardPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
            : base(view, container, "Export Wizard", Models.ModuleName.Name, "ExportWizardStartScreen", PopupWindowState.Normal)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            Items = new ObservableCollection<ExportDatabaseSetting>();
            AdditionalFields = new List<AdditionalExportField>();
            // A mapping saved in the editor is listed at once.
            _EventAggregator.GetEvent<ExportSavedEvent>().Subscribe(s => LoadItems());
            _EventAggregator.GetEvent<ExportsSaved>().Subscribe(s => LoadItems());
        }

        public List<AdditionalExportField> AdditionalFields { get; set; }

        public bool GenerateColumnList { get; set; }

        /// <summary>The data to export; setting it lists the saved mappings of its type.</summary>
        public ExportData ExportData
        {
            get { return _ExportData; }
            set
            {
                _ExportData = value;
                LoadItems();
            }
        }

        public ObservableCollection<ExportDatabaseSetting> Items { get; private set; }

        public ExportDatabaseSetting SelectedItem
        {
            get { return _SelectedItem; }
            set { _SelectedItem = value; OnPropertyChanged(); }
        }

        private void LoadItems()
        {
            Items.Clear();
            if (_ExportData == null) return;
            ObjectDatabaseSearch search = new ObjectDatabaseSearch()
            {
                ItemType = _ExportData.ExportType,
                SubItemType = _ExportData.ExportTypeSubString,
                SecuredLevels = new AllowedSecuredSettingItems() { AllowedType = AllowedSecuredSettingItems.SecurityAllowed.SameAsUser }
            };
            foreach (ExportDatabaseSetting item in _Container.Resolve<IExportWizard>().GetSavedOptions(search))
                Items.Add(item);
        }

        /// <summary>Writes the export file of the chosen mapping and closes the wizard.</summary>
        public ICommand RunCommand
        {
            get
            {
                return _RunCommand ?? (_RunCommand = new RelayCommand(param =>
                {
                    if (_SelectedItem == null || !_SelectedItem.DatabaseID.HasValue)
                    {
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Export", MessageContents = "Please select an export mapping." });
                        return;
                    }
                    try
                    {
                        _Container.Resolve<IExportServiceRunner>().Export(_SelectedItem.DatabaseID.Value, _ExportData, _SelectedItem.ExportMappingType == ExportType.Basic);
                        WindowState = PopupWindowState.Closed;
                    }
                    catch (Exception ex)
                    {
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Export Error", MessageContents = ex.Message });
                    }
                }, param => true));
            }
        }

        /// <summary>Opens the mapping editor for a new export mapping of this data.</summary>
        public ICommand CreateNewCommand
        {
            get
            {
                return _CreateNewCommand ?? (_CreateNewCommand = new RelayCommand(param =>
                {
                    EditMappingPopupViewModel editor = _Container.Resolve<EditMappingPopupViewModel>();
                    editor.AdditionalFields = AdditionalFields;
                    // Set before the data, whose setter loads the type's fields only when it is.
                    editor.GenerateColumnList = GenerateColumnList;
                    editor.ExportData = _ExportData;
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(editor);
                }, param => true));
            }
        }
    }
}
