/*
 * Backs the Edit Settings popup around a single DesignerSettings instance, which the constructor
 * creates and fills through Load before the popup is ever shown. Save persists that instance,
 * publishes DesignerSettingsSavedEvent carrying it so other parts of the designer can apply the
 * new values, and then closes the popup; Close only changes WindowState. Both commands are created
 * on first read and can always execute.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Label.PaperLabelDesigner.Events;
using PriraVik.Label.PaperLabelDesigner.Models;
using PriraVik.Label.PaperLabelDesigner.ViewModels;
using PriraVik.Client.Infrastructure;
using PriraVik.Label.PaperLabelDesigner.Views;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public class SettingsPopupViewModel : PopupViewModelBase, ISettingsPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private DesignerSettings _Settings;
        private RelayCommand _SaveCommand;
        private RelayCommand _CloseCommand;
        public SettingsPopupViewModel(ISettingsPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Edit Settings", ModuleNamez.Name, "PTDEditSettings", PopupWindowState.Close)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            // Settings are loaded once, at construction; nothing here loads them again when the
            // popup is reopened.
            var designsettings = new DesignerSettings();
            designsettings.Load();
            this.Settings = designsettings;
            this.PropertyChanged += SettingsPopupViewModel_PropertyChanged;
        }

        private void SettingsPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }

        public DesignerSettings Settings
        {
            get { return (_Settings); }
            set { _Settings = value; OnPropertyChanged("Settings"); }
        }
        public ICommand SaveCommand
        {
            get
            {

                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand
                    (
                       param =>
                       {
                           // With Settings set to null the command does nothing and the popup
                           // stays open.
                           if (this.Settings != null)
                           {
                               // Save runs before the publish, so subscribers receive settings
                               // that are already persisted.
                               this.Settings.Save();
                               _EventAggregator.GetEvent<DesignerSettingsSavedEvent>().Publish(this.Settings);
                               this.WindowState = PopupWindowState.Close;
                           }
                       },
                      param => true);
                }
                return _SaveCommand;
            }
        }

        public ICommand CloseCommand
        {
            get{
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand
                    (
                       param =>
                       {
                           // Closing calls neither Save nor Load, so edits already made to the
                           // Settings object stay in memory.
                           this.WindowState = PopupWindowState.Close;
                       },
                      param => true);
                }
                return _CloseCommand;

            }
        }
    }
}
