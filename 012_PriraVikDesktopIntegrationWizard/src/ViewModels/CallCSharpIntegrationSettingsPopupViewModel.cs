using System;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Views;
using Unity;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels
{
    public interface ICallCSharpIntegrationSettingsPopupViewModel : IViewModel { }

    /// <summary>
    /// Setup popup of the call-C#-integration action: the full type name of the integration to
    /// call. Save stores the settings as the event's action sub-item.
    /// </summary>
    public class CallCSharpIntegrationSettingsPopupViewModel : PopupViewModelBase, ICallCSharpIntegrationSettingsPopupViewModel, ISubItemControl
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private CallCSharpIntegrationSettings _Settings = new CallCSharpIntegrationSettings();

        public CallCSharpIntegrationSettingsPopupViewModel(ICallCSharpIntegrationSettingsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Call C# Integration", Models.ModuleName.Name, "CallCSharpIntegrationSettings")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string FullAssemblyName { get { return _Settings.FullAssemblyName; } set { _Settings.FullAssemblyName = value; OnPropertyChanged("FullAssemblyName"); } }

        public int? DatabaseID { get; set; }
        public int? EventParentID { get; set; }

        public object Item
        {
            get { return _Settings; }
            set
            {
                if (value is CallCSharpIntegrationSettings)
                {
                    _Settings = (CallCSharpIntegrationSettings)value;
                    OnPropertyChanged("");
                }
            }
        }

        public Type ItemType { get { return typeof(CallCSharpIntegrationSettings); } }

        public SubItemType SubItemType { get { return SubItemType.Action; } }

        public string Name
        {
            get { return "Call C# Integration: " + _Settings.FullAssemblyName; }
            set { }
        }

        /// <summary>
        /// The integration to call is named by its full type name.
        /// </summary>
        public string ValidationErrors
        {
            get { return string.IsNullOrWhiteSpace(_Settings.FullAssemblyName) ? "Enter the integration's full type name.\n" : ""; }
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
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Call C# Integration", MessageContents = errors });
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
