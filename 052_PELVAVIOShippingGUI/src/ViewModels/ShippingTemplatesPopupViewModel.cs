/*
 * Backs a maximized popup that lists saved shipping templates and lets the user search them, and
 * create, clone, edit, delete or ship from them. The constructor resolves the template provider
 * and application commands from the Unity container, sets the search defaults, subscribes to
 * template events and starts the first load. Loading fetches every template into LoadedTemplates
 * on a background task. SearchTemplates then filters that cached list into Templates, and each
 * command that changes the cache runs it again. Creating, cloning and editing all go through
 * EditTemplate, which sets up a PopupMainViewModel and opens it as a separate popup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.GUI.Views;
using static PELVAVIO.Shipping.GUI.Models.EnumHelper;
using Languages = PriraVik.Languages;


namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// Keeps two template lists: LoadedTemplates, the full set from the last fetch, and Templates,
    /// the subset that matches the current search. Within this class, SearchTemplates is what
    /// derives the second list from the first.
    /// </summary>
    public class ShippingTemplatesPopupViewModel: PopupViewModelBase, IShippingTemplatesPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public ITNTTemplatesProvider TemplateProvider => _TemplateProvider;
        /// <summary>
        /// Resolved once in the constructor and read by the load and delete paths through the
        /// TemplateProvider property.
        /// </summary>
        private ITNTTemplatesProvider _TemplateProvider;
        public IApplicationCommands Commands => _Commands;
        private IApplicationCommands _Commands;

        /// <summary>
        /// Gates LoadTemplateDatabase; see the TemplateView property.
        /// </summary>
        private bool _TemplateView;
        private RelayCommand _CreateTemplateCommand;
        private RelayCommand _TemplateCloneCommand;
        private RelayCommand _TemplateDeleteCommand;
        private RelayCommand _SearchTemplateCommand;
        private RelayCommand _SearchTemplateClearCommand;
        private RelayCommand _TemplateEditCommand;
        private RelayCommand _TemplateShipCommand;
        private List<EnumListItem> _SearchTypes;
        private Search _TemplateSearchParameter;
        private string _TemplateSearchField;
        private string _TemplateSearchValue;
        private List<TemplateItem> _LoadedTemplates;
        private List<TemplateItem> _Templates;

        public ShippingTemplatesPopupViewModel(IShippingTemplatesPopupView view, IEventAggregator eventaggregator, IUnityContainer container
            , ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, Languages.Resources.Resources.ShipmentTemplatesTitle, "PELVAVIO Shipping", Languages.Resources.Resources.ShipmentTemplatesTitle, PopupWindowState.Maximized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // The provider and the application commands come from the container rather than from
            // constructor parameters.
            _TemplateProvider = _Container.Resolve<ITNTTemplatesProvider>();

            _Commands = _Container.Resolve<IApplicationCommands>();

            // The list of match modes comes from the Search enum through the helper, with Contains
            // as the starting mode.
            this.SearchTypes = GetAllowedEnumList(typeof(Search));
            TemplateSearchParameter = Search.Contains;
            // The column names are localized resource strings. SearchTemplates maps the selected
            // string back to TemplateFieldSearchNames by comparing it with these same resources,
            // so each entry added here needs a matching branch there.
            TemplateSearchColumns = new List<string>();
            TemplateSearchColumns.Add(Languages.Resources.Resources.Name);
            TemplateSearchColumns.Add(Languages.Resources.Resources.CompanyName);
            TemplateSearchColumns.Add(Languages.Resources.Resources.ContactName);
            TemplateSearchColumns.Add(Languages.Resources.Resources.Address1);
            TemplateSearchColumns.Add(Languages.Resources.Resources.City);
            TemplateSearchColumns.Add(Languages.Resources.Resources.Country);
            TemplateSearchColumns.Add(Languages.Resources.Resources.Reference);

            TemplateSearchField = Languages.Resources.Resources.Name;

            // The first fetch returns before any templates arrive, so LoadedTemplates and
            // Templates stay null until the background continuation sets them.
            RegisterEvents();
            LoadTemplateDatabase("");

        }

        /// <summary>
        /// Handles the CreateTemplate event and opens a blank editor with Clone false, unlike
        /// CreateTemplateCommand, which passes clone true.
        /// </summary>
        private void CreateTemplate(string str)
        {

            EditTemplate();
        }


        private void RegisterEvents()
        {
            try
            {
                // Each added template reloads the whole list from the provider, so the current
                // search is applied again to fresh data.
                _EventAggregator.GetEvent<PELVAVIOTemplateAddedEvent>().Subscribe(LoadTemplateDatabase);
                _EventAggregator.GetEvent<CreateTemplate>().Subscribe(CreateTemplate);
            }
            catch (Exception ex)
            {
                // A failed subscription is logged and published to the notification area instead
                // of being thrown, so the constructor goes on to the initial load.
                _Logger.Log(Languages.Resources.Resources.Error_ResolveError + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Error);
                UpdateNotificationArea(Languages.Resources.Resources.Error_ResolveError, Languages.Resources.Resources.Error_ResolveError + Environment.NewLine + ex.Message);

            }
        }

        private void UpdateNotificationArea(string title, string message)
        {
            // Without an aggregator the notification is dropped silently.
            if (this._EventAggregator != null)
            {
                this._EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload
                {
                    ReadMoreText = message,
                    ReadMoreTextTitle = title,
                    Text = title,
                });
            }
        }

        /// <summary>
        /// While true, LoadTemplateDatabase does nothing, and this includes reloads triggered by
        /// PELVAVIOTemplateAddedEvent.
        /// </summary>
        public bool TemplateView
        {
            get { return _TemplateView; }
            set { _TemplateView = value; OnPropertyChanged("TemplateView"); }
        }

        private void LoadTemplateDatabase(string code)
        {
            if (!this.TemplateView)
            {
                DatabaseMessage<List<TemplateItem>> template = new DatabaseMessage<List<TemplateItem>>();

                Exception exOutput = null;
                // The provider's async call is blocked on inside a pool thread, so callers such as
                // the constructor or an event publisher return at once.
                Task.Run(() =>
                {
                    try
                    {
                        // Exceptions go into exOutput instead of faulting the task. The task
                        // therefore always completes normally, and the OnlyOnRanToCompletion
                        // continuation always runs.
                        template = TemplateProvider.GetAsync().GetAwaiter().GetResult();
                    }
                    catch (Exception ex)
                    {
                        exOutput = ex;
                    }
                    
                }).ContinueWith((antecedent) =>
                {
                    // A message with Status false is logged and the lists stay as they were. On
                    // success the cache is replaced and the search filter is applied again.
                    if(!template.Status)
                    {
                        string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                        _Logger.Log(methodName + Environment.NewLine + template.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Error);
                    }
                    else
                    {
                        LoadedTemplates = template.Result;
                        SearchTemplates();
                    }


                    // A captured exception is logged after the status branch.
                    if (exOutput != null)
                    {
                        string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                        _Logger.Log(methodName + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Error);
                    }
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
            }
        }

        public ICommand CreateTemplateCommand
        {
            get
            {
                if (_CreateTemplateCommand == null)
                {
                    // Passes no id and clone true, so EditTemplate opens an empty editor and skips
                    // LoadTemplate.
                    _CreateTemplateCommand = new RelayCommand(param => this.EditTemplate(null, true), param => true);
                }
                return _CreateTemplateCommand;
            }
        }

        public ICommand TemplateCloneCommand
        {
            get
            {
                if (_TemplateCloneCommand == null)
                {
                    _TemplateCloneCommand = new RelayCommand(param => {

                        // Acts only on a TemplateItem that has a DatabaseID. Any other parameter
                        // does nothing.
                        if (param != null && param is TemplateItem)
                        {
                            TemplateItem ti = (TemplateItem)param;
                            if (ti != null && ti.DatabaseID != null)
                                EditTemplate(ti.DatabaseID, true);

                        }
                        
                    }, param => true);
                }
                return _TemplateCloneCommand;
            }
        }

        /// <summary>
        /// Opens the shipment editor. With an id it loads that template, as a copy when clone is
        /// true. Without one the editor starts empty.
        /// </summary>
        private void EditTemplate(int? id=null, bool clone=false)
        {
            // The resolved view model has its id, name and panel visibility reset before
            // TemplateID and Clone are set again from the arguments.
            PopupMainViewModel main = _Container.Resolve<PopupMainViewModel>();
            main.FocusStart = false;
            main.TemplateID = null;
            main.TemplateName = "";
            main.TemplatesVisible = false;
            main.HistoryVisible = false;
            main.BatchVisible = false;
            main.TemplatesVisible = false;
            main.TemplateView = true;
            main.TemplateID = id;
            main.Clone = clone;
            // The popup is opened before FocusStart is set back to true and before LoadTemplate
            // runs.
            _Commands.OpenPopupView(Languages.Resources.Resources.ShipmentTemplate, main);
            main.FocusStart = true;
            if (id != null)
            {
                //Move any template loading after we have been bound..
                main.LoadTemplate((int)id, clone);
            }
        }

        public ICommand TemplateDeleteCommand
        {
            get
            {
                if (_TemplateDeleteCommand == null)
                {
                    _TemplateDeleteCommand = new RelayCommand(param => {
                        // A null parameter or one that is not a TemplateItem is ignored, and no
                        // dialog is shown.
                        if (param != null && param is TemplateItem)
                        {
                            TemplateItem type = (TemplateItem)param;
                            DialogBox message = new DialogBox
                            {
                                Title = Languages.Resources.Resources.Delete + "?",
                                Message = Languages.Resources.Resources.TemplateDelete
                            };
                            message.Buttons.Yes = true;
                            message.Buttons.No = true;
                            // The status starts as No. If Show throws, or the user gives any
                            // answer other than Yes, the template is kept.
                            DialogBoxStatus dboxstatus = DialogBoxStatus.No;

                            BackgroundWorker bgw = new BackgroundWorker();
                            bgw.WorkerReportsProgress = true;
                            bgw.WorkerSupportsCancellation = false;
                            
                            DialogBoxService DBService = _Container.Resolve<DialogBoxService>();
                            Exception exOutput = null;
                            // The confirmation dialog is shown from a pool thread, and the
                            // continuation acts on the user's answer.
                            Task.Run(() =>
                            {
                                try
                                {
                                    dboxstatus = DBService.Show(message);
                                }
                                catch (Exception ex)
                                {
                                    exOutput = ex;
                                }
                            }).ContinueWith((antecedent) =>
                            {
                                if (exOutput == null && dboxstatus == DialogBoxStatus.Yes)
                                {
                                    try
                                    {
                                        // If DatabaseID is null the cast throws
                                        // InvalidOperationException. That exception is caught and
                                        // logged, and nothing is removed from the cache.
                                        TemplateProvider.DeleteAsync((int)type.DatabaseID);
                                        // Removes every cached entry with the same id, so
                                        // duplicates go together. The list is trimmed locally
                                        // instead of being reloaded.
                                        LoadedTemplates.RemoveAll(k => k.DatabaseID==type.DatabaseID);
                                    }
                                    catch (Exception ex)
                                    {
                                        exOutput = ex;
                                    }
                                }

                                if (exOutput != null)
                                {
                                    string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                                    _Logger.Log(methodName + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Error);
                                }
                                // Runs whatever the outcome, so Templates is rebuilt from the
                                // cache, trimmed or not.
                                SearchTemplates();
                            }, TaskContinuationOptions.OnlyOnRanToCompletion);

                        }
                    }, param => true);
                }
                return _TemplateDeleteCommand;
            }
        }

        public ICommand SearchTemplateCommand
        {
            get
            {
                if (_SearchTemplateCommand == null)
                {
                    _SearchTemplateCommand = new RelayCommand(param => {
                        SearchTemplates();
                    }, param => true);
                }
                return _SearchTemplateCommand;
            }
        }

        public ICommand SearchTemplateClearCommand
        {
            get
            {
                if (_SearchTemplateClearCommand == null)
                {
                    _SearchTemplateClearCommand = new RelayCommand(param => {
                        // An empty field matches none of the column resources, so SearchTemplates
                        // falls back to Name. The empty value is then passed to Valid for each
                        // template.
                        TemplateSearchField = "";
                        TemplateSearchValue = "";
                        SearchTemplates();
                    }, param => true);
                }
                return _SearchTemplateClearCommand;
            }
        }

        public ICommand TemplateEditCommand
        {
            get
            {
                if (_TemplateEditCommand == null)
                {
                    _TemplateEditCommand = new RelayCommand(param => {
                        if (param != null && param is TemplateItem)
                        {
                            TemplateItem ti = (TemplateItem)param;
                            // A TemplateItem with a null DatabaseID opens an empty editor, because
                            // EditTemplate only loads when it has an id.
                            EditTemplate(ti.DatabaseID, false);
                        }
                    }, param => true);
                }
                return _TemplateEditCommand;
            }
        }

        public ICommand TemplateShipCommand
        {
            get
            {
                if (_TemplateShipCommand == null)
                {
                    _TemplateShipCommand = new RelayCommand(param => {
                        if (param != null && param is TemplateItem)
                        {
                            TemplateItem ti = (TemplateItem)param;
                            // Only templates with an id are published. Listeners of
                            // TemplateShipEvent receive the id as a plain int.
                            if(ti.DatabaseID!=null)
                                this._EventAggregator.GetEvent<TemplateShipEvent>().Publish((int)ti.DatabaseID);
                        }
                    }, param => true);
                }
                return _TemplateShipCommand;
            }
        }

        public List<EnumListItem> SearchTypes
        {
            get { return _SearchTypes; }
            set
            {
                _SearchTypes = value;
                OnPropertyChanged("SearchTypes");
            }
        }

        public Search TemplateSearchParameter
        {
            get { return _TemplateSearchParameter; }
            set
            {
                _TemplateSearchParameter = value;
                OnPropertyChanged("TemplateSearchParameter");
            }
        }

        public string TemplateSearchField
        {
            get { return _TemplateSearchField; }
            set
            {
                _TemplateSearchField = value;
                OnPropertyChanged("TemplateSearchField");
            }
        }

        public string TemplateSearchValue
        {
            get { return _TemplateSearchValue; }
            set
            {
                _TemplateSearchValue = value;
                OnPropertyChanged("TemplateSearchValue");
            }
        }

        public List<string> TemplateSearchColumns
        {
            get; set;
        }

        /// <summary>
        /// Only the load continuation replaces this list. Delete edits it in place without raising
        /// a change notification, and SearchTemplates then reassigns Templates.
        /// </summary>
        public List<TemplateItem> LoadedTemplates
        {
            get { return _LoadedTemplates; }
            private set
            {
                _LoadedTemplates = value;
                OnPropertyChanged("LoadedTemplates");
            }
        }

        public List<TemplateItem> Templates
        {
            get { return _Templates; }
            set { _Templates = value; OnPropertyChanged("Templates"); }
        }
        /// <summary>
        /// Rebuilds Templates from LoadedTemplates using the selected column, match mode and value.
        /// </summary>
        private void SearchTemplates()
        {
            try
            {
                // Assigned first so that if the filtering below throws, Templates still shows the
                // unfiltered cache.
                Templates = LoadedTemplates;

                // Field text that matches no column resource, such as the empty string set by
                // SearchTemplateClearCommand, searches by Name. For example, selecting the
                // localized City string maps to TemplateFieldSearchNames.City.
                TemplateFieldSearchNames searchField = TemplateFieldSearchNames.Name;

                if (TemplateSearchField == Languages.Resources.Resources.Name)
                    searchField = TemplateFieldSearchNames.Name;
                else if (TemplateSearchField == Languages.Resources.Resources.CompanyName)
                    searchField = TemplateFieldSearchNames.Company;
                else if (TemplateSearchField == Languages.Resources.Resources.ContactName)
                    searchField = TemplateFieldSearchNames.Contact;
                else if (TemplateSearchField == Languages.Resources.Resources.Address1)
                    searchField = TemplateFieldSearchNames.Address1;
                else if (TemplateSearchField == Languages.Resources.Resources.City)
                    searchField = TemplateFieldSearchNames.City;
                else if (TemplateSearchField == Languages.Resources.Resources.Country)
                    searchField = TemplateFieldSearchNames.Country;
                else if (TemplateSearchField == Languages.Resources.Resources.Reference)
                    searchField = TemplateFieldSearchNames.Reference;


                List<TemplateItem> results = new List<TemplateItem>();
                // If LoadedTemplates is still null, for instance before the first load finishes,
                // this loop throws. The catch swallows the exception, and Templates stays null.
                foreach (TemplateItem ti in this.LoadedTemplates)
                {
                    // A null search value becomes the empty string, so Valid never receives null.
                    // TemplateItem.Valid decides what counts as a match.
                    if (ti.Valid(searchField, TemplateSearchParameter, TemplateSearchValue ?? ""))
                        results.Add(ti);
                }
                // A new list instance is assigned each time, so the property change is raised with
                // a fresh collection.
                Templates = results;
 
            }
            catch (Exception)
            {

            }
        }
        #region helpers


        /// <summary>
        /// Forwards to EnumHelper.GetEnumList and returns its list unchanged.
        /// </summary>
        private List<EnumListItem> GetAllowedEnumList(Type t)
        {   
            List<EnumListItem> items = EnumHelper.GetEnumList(t);
            return items;
        }


        #endregion

    }
}
