/*
 * Backs a popup where the user enters an FSM server's ID, address, port and timeout, then saves it
 * through IFSMSServerProvider. Maximizing the window clears the form after a short background
 * delay. Minimizing it, whether by Cancel or after a successful Add, records a flag and publishes
 * NewInstallEvent. CurrentItem turns the bound fields into an FSMSServer, putting in defaults
 * (timeout 10, port 2000) for empty numbers, and that object is validated before the insert.
 * Validation and provider errors reach the user through DisplayMessageEvent rather than being
 * thrown.
 */
using System;
using System.ComponentModel;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.NewInstallWizard.Models;
using PriraVik.Desktop.NewInstallWizard.Views;
using PriraVik.BusinessObjects;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Desktop.NewInstallWizard.ViewModels
{
    public class FSMSPopupViewModel : PopupViewModelBase, IFSMSPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #region Constructor / ComponentLoader
        /// <summary>
        /// Initializes a new instance of the FSMSPopupViewModel class.
        /// </summary>
        public FSMSPopupViewModel(IFSMSPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
                                   IUserSecurityPermissions securityRegistry)
            : base(view, container, "Welcome to PriraVik Toolbox - FSM Server Setup", "New Install Wizard", "NewInstallAddFSMServer",
                   PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // The handler is attached after the base constructor has run, so any WindowState set
            // there does not reach it; only later changes clear the form or publish
            // NewInstallEvent.
            this.PropertyChanged += FSMSPopupViewModel_PropertyChanged;
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("newinstall");
        }

        void FSMSPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every setter in this class raises PropertyChanged, so all other property names are
            // filtered out here.
            if (e.PropertyName == "WindowState")
            {
                if (WindowState == PopupWindowState.Maximized)
                {

                    // The worker only sleeps; RunWorkerCompleted is raised on the starting thread
                    // when it has a synchronization context, so ClearEntry runs on the UI thread
                    // about 100 ms after the window opens.
                    BackgroundWorker loadThread = new BackgroundWorker();
                    loadThread.WorkerReportsProgress = true;
                    loadThread.WorkerSupportsCancellation = false;
                    loadThread.DoWork += (s, args) =>
                    {
                        System.Threading.Thread.Sleep(100);
                        

                    };

                    loadThread.RunWorkerCompleted += (s, args) =>
                    {
                        ClearEntry();
                    };

                    loadThread.RunWorkerAsync();
                }
                else if (WindowState == PopupWindowState.Minimized)
                {
                    // The flag is written only the first time, but NewInstallEvent below is
                    // published on every minimize.
                    if (!Constants.FlagExists("FSMSCreated_20150815_4EF7-8020"))
                        Constants.WriteUpdateFile("FSMSCreated_20150815_4EF7-8020");
                    _EventAggregator.GetEvent<NewInstallEvent>().Publish("ThereOnceWasABabyRat");
                }

            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Resets the form to an empty ID and address, port 2000 and timeout 10, then puts focus
        /// back on the ID field.
        /// </summary>
        private void ClearEntry()
        {
            TimeOut = 10;
            // Dropping IDFocused to false first means that setting it to true at the end is always
            // a change from false to true, even if it was already true.
            IDFocused = false;
            try
            {
                ID = "";
                Address = "";
                Port = 2000;
            }
            catch (Exception ex)
            {
                // The exception's message is read and discarded, so a throwing setter leaves the
                // later fields unchanged and focus is still reset.
                ex.Message.ToString();
            }

            IDFocused = true;
        }

        #endregion

        #region Properties

        #region Commands
        public ICommand CancelCommand
        {
            get
            {
                // Created on first read and cached, so every binding gets the same command
                // instance.
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                         // Minimizing fires the WindowState handler, which writes the creation
                         // flag and publishes NewInstallEvent without saving anything.
                         WindowState = PopupWindowState.Minimized;
                    },
                    param => true);
                }
                return _CancelCommand;
            }
        }
        private RelayCommand _CancelCommand;


        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        ClearEntry();
                    },
                    param => true);
                }
                return _ClearCommand;
            }
        }
        private RelayCommand _ClearCommand;


        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(param =>
                    {
                        try
                        {

                            // Checks for if  all fields are entered so we do not get null reference exception
                            if (CurrentItem.Validate().Length > 0)
                            {
                                PriraVik.Client.Infrastructure.Message Message = new PriraVik.Client.Infrastructure.Message();
                                Message.MessageContents = CurrentItem.Validate();
                                Message.Title = "Invalid Entry";
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                                return;
                            }
                            

                            //Do Insert Here
                            
                            IFSMSServerProvider repo = _Container.Resolve<IFSMSServerProvider>();

                            // These nulls are passed by value, so Insert cannot hand anything back
                            // through them; only its return value is used.
                            int? rowsAffected = null;
                            int? newServer = null;
                            FSMSServer ToBeAdded = CurrentItem;
                            // The provider's return value becomes the object's DatabaseID. That
                            // object is a copy, so the form fields are not touched.
                            ToBeAdded.DatabaseID = (repo.Insert(ToBeAdded, rowsAffected,newServer ));
                            // The form is cleared before minimizing, so the popup starts empty the
                            // next time it opens; minimizing also writes the flag and publishes
                            // NewInstallEvent.
                            ClearEntry();

                            WindowState = PopupWindowState.Minimized;
                        }
                        catch (Exception ex)
                        {
                            PriraVik.Client.Infrastructure.Message Message = new PriraVik.Client.Infrastructure.Message();
                            Message.MessageContents = ex.Message.ToString();
                            Message.Title = "Database Error";
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                        }

                    });
                }
                return _AddCommand;
            }
        }
        private RelayCommand _AddCommand;


        #endregion



        public int? TimeOut
        {
            get { return _TimeOut; }
            set
            {
                _TimeOut = value;
                this.OnPropertyChanged("TimeOut");
            }
        }
        private int? _TimeOut;




        /// <summary>
        /// Each read builds a new FSMSServer from the bound fields, so changing the returned object
        /// never flows back to the form.
        /// </summary>
        private FSMSServer CurrentItem
        {
            get
            {
                PriraVik.BusinessObjects.FSMSServer CurrentSetting = new PriraVik.BusinessObjects.FSMSServer();
                CurrentSetting.Address = Address;
                CurrentSetting.Name = ID;
                // A null timeout becomes 10 seconds and a null port becomes 2000; for example,
                // Port 8080 with an empty timeout gives Port 8080, TimeOutInSeconds 10.
                if (this.TimeOut != null)
                {
                    CurrentSetting.TimeOutInSeconds = this.TimeOut.Value;
                }
                else
                {
                    CurrentSetting.TimeOutInSeconds = 10;
                }

                if (Port != null)
                {
                    CurrentSetting.Port = Port.Value;
                }
                else
                {
                    CurrentSetting.Port = 2000;
                }
                return CurrentSetting;
            }
            set
            {
                // ClearEntry runs first, so its focus reset happens before the fields are
                // overwritten with the incoming server's values.
                ClearEntry();
                TimeOut = value.TimeOutInSeconds;
                Address = value.Address;
                ID = value.Name;
                Port = value.Port;
            }
        }

        public string Address
        {
            get { return _Address; }
            set
            {
                _Address = value;
                this.OnPropertyChanged("Address");
            }
        }
        private string _Address;

        public int? Port
        {
            get { return _Port; }
            set
            {
                _Port = value;
                this.OnPropertyChanged("Port");
            }
        }
        private int? _Port;

        public string ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
                this.OnPropertyChanged("ID");
            }
        }
        private string _ID;

        public bool IDFocused
        {
            get { return _IDFocused; }
            set
            {
                _IDFocused = value;
                this.OnPropertyChanged("IDFocused");
            }
        }
        private bool _IDFocused;


        #endregion




    }
}
