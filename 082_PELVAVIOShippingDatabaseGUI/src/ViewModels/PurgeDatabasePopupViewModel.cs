/*
 * Runs a typed-confirmation dialog for a chosen database scope and publishes a PurgeDatabaseEvent
 * once the user confirms. The constructor fills SecuredSourceList from DatabaseSecurity, drops its
 * GlobalUserGroup entries and selects the first entry that remains. SetDatabase may later pick a
 * different entry, and changes to DatabaseName or SelectedSecuredList rebuild Message through
 * SetMessage. Typing CONFIRM, PROCEED or YES into ConfirmText turns OkayEnabled on, and
 * OkayCommand then sends the selected scope with PurgeID before closing. A PropertyChanged
 * handler, attached in the constructor and detached in Dispose, pulses FocusStart whenever the
 * window is maximized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Threading;
using System.Reflection;
using Unity;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.Database.GUI.Views;
using PELVAVIO.Shipping.Database.GUI.Events;
using PELVAVIO.Shipping.Database.GUI.Models;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Receiver;
using PriraVik.Languages.Resources;

namespace PELVAVIO.Shipping.Database.GUI.ViewModels
{
    public partial class PurgeDatabasePopupViewModel : PopupViewModelBase, IPurgeDatabasePopupViewModel, IDisposable
    {
        /// <summary>
        /// event aggregator for publishing events
        /// </summary>
        private IEventAggregator _EventAggregator = null;
        /// <summary>
        /// unity container
        /// </summary>
        private IUnityContainer _Container = null;
        /// <summary>
        /// logger for log events
        /// </summary>
        private ILogger _Logger = null;
        /// <summary>
        /// doc security registry
        /// </summary>
        private IUserSecurityPermissions _SecurityRegistry = null;

        #region properties
        private ObservableCollection<DatabaseType> _SecuredSourceList = null;
        private DatabaseType _SelectedSecuredList = null;
        private string _PurgeID = null;
        private string _Message = null;
        private string _ConfirmText = null;
        private string _DatabaseName = null;
        private bool _okayEnabled = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view"></param>
        public PurgeDatabasePopupViewModel(IPurgeDatabasePopupView view, IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, PELVAVIODatabaseProvider.DeleteAllRecords, "PELVAVIO Database GUI", "PurgeDatabase", PopupWindowState.Closed)
        {

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            SecuredSourceList = new ObservableCollection<DatabaseType>();
            // Assigning null runs SetMessage, which uses their setters to replace DatabaseName
            // with "" and the selection with a new empty DatabaseType, so neither is null when
            // PopulateUserGroupList runs.
            SelectedSecuredList = null;

            PopulateUserGroupList();

            // Dispose removes this same handler again.
            this.PropertyChanged += PurgeDatabasePopupViewModel_PropertyChanged;

        }

        public void Dispose()
        {
            this.PropertyChanged -= PurgeDatabasePopupViewModel_PropertyChanged;
        }

        void PurgeDatabasePopupViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                // Only maximizing reacts; closing the window or any other state leaves FocusStart
                // unchanged.
                if (WindowState == PopupWindowState.Maximized)
                {

                    // FocusStart is set to false now and back to true about 50 ms later on the
                    // dispatcher, so every maximize takes it through a false-then-true change
                    // instead of leaving it true.
                    this.FocusStart = false;


                    Exception exOutput = null;
                    Task.Run(() =>
                    {
                        try
                        {
                            Thread.Sleep(50);
                        }
                        catch (Exception ex)
                        {
                            exOutput = ex;
                        }
                    }).ContinueWith((antecedent) =>
                    {
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            this.FocusStart = true;
                        }), null);

                        // The try around the sleep catches every exception, so the task always
                        // completes normally and this continuation, which is limited to
                        // RanToCompletion, still runs; any exception caught there is logged here.
                        if (exOutput != null)
                        {
                            string methodName = MethodBase.GetCurrentMethod().Name;
                            _Logger.Log(methodName + Environment.NewLine + exOutput.Message, "PELVAVIO Database GUI", Priority.None, 0, TraceEventType.Error);
                        }


                    }, TaskContinuationOptions.OnlyOnRanToCompletion);



                }
            }

        }

        private void SetMessage()
        {
            // Both null replacements assign through setters that call SetMessage again; the nested
            // call finds the value no longer null and builds the message, and the outer call then
            // builds it once more.
            if (DatabaseName == null)
                DatabaseName = "";
            if (SelectedSecuredList == null)
                SelectedSecuredList = new DatabaseType();
            // Example: with DatabaseName "Main" and DisplayName "Global", the result is
            // PurgeDialogMsgPart1 + " `Main` " + PurgeDialogMsgPart2 + " `Global` " +
            // PurgeDialogMsgPart3.
            Message = PriraVik.Languages.Resources.Resources.PurgeDialogMsgPart1 + " `" + DatabaseName;
            Message += "` " + PriraVik.Languages.Resources.Resources.PurgeDialogMsgPart2 + " `" + SelectedSecuredList.DisplayName;
            Message += "` " + PriraVik.Languages.Resources.Resources.PurgeDialogMsgPart3;
        }



        /// <summary>
        /// Plain storage with no change notification; OkayCommand copies it into the payload's
        /// EventID.
        /// </summary>
        public string PurgeID
        {
            get { return _PurgeID; }
            set { _PurgeID = value; }
        }


        public string Message
        {
            get
            {
                return _Message;
            }
            set
            {
                _Message = value;
                OnPropertyChanged("Message");
            }
        }

        public void SetDatabase(int ID, DatabaseTypes type)
        {

            // If no entry has the requested type, the current selection is kept.
            if (SecuredSourceList != null)
                if (SecuredSourceList.Count(k => k.SelectedType == type) > 0)
                {
                    // A Global request selects the Global entry and ignores ID. Other types need
                    // both type and ID to match, and a miss yields null, which SetMessage turns
                    // into an empty DatabaseType.
                    if (type == DatabaseTypes.Global)
                        SelectedSecuredList = SecuredSourceList.First(k => k.SelectedType == DatabaseTypes.Global);
                    else
                        if (type == DatabaseTypes.GlobalUserGroup)
                            SelectedSecuredList = SecuredSourceList.First(k => k.SelectedType == DatabaseTypes.Global);
                        else
                            SelectedSecuredList = SecuredSourceList.FirstOrDefault(k => (k.SelectedType == type) && (k.ID == ID));
                }
        }

        public string ConfirmText
        {
            get { return _ConfirmText; }
            set
            {
                _ConfirmText = value;
                OnPropertyChanged("ConfirmText");
                // The text is trimmed and upper-cased before the comparison, so " yes " or
                // "Proceed" enable OK, while "Y" or null disable it.
                if (value == null)
                    OkayEnabled = false;
                else
                    if (value.Trim().ToUpper() == "CONFIRM")
                        OkayEnabled = true;
                    else
                        if (value.Trim().ToUpper() == "PROCEED")
                            OkayEnabled = true;
                        else
                            if (value.Trim().ToUpper() == "YES")
                                OkayEnabled = true;
                            else
                                OkayEnabled = false;
            }
        }

        public string DatabaseName
        {
            get { return _DatabaseName; }
            set
            {
                // Every change rebuilds Message, so the prompt shows the new name.
                _DatabaseName = value;
                OnPropertyChanged("DatabaseName");
                SetMessage();
            }
        }

        /// <summary>
        /// Set only by ConfirmText; it is separate from OkayCommand, whose can-execute always
        /// returns true.
        /// </summary>
        public bool OkayEnabled
        {
            get { return _okayEnabled; }
            set { _okayEnabled = value; OnPropertyChanged("OkayEnabled"); }
        }

        #endregion properties
        #region Commands

        private RelayCommand _OkayCommand = null;
        public ICommand OkayCommand
        {
            get
            {
                if (_OkayCommand == null)
                {
                    _OkayCommand = new RelayCommand(
                        (param) =>
                        {
                            // The accepted words are checked again because the command can run
                            // even while OkayEnabled is false; text that does not match does
                            // nothing and the popup stays open.
                            string s = ConfirmText.Trim().ToUpper();
                            if ((s == "CONFIRM") || (s == "YES") || (s=="PROCEED"))
                            {
                                PurgeDatabasePayload p = new PurgeDatabasePayload();
                                // DeleteType carries the selected scope object itself, and EventID
                                // carries the current PurgeID.
                                p.DeleteType = SelectedSecuredList;
                                p.EventID = PurgeID;
                                _EventAggregator.GetEvent<PurgeDatabaseEvent>().Publish(p);
                                
                                // The popup closes only after Publish has returned.
                                WindowState = PopupWindowState.Closed;

                            }

                        },
                        (param) =>
                        {
                            return true;
                        });
                }
                return _OkayCommand;
            }
        }

        private RelayCommand _CancelCommand = null;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        (param) =>
                        {
                            // Closes without publishing, so no PurgeDatabaseEvent is sent.
                            WindowState = PopupWindowState.Closed;
                        },
                        (param) =>
                        {
                            return true;
                        });
                }
                return _CancelCommand;
            }
        }
        #endregion Commands

        /// <summary>
        /// populates the security drop down box
        /// </summary>
        /// <param name="u"></param>
        private void PopulateUserGroupList(IUser u = null)
        {
            // The whole list is replaced. The GlobalUserGroup entries are then removed one by one
            // from a snapshot taken with ToList, because removing items while enumerating the live
            // collection would throw.
            SecuredSourceList = DatabaseSecurity.PopulateUserGroupList(_Container, u);
            if (SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.GlobalUserGroup) > 0)
            {
                foreach (DatabaseType p in SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.GlobalUserGroup).ToList())
                {
                    SecuredSourceList.Remove(p);
                }
            }
            // At least one entry must remain after the removal, because element 0 becomes the
            // selection and SetMessage runs for it.
            SelectedSecuredList = SecuredSourceList[0];
        }


        /// <summary>
        /// the list of all global potential global database settings
        /// </summary>
        public ObservableCollection<DatabaseType> SecuredSourceList
        {
            get { return _SecuredSourceList; }
            set
            {
                _SecuredSourceList = value;
                OnPropertyChanged("SecuredSourceList");
            }
        }

        /// <summary>
        /// Every change rebuilds Message from the new DisplayName; if null is assigned here,
        /// SetMessage replaces it with an empty DatabaseType.
        /// </summary>
        public DatabaseType SelectedSecuredList
        {
            get { 
                
                return _SelectedSecuredList; 
            }
            set 
            {
                _SelectedSecuredList = value;
                OnPropertyChanged("SelectedSecuredList");
                SetMessage();
            }
        }
    }
}
