/*
 * Popup view model that collects a folder path and a source name, stores the path as
 * MIBEVIOConnection XML and saves it as a ProviderSource record. SetProvider loads an existing
 * source for editing, and the _DatabaseID it copies decides later whether the save updates or
 * inserts. AddCommand checks that the folder exists before calling Save. Save publishes a
 * status-dialog event, runs the insert or update on a BackgroundWorker, and on completion closes
 * that dialog and then either shows an error message or collapses the popup. All user feedback
 * goes out as events through the event aggregator.
 */
using Microsoft.Practices.Prism.Events;
using System;
using System.Windows.Controls;
using Microsoft.Practices.Unity;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects;
using PriraVik.Desktop.Import.MIBEVIOProvider.Views;
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;
using PriraVik.Desktop.Import.MIBEVIOProvider.Models;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Input;


namespace PriraVik.Desktop.Import.MIBEVIOProvider.ViewModels
{
    /// <summary>
    /// Popup that adds or edits an MIBEVIO import source. The path defaults to the shared
    /// application-data folder, and the source name defaults to one that includes this machine's
    /// name.
    /// </summary>
    public class MIBEVIOSetupViewModelPopupViewModel : PopupDataSourceViewModelBase, IFXCTSetupViewModelPopupViewModel
    {
        /// <summary>
        /// Used to open and close the status dialog and to show error messages; Save and AddCommand
        /// both publish through it.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Resolves IProviderSourceProvider each time Save runs.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Null means a new source. Only SetProvider sets it, and the worker in Save reads it to
        /// choose Update or Insert.
        /// </summary>
        private int? _DatabaseID = null;

        // Setup view header
        private String _SourceName = null;
        // Database Setup
        private String _ButtonText = null;

        // MIBEVIO Path
        private string _MIBEVIOPath = "";


        public MIBEVIOSetupViewModelPopupViewModel(IFXCTSetupViewModelPopupView view, IEventAggregator eventaggregator,
                                                   IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "MIBEVIO Database Setup", "MIBEVIO Data Provider", "PriraVikCustomerToolsSetup", PopupWindowState.Collapsed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
   
            ButtonText = "Add";
            // The field is assigned directly, so no MIBEVIOPath change notification is raised
            // while the object is being constructed. The default is the machine-wide
            // application-data folder plus a subfolder, with a trailing backslash.
            _MIBEVIOPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PriraVik Customer Tools\\";

            // For a machine named WS01 this gives "PriraVik Customer Tools on WS01". SetProvider
            // replaces it when an existing source is edited.
            SourceName = "PriraVik Customer Tools on " + System.Environment.MachineName;

            // Subscribed after the defaults are set, so those assignments never reach the handler.
            // The handler only reacts to WindowState.
            this.PropertyChanged += new PropertyChangedEventHandler(MIBEVIOSetupViewModelPopupViewModel_PropertyChanged);
        }

        public string MIBEVIOPath
        {
            get { return _MIBEVIOPath; }
            set
            {
                // Notification is raised on every assignment, even when the value is unchanged.
                // AddCommand and Save read the field when they run, so edits made through bindings
                // are picked up.
                _MIBEVIOPath = value;
                this.OnPropertyChanged("MIBEVIOPath");
            }
        }

        public string SourceName
        {
            get { return _SourceName; }
            set
            {
                _SourceName = value;
                this.OnPropertyChanged("SourceName");
            }
        }



        // Database setup tile textblock
        public string ButtonText
        {
            get { return _ButtonText; }
            set
            {
                this._ButtonText = value;
                this.OnPropertyChanged("ButtonText");
            }
        }


        //Initialize view for editing case, by reading the source settings that have been passed.
        public override void SetProvider(ProviderSource s)
        {
            if (s != null)
            {
                // With this set, Save updates the loaded record instead of inserting a new one.
                this._DatabaseID = s.DatabaseID;
                // UserID and GroupID come from the base class and are written back unchanged by
                // Save.
                this.UserID = s.UserID;
                this.GroupID = s.GroupID;
                this.SourceName = s.Name;

                // s.XML is a char array holding the MIBEVIOConnection XML that Save writes. If the
                // XML is malformed, Deserialize throws, and nothing here catches it.
                using (StringReader reader = new StringReader(new string(s.XML)))
                {
                    XmlSerializer xsSubmit = new XmlSerializer(typeof(MIBEVIOConnection));

                    MIBEVIOConnection con = (MIBEVIOConnection)xsSubmit.Deserialize(reader);

                    // Assigned through the property so bound controls refresh with the stored
                    // path.
                    this.MIBEVIOPath = con.Path;
                }
            }
        }

        //Serialize database settings into ProviderSource XML, add Provider source to database
        private void Save()
        {
            //Serialize MIBEVIO connection settings

            MIBEVIOConnection c = new MIBEVIOConnection();
            // Takes the path as it is at save time. AddCommand has already checked that this
            // folder exists.
            c.Path = _MIBEVIOPath;

            try
            {
                // Collects the XML that becomes source.XML, in the same format SetProvider
                // deserializes.
                StringBuilder xml = new StringBuilder();

                using (StringWriter writer = new StringWriter(xml))
                {

                    XmlSerializer xsSubmit = new XmlSerializer(typeof(MIBEVIOConnection));

                    // Serialization runs on the calling thread, so a failure here goes to the
                    // catch block below and no worker is started.
                    xsSubmit.Serialize(writer, c);
                }

                BackgroundWorker addDatabaseWorker = new BackgroundWorker();
                addDatabaseWorker.WorkerReportsProgress = true;
                addDatabaseWorker.WorkerSupportsCancellation = true;
                // The same GUID is sent with the open event and the later cancel event, which ties
                // both to one dialog.
                String processID = Guid.NewGuid().ToString();
                OpenStatusEvent dbStatusEvent = new OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Saving Connection",
                    Title = "Saving: " + SourceName
                };
                // The dialog opens before the worker starts and is closed in RunWorkerCompleted.
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(dbStatusEvent);

                // Resolved on the calling thread; the DoWork closure captures this instance.
                var database = _Container.Resolve<IProviderSourceProvider>();

                ProviderSource source = new ProviderSource();
                // Set to the current local time on both inserts and updates.
                source.CreateDate = DateTime.Now;
                source.DatabaseID = this._DatabaseID;
                source.GroupID = this.GroupID;
                source.Name = this.SourceName;
                source.ProviderType = typeof(MIBEVIODatabaseProvider).FullName;
                source.UserID = this.UserID;
                // Stored as a char array; SetProvider turns it back into a string before
                // deserializing.
                source.XML = xml.ToString().ToCharArray();

                addDatabaseWorker.DoWork += (s, args) =>
                {
                    // Reads the field when the worker runs. It has a value only if SetProvider
                    // loaded a source.
                    if (_DatabaseID.HasValue)
                    {
                        database.Update(source);
                    }
                    else
                    {
                        database.Insert(source);
                    }

                };
                // Runs after DoWork ends, whether or not it threw. So the status dialog is always
                // closed; the popup is collapsed only when the save succeeded.
                addDatabaseWorker.RunWorkerCompleted += (s, args) =>
                {
                    // The dialog is closed first, before the error check, so it closes on both
                    // outcomes.
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                    // Exceptions from Insert or Update arrive here through args.Error, not in the
                    // outer catch block.
                    if (args.Error != null)
                    {
                        Message em = new Message() { Title = "Database Error", MessageContents = "Error" + args.Error.Message };
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(em);
                        return;
                    }
                    // The popup stays open after an error, so the user can correct the input and
                    // try again.
                    this.WindowState = PopupWindowState.Collapsed;
                };
                addDatabaseWorker.RunWorkerAsync();


            }
            catch (Exception ex)
            {
                // Handles only synchronous failures, such as serialization, resolving the provider
                // or publishing the open event, which happen before the worker starts.
                Message m = new Message() { Title = "Database Error", MessageContents = "Error" + ex.Message.ToString() };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
        }



        // Database setup tile add update/command
        public ICommand AddCommand
        {
            get
            {
                // Created on first access and cached, so every get returns the same command
                // instance.
                if (_AddCommand == null)
                {
                    // The can-execute delegate always returns true, so the command is always
                    // enabled and the folder is checked only when it executes.
                    _AddCommand = new RelayCommand(
                            param => {
                                // Validate settings.
                                if (Directory.Exists(_MIBEVIOPath))
                                {
                                    // The folder check runs each time the command executes, so a
                                    // folder removed after the popup opened is caught here.
                                    this.Save();
                                }
                                else
                                {
                                    // Nothing is saved on this path; the popup stays as it is.
                                    Message m = new Message() { Title = "Error", MessageContents = "The folder for PriraVik Customer Tools does not exist.  Please select the folder where Customer Tools is installed."};
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                      
                                }
                            },
                            param => true
                        );
                }
                return _AddCommand;
            }
        }

        private RelayCommand _AddCommand = null;

        void MIBEVIOSetupViewModelPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every other property change is ignored.
            if (e.PropertyName == "WindowState")
            {
                if (this.WindowState == PriraVik.Client.Infrastructure.PopupWindowState.Maximized)
                {
                    Directory.Exists(_MIBEVIOPath);
               }
            }
        }

    }
}
