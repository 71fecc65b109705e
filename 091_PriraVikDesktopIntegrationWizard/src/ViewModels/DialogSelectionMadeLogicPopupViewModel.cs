/*
 * Backs the popup that edits a logic item testing which dialog-box status was reached, identified
 * by a listening ID. The constructor fills the choices from the DialogBoxStatus enum, leaving out
 * Closed, Opened and AnyAction, and selects the first one left. Item turns the chosen Action and
 * ListeningID into a DialogBoxLogicItemSettings and back. DatabaseItem wraps that settings object
 * in a WizardEventSubItem. SaveCommand inserts the item or updates it through a provider resolved
 * from the container, then announces the ID on the event aggregator. Popups are opened by
 * publishing this instance and closed by setting WindowState to Hidden.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Forms;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.BusinessObjectExtensions;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.ViewModelExtensions;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Logics;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels
{
    /// <summary>
    /// Works both as a popup view model and as an integration-wizard sub-item of type Logic, so the
    /// wizard can read and write its settings through Item.
    /// </summary>
    public class DialogSelectionMadeLogicPopupViewModel : PopupViewModelBase, IDialogSelectionMadeLogicPopupViewModel, IViewModel, Client.Infrastructure.IntegrationWizard.ISubItemControl
    {
        /// <summary>
        /// Used to open the popup, report a saved item's ID and show save errors.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Resolves the sub-item data provider each time a save runs.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// The base call gives the popup its titles and key, and the popup starts Hidden until Show
        /// is called.
        /// </summary>
        public DialogSelectionMadeLogicPopupViewModel(IDialogSelectionMadeLogicPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Dialog Box Selection Check", "Link Screen Events", "DialogBoxSelectionCheck", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Enum.GetValues also returns alias names that share an underlying value, so Contains
            // keeps each value only once.
            List<DialogBoxStatus> listactions = new List<DialogBoxStatus>();
            foreach (DialogBoxStatus item in Enum.GetValues(typeof(DialogBoxStatus)))
            {
                if (!listactions.Contains(item)) listactions.Add(item);
            }
            // Leaves only the statuses that count as a selection, so these three can't be picked.
            listactions.Remove(DialogBoxStatus.Closed);
            listactions.Remove(DialogBoxStatus.Opened);
            listactions.Remove(DialogBoxStatus.AnyAction);
            Actions = listactions;
            // Needs at least one status besides the three removed; otherwise indexing the empty
            // list throws.
            Action = listactions[0];

        }

        private List<DialogBoxStatus> _Actions;
        public List<DialogBoxStatus> Actions { get { return _Actions; } set { _Actions = value; base.OnPropertyChanged("Actions"); } }

        private DialogBoxStatus _Action;
        public DialogBoxStatus Action { get { return _Action; } set { _Action = value; base.OnPropertyChanged("Action"); } }



        private string _ListeningID;
        public string ListeningID { get { return _ListeningID; } set { _ListeningID = value; base.OnPropertyChanged("ListeningID"); } }



        /// <summary>
        /// Shows nothing itself: it publishes this instance on OpenPopupWindow for whichever
        /// subscriber displays popups.
        /// </summary>
        public void Show()
        {

            if (this != null)
            {
                _EventAggregator.GetEvent<Client.Infrastructure.Events.OpenPopupWindow>().Publish(this);
            }

        }

        

        /// <summary>
        /// Only read by DatabaseItem; OR and AND are mapped, and any other value leaves the saved
        /// JoinType at its default.
        /// </summary>
        private JoinOperation _JoinType;
        public JoinOperation JoinType { get { return _JoinType; } set { _JoinType = value; base.OnPropertyChanged("JoinType"); } }



        /// <summary>
        /// Always built from Action, for example "Dialog Selection Check: " followed by the status
        /// name; the setter stores into _Description and only raises the change event.
        /// </summary>
        public string Name
        {
            get
            {
                return "Dialog Selection Check: " + Action.ToString();
            }
            set
            {
                _Description = value;
                base.OnPropertyChanged("Name");
            }
        }



        private string _Description;
        /// <summary>
        /// Returns Name, so the name saved with the item always follows the current Action.
        /// </summary>
        public string Description { get { return Name; } set { _Description = value; base.OnPropertyChanged("Description"); } }
        /// <summary>
        /// When WindowState turns Visible, FocusStart drops to false and comes back true about 500
        /// ms later. RunWorkerCompleted fires on the context that started the worker, so the UI
        /// thread when this runs from the UI.
        /// </summary>
        private void WindowOpen(object sender, PropertyChangedEventArgs e)
        {

            if (e.PropertyName == "WindowState")
            {

                if (WindowState == PopupWindowState.Visible)
                {
                    this.FocusStart = false;

                    BackgroundWorker bw = new BackgroundWorker();

                    bw.WorkerReportsProgress = true;
                    bw.WorkerSupportsCancellation = false;

                    bw.DoWork += new DoWorkEventHandler(
                        delegate(object s, System.ComponentModel.DoWorkEventArgs args)
                        {
                            System.Threading.Thread.Sleep(500);
                        });

                    bw.RunWorkerCompleted +=
                        new RunWorkerCompletedEventHandler(
                        delegate(object s, RunWorkerCompletedEventArgs args)
                        {
                            this.FocusStart = true;
                        });

                    bw.RunWorkerAsync();
                }
            }
        }





        #region ISubItemControl Members

        /// <summary>
        /// Null means the item has not been saved yet, and the next save inserts instead of
        /// updating.
        /// </summary>
        public int? DatabaseID
        {
            get;
            set;
        }

        /// <summary>
        /// Parent event this logic item belongs to; DatabaseItem writes -500 when it is null.
        /// </summary>
        public int? EventParentID
        {
            get;
            set;
        }

        public Type ItemType
        {
            get { return typeof(DialogBoxLogicItemSettings); 
            }
        }

        public Client.Infrastructure.IntegrationWizard.SubItemType SubItemType
        {
            get { return Client.Infrastructure.IntegrationWizard.SubItemType.Logic; }
        }

        /// <summary>
        /// Always empty, so this item never blocks the wizard on validation.
        /// </summary>
        public string ValidationErrors
        {
            get { return ""; }
        }

        public object Item
        {
            // Builds a new settings object on every read, so callers get a snapshot of Action and
            // ListeningID.
            get 
            {
                DialogBoxLogicItemSettings data = new DialogBoxLogicItemSettings();
                data.ListeningID = this.ListeningID;
                data.Status = this.Action;
                return data;
            }
            set
            {
                // Null or any other type is ignored, and the current selection stays as it is.
                if (value != null && value is DialogBoxLogicItemSettings)
                {
                    DialogBoxLogicItemSettings data = (DialogBoxLogicItemSettings)value;
                    this.Action = data.Status;
                    this.ListeningID = data.ListeningID;
                }
                
            }
        }

        #endregion
        #region Save Command
        private RelayCommand _SaveCommand;

        public System.Windows.Input.ICommand SaveCommand
        {

            get
            {

                // Created on first access and then reused, so bindings share one command instance.
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                   (param) =>
                   {
                       try
                       {
                           PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider provider  = _Container.Resolve<Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider>();
                           Client.Infrastructure.IntegrationWizard.WizardEventSubItem itemToSave = this.DatabaseItem;
                           // Insert returns the new ID and it is kept, so saving again from the
                           // same popup updates that row instead of adding another.
                           if (DatabaseID == null)
                           {
                               DatabaseID = provider.Insert(itemToSave);

                           }
                           else
                           {
                               provider.Update(itemToSave);
                           }

                           // DatabaseID has a value here in both branches: either it was set by
                           // Insert or it was already non-null.
                           _EventAggregator.GetEvent<Client.Infrastructure.IntegrationWizard.LogicItemSavedEvent>().Publish(DatabaseID.Value);

                           // The popup closes only on success; if the save fails, the catch shows
                           // a message and the popup stays open with its values.
                           this.WindowState = PopupWindowState.Hidden;
                       }
                       catch (Exception ex)
                       {
                           Message message = new Message() { Title = "Database Error", MessageContents = "Error saving logic item: " + ex.Message };
                           _EventAggregator.GetEvent<Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                       }



                   },
                    (param) => true);
                }
                return _SaveCommand;
            }

        }
        /// <summary>
        /// Builds a fresh sub-item each time from the current state. Unsaved items and items with
        /// no parent event get -500 as their IDs.
        /// </summary>
        Client.Infrastructure.IntegrationWizard.WizardEventSubItem DatabaseItem
        {
            get
            {
                Client.Infrastructure.IntegrationWizard.WizardEventSubItem item = new Client.Infrastructure.IntegrationWizard.WizardEventSubItem();

                if (DatabaseID == null)
                    item.DatabaseID = -500;
                else
                    item.DatabaseID = DatabaseID.Value;

                if(EventParentID == null)
                    item.EventID = -500;
                else
                    item.EventID = EventParentID.Value;
                
                item.Item = this.Item;
                item.Name = this.Description;
                switch (JoinType)
                {
                    case JoinOperation.OR:
                        item.JoinType = Client.Infrastructure.IntegrationWizard.SubItemJoinType.Or;
                        break;
                    case JoinOperation.AND:
                        item.JoinType = Client.Infrastructure.IntegrationWizard.SubItemJoinType.And;
                        break;
                }
                item.ItemType = Client.Infrastructure.IntegrationWizard.SubItemType.Logic;
                return item;
            }
        }
        #endregion
        #region Cancel Command
        private RelayCommand _CancelCommand;

        public System.Windows.Input.ICommand CancelCommand
        {

            get
            {

                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                   (param) =>
                   {
                       // Hides the popup without saving; the edited values stay in this view
                       // model.
                       this.WindowState = PopupWindowState.Hidden;
                   },
                    (param) => true);
                }
                return _CancelCommand;
            }

        }
        #endregion

        #region Clear Command
        private RelayCommand _ClearCommand;

        public System.Windows.Input.ICommand ClearCommand
        {

            get
            {

                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                   (param) =>
                   {
                       // Sets Action to the enum's default (underlying zero), whether or not that
                       // status appears in Actions.
                       this.Action = default(DialogBoxStatus);
                   },
                    (param) => true);
                }
                return _ClearCommand;
            }

        }
        #endregion




    }
}
