/*
 * Lets the user pick one integration name for a wizard event sub-item and save it. The constructor
 * fills Integrations with a no-integration entry, the display names of registered integrations,
 * and the integrations defined in the wizard engine. Save builds an immediate sub-item from
 * DatabaseID, EventParentID and the selection wrapped in a ChangeIntegrationSetting. It inserts or
 * updates that sub-item through the event sub-item provider, announces the saved ID and minimizes
 * the popup. Item and Name carry the selection to and from the stored sub-item.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Integration;
using System;
using System.Collections.Generic;
using PriraVik.Desktop.Integration.GUI.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper;
using System.Windows.Input;
using System.Xml.Serialization;
using PriraVik.Desktop.Integration.GUI.Actions;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventViews.Views;
using Message = PriraVik.Client.Infrastructure.Message;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public class ChangeIntegrationActionPopupViewModel : PopupViewModelBase, IChangeIntegrationActionPopupViewModel
    {
        /// <summary>
        /// Dependency injected variables
        /// </summary>
        #region DependencyInjectedVariables

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        #endregion

        #region Constructors
        /// <summary>
        /// The popup starts minimized and Show opens it. Integrations are loaded once here, so
        /// integrations registered after construction are not listed.
        /// </summary>
        public ChangeIntegrationActionPopupViewModel(IChangeIntegrationActionPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) :
            base(view,container, "Link - Change Selected Integration", "Link User Interface", "ChangeSelectedSender", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            LoadSenders();

        }

        #endregion



        public void Dispose()
        {

        }

        public string SelectedIntegration { get { return _SelectedIntegration; } set { _SelectedIntegration = value; OnPropertyChanged("SelectedIntegration"); } }

        private string _SelectedIntegration;

        #region Senders

        public List<string> Integrations { get { return _Integrations; } set { _Integrations = value; OnPropertyChanged("Integrations"); } }

        private List<string> _Integrations;


        private bool _LoadingSenderDatabase = false;

        /// <summary>
        /// Get all known integrations and those defined in the builder
        /// </summary>
        private void LoadSenders()
        {
            if (_LoadingSenderDatabase == true)
            {
                return;
            }

            // The list order is fixed: '[No Integration]' comes first and is selected, then each
            // registered IIntegration's display name, then each wizard integration's name. Names
            // are not deduplicated. Each source has its own try block, so a failure in the first
            // source keeps the default entry and still lets the second source add its names.
            List<string> tempIntegrations = new List<string>();
            try
            {
                string noHandlerFound = "[No Integration]";

                tempIntegrations.Add(noHandlerFound);
                SelectedIntegration = noHandlerFound;

                // Pick up any known integrations
                try
                {
                    IEnumerable<IIntegration> integs = _Container.ResolveAll<IIntegration>();
                    foreach (var i in integs)
                    {
                        tempIntegrations.Add(i.IntegrationDisplayName);
                    }
                }
                catch (Exception)
                {
                    //Didnt see any integrations
                }

                //pick up integrations defined in the builder
                try
                {
                    var wizards = _Container.Resolve<IIntegrationWizardEngine>();
                    if (wizards != null)
                    {
                        var integrationWizards = wizards.GetWizardIntegrations();
                        if (integrationWizards != null)
                        {
                            foreach (var i in integrationWizards)
                            {
                                tempIntegrations.Add(i.Name);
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
                //unable to load senders
            }

            _LoadingSenderDatabase = false;

            // Integrations is assigned once at the end, so the bound list changes in a single
            // notification. SelectedIntegration was already set to the first entry.
            Integrations = tempIntegrations;
        }

        #endregion

        #region Shipments

        /// <summary>
        /// Null means the sub-item is not stored yet: Save inserts it and keeps the returned ID,
        /// otherwise Save updates it. Neither property raises a change notification.
        /// </summary>
        public int? DatabaseID { get { return _DatabaseID; } set { _DatabaseID = value; } }
        private int? _DatabaseID;
        public int? EventParentID { get { return _EventParentID; } set { _EventParentID = value; } }
        private int? _EventParentID;

        #endregion

        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                        param =>
                        {
                            // Resets the selection to the first entry, the no-integration choice.
                            // FocusStart goes false and then true so the view sees a change.
                            FocusStart = false;

                            SelectedIntegration = Integrations[0];
                            FocusStart = true;
                        },
                        param =>
                        {
                            return true;
                        }
                        );
                }

                return _ClearCommand;
            }
        }

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        param =>
                        {
                            this.WindowState = PopupWindowState.Minimized;
                        },
                        param =>
                        {
                            return true;
                        }
                        );
                }

                return _CancelCommand;
            }
        }

        /// <summary>
        /// Builds a new sub-item on each read, and a missing database or event ID is sent as -500.
        /// It always uses an immediate join and item type, and takes Item and Name from the current
        /// selection.
        /// </summary>
        private WizardEventSubItem DatabaseItem
        {
            get
            {
                WizardEventSubItem t = new WizardEventSubItem();
                if (DatabaseID == null)
                {
                    t.DatabaseID = -500;
                }
                else
                {
                    t.DatabaseID = DatabaseID.Value;
                }
                if (EventParentID == null)
                {
                    t.EventID = -500;
                }
                else
                {
                    t.EventID = EventParentID.Value;
                }
                t.Item = Item;
                t.Name = Name;
                t.JoinType = SubItemJoinType.Immediately;
                t.ItemType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.Immediate;
                
                return t;
            }
        }

        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        param =>
                        {                            
                            try
                            {
                                // A failure to resolve, insert or update goes to the catch, which
                                // shows a database error and leaves the popup open. The saved
                                // event and the minimize run only on success, carrying the ID from
                                // the insert or the existing one.
                                var vDataProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                                var vItem = this.DatabaseItem;
                                if (DatabaseID == null)
                                {
                                    DatabaseID = vDataProvider.Insert(vItem);
                                }
                                else
                                {
                                    vDataProvider.Update(vItem);
                                }
                                _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);

                                this.WindowState = PopupWindowState.Minimized;
                            }
                            catch (Exception e)
                            {
                                Message vMessage = new Message()
                                {
                                Title = "Database Error"
                                ,MessageContents = "Error saving sender: " + e.Message
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(vMessage);
                               
                            }

                        },
                        param =>
                        {
                            return true;
                        }
                        );
                }

                return _SaveCommand;
            }
        }

        /// <summary>
        /// The getter wraps the current selection in a new ChangeIntegrationSetting. The setter
        /// restores the selection from one and ignores null or any other type, keeping the previous
        /// selection.
        /// </summary>
        public object Item
        {
            get
            {
                return new ChangeIntegrationSetting() { Name = SelectedIntegration };
            }
            set
            {
                if (value != null && value is ChangeIntegrationSetting)
                {
                    var sis = (ChangeIntegrationSetting)value;
                    SelectedIntegration = sis.Name;
                }
            }
        }

        public Type ItemType
        {
            get
            {
                return typeof(ChangeIntegrationSetting);
            }
        }

        /// <summary>
        /// Derived from the selection, so the default gives 'Select Integration: [No Integration]'.
        /// Assigned values are ignored.
        /// </summary>
        public string Name
        {
            get
            {
                return "Select Integration: " + SelectedIntegration;
            }
            set
            {

            }
        }

        /// <summary>
        /// Opens the popup by publishing this view model on the OpenPopupWindow event.
        /// </summary>
        public void Show()
        {
            if (this != null)
            {
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
            }
        }

        public PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType SubItemType
        {
            get
            {
                return PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.Immediate;
            }
        }

        /// <summary>
        /// Always empty, so this popup never reports validation errors.
        /// </summary>
        public string ValidationErrors
        {
            get { return ""; }
        }


    }

}
