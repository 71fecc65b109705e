/*
 * Lists the data source translation items for one owner in a popup and offers commands to run,
 * delete, edit, clone and create them. Load fills the list. The constructor calls it, and it is
 * also subscribed to SaveTranslatorEvent, so each publish of that event reloads the grid. Load
 * hops onto the UI dispatcher, clears Items, queries the IDataSourceTranslationProvider on a
 * BackgroundWorker and adds the results sorted by name. The commands resolve their services from
 * the Unity container each time they run and pass the current Owner and AdditionalKeys through the
 * info property. Failures of background work reach the user as DisplayMessageEvent messages.
 */
namespace PriraVik.Desktop.File.Translator.ViewModels
{
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.DataSourceTranslation.BusinessObjects;
    using PriraVik.DataSourceTranslation.BusinessObjects.DataProviders;
    using PriraVik.DataSourceTranslation.BusinessObjects.Services;
    using PriraVik.Desktop.File.Translator.Events;
    using PriraVik.Desktop.File.Translator.Services;
    using PriraVik.Desktop.File.Translator.Views;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// The base constructor receives the window caption, group name, an event name and the TopMost
    /// state, so the popup is created in its open state.
    /// </summary>
    public class MainFileParserViewModel : PopupViewModelBase, IMainFileParserViewModel
    {
        #region Private Properties

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion Private Properties

        #region Public Properties

        /// <summary>
        /// The constructor sets this to an empty dictionary. Each info object gets this same
        /// dictionary instance, so entries added here reach every later create, edit or clone call.
        /// </summary>
        private Dictionary<string, object> _AdditionalKeys;
        public Dictionary<string, object> AdditionalKeys
        {
            get
            {
                return this._AdditionalKeys;
            }
            set
            {
                this._AdditionalKeys = value;
                this.OnPropertyChanged("AdditionalKeys");
            }
        }
        /// <summary>
        /// Owner is the filter passed to the provider in Load and the OwnerName in info. Setting it
        /// does not reload the list, because Load runs only at construction and on
        /// SaveTranslatorEvent.
        /// </summary>
        private string _Owner = "Core";
        public string Owner
        {
            get { return this._Owner; }
            set { this._Owner = value; this.OnPropertyChanged("Owner"); }
        }
        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">Unity container.</param>
        public MainFileParserViewModel(IMainFileParserView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Edit Data Source Translations", "File Translator", "TranslateDataSourceLinkEvent", PopupWindowState.TopMost)
        {
            this.AdditionalKeys = new Dictionary<string, object>();

            this.Items = new ObservableCollection<TranslationItem>();

            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            // Load takes a single string, so it binds as the event's handler and ignores the
            // payload. Every save published through the aggregator therefore triggers a full
            // reload.
            this._EventAggregator.GetEvent<SaveTranslatorEvent>().Subscribe(this.Load);

            // Load only queues work on the dispatcher, so the grid is filled some time after the
            // constructor returns, not during it.
            this.Load();
            this.PropertyChanged += this.MainFileParserViewModel_PropertyChanged;
        }

        void MainFileParserViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Keeps the menu flag in step with the window: opening shows the stored flag in
            // ShowMenu, any other state (a close) stores ShowMenu as the flag.
            if (e.PropertyName == "WindowState")
            {
                if (this.WindowState == PopupWindowState.TopMost)
                {
                    this.ShowMenu = Models.ShowFlag.ShowOnMenu;
                }
                else
                {
                    Models.ShowFlag.ShowOnMenu = this.ShowMenu;
                }
            }
        }

        /// <summary>
        /// The parameter exists only to match the event signature and is never read. The default
        /// lets the constructor call Load with no argument.
        /// </summary>
        private void Load(string s1 = "")
        {
            // The body is queued on the application dispatcher so that Clear and Add on the
            // ObservableCollection happen on the UI thread. The worker is started there too, so
            // RunWorkerCompleted also runs on the UI thread.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (this.Items == null)
                {
                    this.Items = new ObservableCollection<TranslationItem>();
                }

                // The grid is emptied before the query starts, so it shows no rows while loading
                // and stays empty if the query fails.
                this.Items.Clear();

                List<TranslationItem> items = new List<TranslationItem>();

                // A provider is resolved on every load instead of being held in a field.
                IDataSourceTranslationProvider database = this._Container.Resolve<IDataSourceTranslationProvider>();

                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;

                // The provider query runs off the UI thread; the result replaces the empty list
                // captured above, so if Get throws, the completed handler reports the error and
                // adds nothing.
                worker.DoWork += (s, args) =>
                {
                    items = database.Get(this.Owner);
                };
                worker.RunWorkerCompleted += (s, args) =>
                {
                    // On error the handler returns early, leaving Items empty after the Clear
                    // above.
                    if (args.Error != null)
                    {
                        Message m = new Message();
                        m.Title = "Error";
                        m.MessageContents = args.Error.Message;
                        this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        return;
                    }
                    // Items are added in ascending Name order using the default string comparer.
                    // For example, rows named "Zeta" and "alpha" come out as "alpha", then "Zeta".
                    foreach (TranslationItem I in items.OrderBy(k => k.Name))
                    {
                        this.Items.Add(I);
                    }
                };
                worker.RunWorkerAsync();
            }), null);
        }
        #endregion Constructor

        /// <summary>
        /// Information for data grid.
        /// </summary>
        private ObservableCollection<TranslationItem> _Items;
        public ObservableCollection<TranslationItem> Items
        {
            get
            {
                return this._Items;
            }
            set
            {
                this._Items = value;
                this.OnPropertyChanged("Items");
            }
        }

        /// <summary>
        /// Kept in step with Models.ShowFlag.ShowOnMenu by the WindowState handler, which copies
        /// the flag in on open and out on any other state.
        /// </summary>
        private bool _ShowMenu;
        public bool ShowMenu
        {
            get { return this._ShowMenu; }
            set { this._ShowMenu = value; this.OnPropertyChanged("ShowMenu"); }
        }

        // RunCommand
        private RelayCommand _RunCommand;
        /// <summary>
        /// RunCommand
        /// </summary>
        public System.Windows.Input.ICommand RunCommand
        {
            // Like the other commands here, the RelayCommand is built on first read and cached.
            // Its can-execute delegate always returns true, so the bound control is never
            // disabled.
            get
            {
                if (this._RunCommand == null)
                {
                    this._RunCommand = new RelayCommand(
                        (param) =>
                        {
                            // A parameter that is not a TranslationItem, including null, makes the
                            // command do nothing.
                            if (param is TranslationItem)
                            {
                                TranslationItem item = (TranslationItem)param;
                                IDataSourceTranslationProvider database = this._Container.Resolve<IDataSourceTranslationProvider>();

                                ITranslatFile run = this._Container.Resolve<ITranslatFile>();

                                BackgroundWorker worker = new BackgroundWorker();
                                worker.WorkerReportsProgress = true;
                                worker.WorkerSupportsCancellation = false;
                                // Both values are passed to TranslateFileData unchanged: an empty
                                // output file name and notify set to true.
                                string output = "";
                                bool notify = true;
                                
                                worker.DoWork += (s, args) =>
                                {
                                    // There is no null check on DatabaseID here. If it has no
                                    // value, .Value throws InvalidOperationException inside
                                    // DoWork, and the completed handler shows that message.
                                    run.TranslateFile(new TranslateFileData() { DatabaseID = item.DatabaseID.Value, Notify = notify, OutputFile = output });
                                };

                                // An exception from TranslateFile is captured by the worker and
                                // shown to the user on completion.
                                worker.RunWorkerCompleted += (s, args) =>
                                {
                                    // Only failures produce feedback. A successful run shows
                                    // nothing and does not reload Items.
                                    if (args.Error != null)
                                    {
                                        Message m = new Message();
                                        m.Title = "Error";
                                        m.MessageContents = args.Error.Message;
                                        this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                    }
                                };
                                worker.RunWorkerAsync();
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                }

                return this._RunCommand;
            }
        }

        // DeleteCommand
        private RelayCommand _DeleteCommand;
        /// <summary>
        /// DeleteCommand
        /// </summary>
        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                if (this._DeleteCommand == null)
                {
                    this._DeleteCommand = new RelayCommand(
                        (param) =>
                        {
                            if (param is TranslationItem)
                            {
                                TranslationItem item = (TranslationItem)param;
                                // A row with no DatabaseID exists only in the grid and is simply
                                // removed. A row with an ID is first deleted through the service.
                                // If DeleteTranslation throws, the exception leaves the command
                                // before Remove, so the row stays.
                                if (item.DatabaseID != null)
                                {
                                    IDataSourceTranslationService service = this._Container.Resolve<IDataSourceTranslationService>();
                                    service.DeleteTranslation(item.DatabaseID.Value);
                                }
                                this.Items.Remove(item);
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                }

                return this._DeleteCommand;
            }
        }

        // EditCommand
        private RelayCommand _EditCommand;
        /// <summary>
        /// EditCommand
        /// </summary>
        public System.Windows.Input.ICommand EditCommand
        {
            get
            {
                if (this._EditCommand == null)
                {
                    this._EditCommand = new RelayCommand(
                        (param) =>
                        {
                            if (param is TranslationItem)
                            {
                                TranslationItem item = (TranslationItem)param;
                                // Edit opens nothing for a row without a DatabaseID. The service
                                // receives the stored ID together with the current owner and keys.
                                if (item.DatabaseID != null)
                                {
                                    IDataSourceTranslationService service = this._Container.Resolve<IDataSourceTranslationService>();
                                    service.EditMapping(item.DatabaseID.Value, this.info);
                                }
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                }

                return this._EditCommand;
            }
        }

        // CloneCommand
        private RelayCommand _CloneCommand;
        /// <summary>
        /// CloneCommand
        /// </summary>
        public System.Windows.Input.ICommand CloneCommand
        {
            get
            {
                if (this._CloneCommand == null)
                {
                    this._CloneCommand = new RelayCommand(
                        (param) =>
                        {
                            if (param is TranslationItem)
                            {
                                TranslationItem item = (TranslationItem)param;
                                // As with edit, cloning needs a stored DatabaseID. Rows that exist
                                // only in the grid are ignored.
                                if (item.DatabaseID != null)
                                {
                                    IDataSourceTranslationService service = this._Container.Resolve<IDataSourceTranslationService>();
                                    service.CloneEditTranslation(item.DatabaseID.Value, this.info);
                                }
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                }

                return this._CloneCommand;
            }
        }

        /// <summary>
        /// Each read builds a new TranslationCreateEditInformation from the current Owner and the
        /// shared AdditionalKeys dictionary. A change to Owner between two commands is therefore
        /// picked up.
        /// </summary>
        private TranslationCreateEditInformation info
        {
            get { return new TranslationCreateEditInformation() { OwnerName = Owner, AdditionalKeys = AdditionalKeys }; }
        }

        // CreateNewCommand
        private RelayCommand _CreateNewCommand;
        /// <summary>
        /// CreateNewCommand
        /// </summary>
        public System.Windows.Input.ICommand CreateNewCommand
        {
            get
            {
                if (this._CreateNewCommand == null)
                {
                    this._CreateNewCommand = new RelayCommand(
                        (param) =>
                        {
                            // Create ignores the command parameter and runs whatever row is
                            // selected. The new translation does not appear in Items unless a
                            // SaveTranslatorEvent later triggers Load.
                            IDataSourceTranslationService service = this._Container.Resolve<IDataSourceTranslationService>();
                            service.CreateNewEdit(this.info);
                        },
                        (param) =>
                        {
                            return true;
                        });
                }

                return this._CreateNewCommand;
            }
        }
    }
}
