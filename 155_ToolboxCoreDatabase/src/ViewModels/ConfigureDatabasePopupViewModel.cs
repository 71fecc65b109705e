/*
 * Backs a popup that saves a toolbox database connection as a provider source record. SetProvider
 * primes the popup from an existing record: it switches the button to update mode and remembers
 * the record's database ID. AddCommand then serializes the Connection object to XML and builds a
 * ProviderSource from it. A BackgroundWorker inserts or updates that record through an
 * IProviderSourceProvider resolved from the container. Progress and errors are reported by
 * publishing status and message events on the event aggregator, and the popup closes itself by
 * setting WindowState once the save completes without error.
 */
using System;
using System.Text;
using PriraVik.Client.Infrastructure;
using System.IO;
using Microsoft.Practices.Prism.Events;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;
using System.ComponentModel;
using System.Data.Entity.Infrastructure;
using System.Data.Entity;
using PriraVik.Database.BaseDBContext.Server;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Windows;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Imports;
using ToolboxCoreDatabase.Views;
using ToolboxCoreDatabase.Models;
using PriraVik.Client.Infrastructure.Services;

namespace ToolboxCoreDatabase.ViewModels
{
    public class ConfigureDatabasePopupViewModel : PopupDataSourceViewModelBase, IConfigureDatabasePopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Label for the action button; starts as Add and is switched to Update by SetProvider when
        /// the incoming record already has a database ID.
        /// </summary>
        private string _ButtonText = "Add";

        /// <summary>
        /// Null means no record exists yet, so the save inserts; a value makes the save update the
        /// record with that ID.
        /// </summary>
        private Nullable<int> _DatabaseID;
        
        /// <summary>
        /// Passes the view, container, three fixed strings and an initial Close window state to the
        /// base class. Connection starts as an empty object so AddCommand has something to
        /// serialize even if SetProvider is never called.
        /// </summary>
        public ConfigureDatabasePopupViewModel(IConfigureDatabasePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger
            , IUserSecurityPermissions securityRegistry)
            : base(view, container, "Configure Toolbox Connection", "Import Provider Toolbox Database", "ConfigureToolboxConnection", PopupWindowState.Close)
        {

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            Connection = new Models.ToolboxConnection();
      
        }

        #region Methods


        /// <summary>
        /// An empty result means valid; any non-empty text is shown as an error by AddCommand and
        /// stops the save before anything is serialized.
        /// </summary>
        String Validate()
        {
            return "";
        }

        #endregion
        #region Properties

        public Nullable<int> DatabaseID
        {
            get { return _DatabaseID; }
            set { _DatabaseID = value; }
        }

        /// <summary>
        /// A null source leaves everything unchanged. Otherwise the database, user and group IDs
        /// are copied and Connection is replaced with a fresh object, so the next save serializes
        /// that new instance.
        /// </summary>
        public override void SetProvider(PriraVik.BusinessObjects.ProviderSource s)
        {
            if (s != null)
            {
                //Setting providersource means we are updating
                if(s.DatabaseID.HasValue)
                {
                    ButtonText = "Update";
                }
                // Copied even when null, which puts the next save into insert mode.
                _DatabaseID = s.DatabaseID;
                UserID = s.UserID;
                GroupID = s.GroupID;
                Connection = new Models.ToolboxConnection();
                
            }

        }

        /// <summary>
        /// Private, so only the constructor and SetProvider assign it; it is the object AddCommand
        /// serializes into the record's XML.
        /// </summary>
        private Models.ToolboxConnection Connection { get; set; }
        #endregion

        #region Commands


        public System.Windows.Input.ICommand AddCommand
        {

            get
            {

                // Created lazily once and cached in _AddCommand, so every binding gets the same
                // command instance.
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(param =>
                        {
                           
                            String isValid = Validate();

                            if (isValid.Length > 0)
                            {
                                Message m = new Message()
                                {
                                    Title = "Error",
                                    MessageContents = isValid
                                };

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                return;
                            }

                   

                            try
                            {
                                                         
                                // Serialization runs on the calling thread before the worker
                                // starts, so a failure here lands in the catch below rather than
                                // in args.Error.
                                StringBuilder sb = new StringBuilder();
                                using (StringWriter stringwriter = new System.IO.StringWriter(sb))
                                {
                                    
                                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(ToolboxCoreDatabase.Models.ToolboxConnection));
                                    serializer.Serialize(stringwriter, Connection);
                                    
                                }
                                
                                // The save runs on a thread-pool thread; RunWorkerCompleted is
                                // raised back on the starting thread when it has a dispatcher
                                // synchronization context, which lets the completion handler set
                                // WindowState.
                                var worker = new BackgroundWorker();

                                worker.WorkerReportsProgress = true;
                                worker.WorkerSupportsCancellation = true;
                                // A fresh GUID ties the status dialog opened here to the
                                // StatusDialogCanceled event published on completion.
                                string processID = Guid.NewGuid().ToString();

                                OpenStatusEvent o = new OpenStatusEvent()
                                {
                                    AllowCancel = false,
                                    JobGUID = processID,
                                    Message = "Saving Connection",
                                    Title = "Saving: Toolbox Connection"

                                };

                                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(o);

                                // Resolved once per save and captured by the DoWork closure.
                                IProviderSourceProvider database = _Container.Resolve<IProviderSourceProvider>();
                                PriraVik.BusinessObjects.ProviderSource source = new PriraVik.BusinessObjects.ProviderSource();
                                source.CreateDate = DateTime.Now;
                                source.DatabaseID = _DatabaseID;
                                // The saved record carries null user and group IDs whatever
                                // SetProvider received.
                                source.GroupID = null;
                                source.Name = "Toolbox Database";
                                // Records the full name of ToolboxCoreDatabase.ToolboxConnection,
                                // a type in a different namespace from the
                                // Models.ToolboxConnection serialized above.
                                source.ProviderType = typeof(ToolboxCoreDatabase.ToolboxConnection).FullName;
                                source.UserID = null;
                                // The XML text is stored as a character array.
                                source.XML = sb.ToString().ToCharArray();
                                worker.DoWork += (s, args) =>
                                {

                                    // A null database ID inserts a new record and a value updates
                                    // the existing one; an exception from either call is delivered
                                    // to the completion handler as args.Error.
                                    if (_DatabaseID.HasValue)
                                    {
                                        database.Update(source);
                                    }
                                    else
                                    {
                                        database.Insert(source);
                                    }
                                   
                                    
                                };
                                // This runs whether the work succeeded or threw; the status
                                // dialog closes either way, the popup only after a save.
                                worker.RunWorkerCompleted += (s, args) =>
                                {


                                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                    if (args.Error != null)
                                    {
                                        Message em = new Message() { Title = "Database Error", MessageContents = "Error" + args.Error.Message };
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(em);
                                        return;
                                    }
                                    WindowState = PopupWindowState.Close;

                                };
                                // Returns at once, so the command handler finishes while the save
                                // is still running.
                                worker.RunWorkerAsync();



                            }
                            catch (Exception ex)
                            {

                                // Covers only the synchronous setup above (serialization,
                                // resolving the provider, publishing the status event), not the
                                // background save.
                                Message m = new Message()
                                {
                                    Title = "Database Error",
                                    MessageContents = "Error" + ex.Message.ToString()
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            }



                        }

                    , param => true);


                }

                return _AddCommand;
            }

        }




        #endregion
        #region INotifyPropertyChanged



        /// <summary>
        /// Raises property change so the bound button label refreshes when SetProvider switches it
        /// to Update.
        /// </summary>
        public string ButtonText
        {

            get { return _ButtonText; }
            set
            {
                _ButtonText = value;
                this.OnPropertyChanged("ButtonText");
            }
        }

        private RelayCommand _AddCommand = null;

        #endregion
    }
}
