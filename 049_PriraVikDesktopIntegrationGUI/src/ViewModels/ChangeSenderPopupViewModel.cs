/*
 * Backs a popup in which the user picks one sender from a ComboBox and saves that choice as an
 * action sub-item of a wizard event. The constructor loads the senders for the current user
 * through the container's ISenderProvider. Each assignment to SelectedSenders is also passed to
 * the container's ICurrentSender. The ISubItemControl members turn the selection into a
 * ChangeSenderSetting, matched by sender name, and back again. SaveCommand wraps that setting in a
 * WizardEventSubItem, inserts or updates it depending on whether DatabaseID is set, announces the
 * saved id and closes the popup.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Actions;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using PriraVik.Desktop.Integration.GUI.Views;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    /// <summary>
    /// Holds the selected sender both here and in the shared ICurrentSender, so a choice made in
    /// this popup reaches the rest of the application as soon as it is made.
    /// </summary>
    public class ChangeSenderPopupViewModel : PopupViewModelBase, IChangeSenderPopupViewModel, ISubItemControl, IDisposable
    {

        #region Constructor

        /// <summary>
        /// The Constructor
        /// </summary>
        public ChangeSenderPopupViewModel(IChangeSenderPopupView view, IEventAggregator eventaggregator, IUnityContainer container,
                                      ILogger logger, IUserSecurityPermissions securityRegistry)
           : base(view, container, "Link - Change Selected Sender", "Link User Interface", "ChangeSelectedSender", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Senders gets an empty collection before loading, so the ComboBox has a list to bind
            // even if LoadSenders returns early or fails before it replaces the collection.
            Senders = new ObservableCollection<Sender>();
            // Loading is only called from here, so the list reflects the senders available when
            // the popup is built.
            LoadSenders();
        }

        #endregion

        #region IDisposable implementation
        public void Dispose()
        {
            try
            {
                // Setting Senders to null raises a Senders change, so a bound ComboBox is left
                // without a list after disposal.
                Senders.Clear();
                Senders = null;
            }
            catch (Exception ex)
            {

            }
        }
        #endregion
      

        #region senders

        /// <summary>
        /// The senders collecion is a list of all of the senders, will be displayed in the popup window ComboBox.
        /// </summary>
        public ObservableCollection<Sender> Senders
        {
            get { return _senders; }
            set
            {
                _senders = value;
                OnPropertyChanged("Senders");
            }
        }

        /// <summary>
        /// SelectedSenders is the currently selected item in the ComboBox.
        /// </summary>
        public Sender SelectedSenders
        {
            get { return _SelectedSenders; }
            set
            {
                _SelectedSenders = value;
                OnPropertyChanged("SelectedSenders");

                // The shared current sender is resolved on every assignment, including the null
                // that ClearCommand assigns, and receives the same value.
                ICurrentSender sender = _Container.Resolve<ICurrentSender>();
                if (sender != null)
                {
                    sender.SetSender(value);
                }
            }
        }

        /// <summary>
        /// Queries senders for the signed-in user's id and group ids, keeps only those whose
        /// ReturnAddressOnly is false, orders them by Name, then restores the earlier selection or
        /// picks the first sender.
        /// </summary>
        private void LoadSenders()
        {
            //prevent multiple loadings
            if (_LoadingSenderDatabase == true)
                return;


            try
            {
                //populate from database
                IUser user = _Container.Resolve<IUser>();
                // For a user who is not authenticated, userid stays null and groupids stays empty,
                // and the provider is queried with that pair.
                int? userid = null;
                List<int> groupids = new List<int>();

                if (user.IsAuthenticated)
                {
                    foreach (Group group in user.Groups)
                    {
                        // Groups without a GroupId are left out of the query rather than sent as
                        // nulls.
                        if (group.GroupId.HasValue)
                        {
                            groupids.Add(group.GroupId.Value);
                        }
                    }
                    userid = user.UserId;
                }


                ISenderProvider senderProvider = _Container.Resolve<ISenderProvider>();
                List<Sender> list = new List<Sender>();

                _LoadingSenderDatabase = true;

                if (senderProvider != null)
                {
                    // When senderProvider is null, list stays empty and the popup ends up with no
                    // senders.
                    list = senderProvider.Get(userid, groupids, true);
                }

                //check for and remember the previous selection
                Sender previously_selected = SelectedSenders;

                //clear data
                Senders = new ObservableCollection<Sender>();

                // Example: senders "Beta", "Alpha" and a return-address-only "Gamma" end up in the
                // ComboBox as Alpha, then Beta.
                foreach (Sender item in list.OrderBy(k => k.Name))
                {
                    if (item.ReturnAddressOnly == false)
                    {
                        Senders.Add(item);
                    }
                }



                // On the first load from the constructor there is no prior selection, so the first
                // sender in name order is selected, which also sets ICurrentSender.
                if (previously_selected == null)
                {
                    //none were selected before, choose first item
                    if (Senders != null && Senders.Count > 0)
                    {
                        SelectedSenders = Senders[0];
                    }
                }
                else
                {
                    //there was a previous selection.  If that sender is still present in the database, reselect it.
                    if (Senders.Count(k => k.DatabaseID == previously_selected.DatabaseID) > 0)
                    {
                        //found it!  reselect it.
                        SelectedSenders = Senders.FirstOrDefault(k => k.DatabaseID == previously_selected.DatabaseID);
                        OnPropertyChanged("SelectedSenders");
                    }
                    else
                    {
                        //couldn't find sender, just pick first one
                        if (Senders.Count > 0)
                        {
                            // If the list came back empty, neither branch assigns anything and the
                            // earlier selection is kept even though it is no longer listed.
                            SelectedSenders = Senders[0];
                            OnPropertyChanged("SelectedSenders");
                        }
                    }
                }
                
                _LoadingSenderDatabase = false;
            }
            catch (Exception ex)
            {
            }

            // This line is also reached after a caught exception, so a failed load does not leave
            // the guard set and block later loads.
            _LoadingSenderDatabase = false;

        }

        #endregion

        #region Commands

        /// <summary>
        /// Null means the sub-item has not been stored yet; SaveCommand then inserts and keeps the
        /// id returned by Insert, so a second save updates the same row.
        /// </summary>
        public Int32? DatabaseID
        {
            get
            {
                return _DatabaseID;
            }
            set
            {
                _DatabaseID = value;
            }
        }

        /// <summary>
        /// Id of the wizard event this sub-item belongs to; when it is null, DatabaseItem writes
        /// -500 as EventID.
        /// </summary>
        public Int32? EventParentID
        {
            get
            {
                return _EventParentID;
            }
            set
            {
                _EventParentID = value;
            }
        }
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        // FocusStart is set false and then true around the clear, so it ends up
                        // true whatever it held before.
                        FocusStart = false;
                        this.SelectedSenders = null;
                        FocusStart = true;
                   

                    },
                       param => true);
                }
                return _ClearCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        WindowState = PopupWindowState.Closed;
                    },
                        param => true);
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Builds a new WizardEventSubItem on each read from the current ids, Item and Name.
        /// Example: with DatabaseID null, EventParentID 7 and "Main" selected, it carries
        /// DatabaseID -500, EventID 7 and Name "Select Sender: Main".
        /// </summary>
        private WizardEventSubItem DatabaseItem
        {
            get
            {
                WizardEventSubItem wesi = new WizardEventSubItem();

                if (DatabaseID.HasValue)
                {
                    //existing database item
                    wesi.DatabaseID = DatabaseID.Value;
                }
                else
                {
                    //new database item - use default value
                    wesi.DatabaseID = -500;
                }

                if (EventParentID.HasValue)
                {
                    wesi.EventID = EventParentID.Value;
                }
                else
                {

                    wesi.EventID = -500;
                }
                wesi.Item = Item;
                wesi.Name = Name;
                // A sender change is stored as an action with no join, unlike logic sub-items that
                // join with And or Or.
                wesi.JoinType = SubItemJoinType.None;
                wesi.ItemType = SubItemType.Action;
                return wesi;
            }
      
        }

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            IIntegrationWizardEventSubItemProvider provider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                            // The sub-item is built before the insert, so a new row is sent with
                            // DatabaseID -500 and only afterwards gets its real id.
                            WizardEventSubItem sub = DatabaseItem;
                            if (DatabaseID.HasValue)
                            {
                                provider.Update(sub);
                            }
                            else
                            {
                                DatabaseID = provider.Insert(sub);
                            }
                            // Listeners receive the id of the saved row; after an insert this is
                            // the value Insert just returned.
                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);

                            // The popup only closes when the save succeeds; on an exception it
                            // stays open and a message is published instead.
                            WindowState = PopupWindowState.Closed;
                        }
                        catch (Exception ex)
                        {
                            Message m = new Message()
                            {
                                Title = "Database Error",
                                MessageContents = "Error saving sender: " + ex.Message
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }

                   

                    },
                       param => true);
                }
                return _SaveCommand;
            }
        }
        #endregion

        #region ISubItemControl Implementation

        public object Item
        {
            get
            {
                // A new setting is built on each read and carries only the sender's name; with
                // nothing selected, SenderName keeps its default.
                ChangeSenderSetting setting = new ChangeSenderSetting();
                if (SelectedSenders != null)
                {
                    setting.SenderName = SelectedSenders.Name;
                }
                return setting;
            }
            set
            {
                if (value != null)
                {
                    if (value is ChangeSenderSetting)
                    {
                        ChangeSenderSetting setting = (ChangeSenderSetting)value;
                        // Matching is by Name, not DatabaseID. If several senders share a name,
                        // the last one in list order is selected, and if none match, the current
                        // selection stays.
                        foreach (Sender sender in this.Senders)
                        {
                            if (sender.Name == setting.SenderName)
                            {
                                this.SelectedSenders = sender;
                            }
                        }
                    }
                }
            }
        }

        public Type ItemType
        {
            get
            {
                return typeof(ChangeSenderSetting);
            }
        }


        /// <summary>
        /// This text becomes the stored sub-item's Name through DatabaseItem and changes with the
        /// selection; assignments to Name are ignored.
        /// </summary>
        public String Name
        {
            get
            {
                if (this.SelectedSenders != null)
                {
                    return "Select Sender: " + this.SelectedSenders.Name;
                }
                else
                {
                    return "Select Sender";
                }
            }
            set
            {
                //not settable, but required for the interface
            }
        }

        public void Show()
        {
            if (this != null)
            {
                // The popup is opened by publishing this view model on OpenPopupWindow rather than
                // by showing the view directly.
                this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
            }
        }

        public SubItemType SubItemType
        {
            get
            {
                return SubItemType.Action;
            }
        }

        public String ValidationErrors
        {
            get
            {
                String sError = "";

                // An empty result means valid; a sender whose name is only whitespace counts as no
                // selection.
                if (this.SelectedSenders == null || this.SelectedSenders.Name.Trim() == "")
                {
                    sError += "A sender must be selected.\n";
                }

                return sError;
            }
        }

        #endregion

        #region Private fields


        /// <summary>
        /// private list of senders.
        /// </summary>
        private ObservableCollection<Sender> _senders;

        private Sender _SelectedSenders;
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Guard checked at the start of LoadSenders and set while the provider is queried and the
        /// list rebuilt.
        /// </summary>
        private Boolean _LoadingSenderDatabase = false;
        private Int32? _DatabaseID;
        private Int32? _EventParentID;

        /// <summary>
        /// The commands are created on first read of their properties and the same instance is
        /// returned afterwards.
        /// </summary>
        RelayCommand _ClearCommand;
        RelayCommand _CancelCommand;
        RelayCommand _SaveCommand;
        #endregion
    }
}
