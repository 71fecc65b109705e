/*
 * Backs a WPF security administration screen: it loads groups, users, roles, external group
 * mappings and secured items from an ISecurityProvider into observable collections, and exposes
 * lazily built RelayCommands that call the provider before mirroring each change in those
 * collections. Popups for groups, roles, secured items, external groups and password resets are
 * resolved from the Unity container and opened by publishing OpenPopupWindow, while results arrive
 * through event-aggregator subscriptions made in the constructor. Selecting a group reloads its
 * member and role lists on a BackgroundWorker, guarded by a version counter. Two edit contexts are
 * shared state: _UserToBeEditing and RoleBeingEdited.
 */
namespace PriraVik.Security.Configuration.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Security;
    using System.Security.Permissions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Client.Infrastructure;
    using Microsoft.Practices.Prism.Events;
    using Client.Infrastructure.Events;
    using Client.Infrastructure.Security;
    using Security.Configuration.Views;
    using Models;
    using Unity;
    using Client.Infrastructure.Adapters.Logging;
    using Client.Infrastructure.Services;
    using Client.Infrastructure.Authentication;
    using GroupItem = Models.GroupItem;
    using Security = PriraVik.Security;
    using SecuredItem = PriraVik.Client.Infrastructure.Security.SecuredItem;
    
    /// <summary>
    /// The base constructor receives the view, the container and the screen title; everything else
    /// is wired up in this class's constructor.
    /// </summary>
    public class ConfigurationViewModel : ViewModelBase, IConfigurationModel, IViewModel
    {
        private ISecurityProvider _SecurityProvider;
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private IConfigurationView _view;
        private ILogger _logger;
        private ISecuritySecuredItemRegistry _securityRegistry;
        /// <summary>
        /// Placeholder entry for the user group drop-down. Its ID is negative, so every ID &gt; 0
        /// test in this class (user creation, editing, SelectionField building) skips it. ClearUser
        /// and LoadGroups assign it to User_Group, and the drop-down keeps this same instance so
        /// Remove and Insert can find it by reference.
        /// </summary>
        private GroupItem ClearedGroup = new GroupItem("Select Group", -42);

        /// <summary>
        /// The order of steps in this constructor matters. Collections are created before anything
        /// fills them, SecuredItems is filled before LoadGroups writes SelectionFields into it, and
        /// Roles is loaded before ClearUser copies it into UsersNonRoles. SecuredItemsList is
        /// created before ClearRole, because the RoleBeingEdited setter clears that list.
        /// </summary>
        public ConfigurationViewModel(IConfigurationView view,
                                        IEventAggregator eventaggregator,
                                        IUnityContainer container,
                                        ILogger logger,
                                        ISecurityProvider securityProvider,
                                        ISecuritySecuredItemRegistry securityRegistry)
            : base(view, container, "Security Configuration")
        {
            // Starting both focus flags at false means the later assignment of true to
            // UserName_Focus is a real false-to-true change for anything bound to it.
            UserName_Focus = false;
            ResetPasswordFocus = false;
            
            _eventaggregator = eventaggregator;
            _container = container;
            _logger = logger;
            _view = view;
            _SecurityProvider = securityProvider;
            _securityRegistry = securityRegistry;

            // These must exist before LoadGroups runs. LoadGroups starts SelectedGroupChange,
            // which clears the group lists straight away. ClearUser also writes into UsersNonRoles
            // and UsersRoles.
            GroupsUsers = new ObservableCollection<SelectedUserModel>();
            GroupNonUsers = new ObservableCollection<SelectedUserModel>();

            Roles = new ObservableCollection<RoleViewModel>();
            GroupsRoles = new ObservableCollection<RoleViewModel>();
            GroupsNonRoles = new ObservableCollection<RoleViewModel>();
            UsersNonRoles = new ObservableCollection<RoleViewModel>();
            UsersRoles = new ObservableCollection<RoleViewModel>();

            ExternalGroups = new ObservableCollection<ExternalGroupMapping>();


            // Filled from the registry before LoadGroups, which iterates _SecuredItems to attach
            // SelectionFields to the group-based items. With the list still null that loop would
            // throw.
            SecuredItems = new System.Collections.Generic.List<SecuredItem>();
            SecuredItems.AddRange(_securityRegistry.AllowedSecuredItems);

            // LoadGroups starts an asynchronous member load whose completion reads Users and
            // Roles. Those are filled by the next two calls, so both must be set by the time the
            // worker completes.
            LoadGroups();
            LoadUsers();
            LoadRoles();
            LoadExternalGroups();

            // Set here after the loads finish, so anything bound to it sees it turn true once the
            // data is in place.
            UserName_Focus = true;

            // DeleteGroupEvent and AddGroupEvent are published by this class's own commands and by
            // popups. Subscribing here means a delete published by DeleteGroupCommand also runs
            // DeleteItemEvent on this instance.
            _eventaggregator.GetEvent<DeleteGroupEvent>().Subscribe(DeleteItemEvent);
            _eventaggregator.GetEvent<AddGroupEvent>().Subscribe(AddItemEvent);
            _eventaggregator.GetEvent<CancelAddGroupEvent>().Subscribe(CancelAdd);
            _eventaggregator.GetEvent<SelectedGroupChangedEvent>().Subscribe(SelectedGroupChange);

            // The RoleAdded, SecuredItemAdd and ExternalGroupAdd handlers are how results from the
            // creation popups enter the local collections. The matching cancel handlers receive
            // the event and leave all state unchanged.
            _eventaggregator.GetEvent<RoleAddedEvent>().Subscribe(RoleAdded);
            _eventaggregator.GetEvent<RoleCancel>().Subscribe(RoleCanceled);
            _eventaggregator.GetEvent<SecuredItemCancel>().Subscribe(SecuredItemCancel);
            _eventaggregator.GetEvent<SecuredItemAdd>().Subscribe(SecuredItemAdded);

            _eventaggregator.GetEvent<ExternalGroupCancel>().Subscribe(ExternalGroupCanceled);
            _eventaggregator.GetEvent<ExternalGroupAdd>().Subscribe(AddExternalGroup);

            // Must be created before ClearRole below, because ClearRole sets RoleBeingEdited to
            // null and that setter calls SecuredItemsList.Clear().
            _SecuredItemsList = new ObservableCollection<SecuredItemListItem>();

            // ClearUser fills UsersNonRoles with copies of every role, so it depends on LoadRoles
            // having run. ClearRole hides the secured item editor and empties its list.
            ClearUser();
            ClearRole();

        }

        /// <summary>
        /// Receives the cancel event and does nothing with it. No collection or selection changes
        /// when an external group popup is canceled.
        /// </summary>
        void ExternalGroupCanceled(string s)
        {

        }

        /// <summary>
        /// Appends the mapping exactly as received. There is no duplicate check and no provider
        /// call here. DeleteExternalGroupCommand later calls the provider only if the mapping
        /// carries an ID.
        /// </summary>
        void AddExternalGroup(ExternalGroupMapping m)
        {
            ExternalGroups.Add(m);
        }

        /// <summary>
        /// Holds the registry's allowed secured items. It serves as the lookup of metadata by
        /// KeyName: description, SelectionFields, DefaultAllowed and GroupBased. Entries in
        /// SecuredItemsList borrow that metadata from here.
        /// </summary>
        public List<SecuredItem> SecuredItems
        {
            get
            {
                return _SecuredItems;
            }
            set
            {
                _SecuredItems = value;
                OnPropertyChanged("SecuredItems");
            }
        }

        private List<SecuredItem> _SecuredItems;

        public SecuredItem SelectedSecuredItem
        {
            get
            {
                return _SelectedSecuredItem;
            }
            set
            {
                _SelectedSecuredItem = value;
                OnPropertyChanged("SelectedSecuredItem");
            }
        }

        private SecuredItem _SelectedSecuredItem;

        /// <summary>
        /// Rebuilds ExternalGroups from the provider. Any exception is swallowed, so a failed call
        /// leaves the list empty, or partly filled if the failure came mid-loop, with no message
        /// shown.
        /// </summary>
        private void LoadExternalGroups()
        {
            ExternalGroups.Clear();
            try
            {
                List<ExternalGroupMapping> lst = _SecurityProvider.ExternalGroup_Get();
                foreach (var ss in lst)
                {
                    ExternalGroups.Add(ss);
                }
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Unlike most collection setters here, this one raises no PropertyChanged of its own.
        /// Bindings are told about changes only through the CollectionChanged forwarding attached
        /// below.
        /// </summary>
        public ObservableCollection<RoleViewModel> Roles
        {
            get
            {
                return _Roles;
            }
            set
            {
                if (_Roles != null)
                {
                    _Roles.CollectionChanged -= _Roles_CollectionChanged;
                }
                _Roles = value;
                _Roles.CollectionChanged += _Roles_CollectionChanged;
            }
        }

        private ObservableCollection<RoleViewModel> _Roles;

        /// <summary>
        /// Re-raises every add, remove or clear inside Roles as a change of the Roles property
        /// itself.
        /// </summary>
        void _Roles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Roles");
        }

        /// <summary>
        /// Handles a secured item saved from the popup for the role being edited, adding a row to
        /// SecuredItemsList unless one already exists.
        /// </summary>
        private void SecuredItemAdded(SecuredItem item)
        {
            // Duplicates are detected by database ID. If the list already holds ID 17 and item 17
            // arrives again, the count is 1 and nothing is added. DatabaseID.Value throws if the
            // ID is null.
            if (SecuredItemsList.Count(k => k.ID == item.DatabaseID) < 1)
            {
                string descr = item.KeyName;
                // The description comes from the first registry item with the same KeyName. If no
                // registry item matches, the key name itself is shown. RoleBeingEdited uses the
                // same rule.
                if (_SecuredItems.Count(k => k.KeyName == item.KeyName) > 0)
                {
                    var lst = _SecuredItems.Where(k => k.KeyName == item.KeyName).ToList();
                    descr = lst[0].Description;
                }
                SecuredItemsList.Add(new SecuredItemListItem(item.KeyName, item.DatabaseID.Value, descr));
            }

        }

        private void SecuredItemCancel(string s)
        {

        }

        /// <summary>
        /// ClearRole runs first so the previous role's secured item rows are removed. The new role
        /// is then appended to Roles and made the role being edited, which loads its secured items
        /// from the provider.
        /// </summary>
        private void RoleAdded(Security.Configuration.Models.RoleModel m)
        {
            ClearRole();
            RoleViewModel model = new RoleViewModel(m.ID, m.RoleName, false);
            Roles.Add(model);
            EditRole(model);
        }

        private void RoleCanceled(string s)
        {

        }

        /// <summary>
        /// Clears before reloading, so calling this again replaces rather than duplicates entries.
        /// Each RoleViewModel starts unselected.
        /// </summary>
        private void LoadRoles()
        {
            Roles.Clear();
            List<Role> lst = _SecurityProvider.Role_Get();
            
            foreach (var r in lst )
            {
                Roles.Add(new RoleViewModel(r.ID, r.Name,false));
            }
            
        }

        /// <summary>
        /// Counts group-selection requests. Each asynchronous load remembers the value it started
        /// with, so results from an older request can be recognised and dropped.
        /// </summary>
        private int _groupLoadVersion;

        /// <summary>
        /// Reloads the member and role lists for group i. The provider calls run on a
        /// BackgroundWorker, and the four collections are rebuilt when the worker completes.
        /// </summary>
        private void SelectedGroupChange(int i)
        {
            // Example: selecting group 5 sets the version to 1, and selecting group 7 before that
            // load ends sets it to 2. When group 5's worker completes it sees 1 != 2 and returns
            // without touching the lists.
            int version = ++_groupLoadVersion;
            // The lists are emptied at once on the calling thread, so the view shows no stale
            // members while the new load runs.
            GroupsUsers.Clear();
            GroupNonUsers.Clear();
            GroupsRoles.Clear();
            GroupsNonRoles.Clear();

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = false;
            worker.WorkerSupportsCancellation = false;

            // These locals are captured by both lambdas. DoWork replaces them and the completion
            // handler reads them. If a provider call throws, whichever list was not yet assigned
            // stays empty, and the handler still runs with that empty list.
            List<Client.Infrastructure.Security.User> users = new List<Client.Infrastructure.Security.User>();
            List<Role> roles = new List<Role>();

            // Runs on a background thread and touches only the captured locals. No bound
            // collection is modified here.
            worker.DoWork += (s, args) =>
            {
                users = _SecurityProvider.UserGroup_GetUsers(i);
                roles = _SecurityProvider.Roles_GetGroups(i);
 
            };

            // BackgroundWorker raises RunWorkerCompleted through the SynchronizationContext
            // captured when RunWorkerAsync was called, so on the WPF UI thread the collections are
            // updated there. The handler does not inspect args.Error.
            worker.RunWorkerCompleted += (s, args) =>
            {
                if (version != _groupLoadVersion)
                {
                    return;
                }
                // Provider users are copied into Models.User. Note that the provider's Name maps
                // onto UserName.
                foreach (var u in users)
                {
                        Models.User usr = new Models.User();
                        usr.FullName = u.FullName;
                        usr.ID = u.ID;
                        usr.UserName = u.Name;
                        usr.GroupName = u.GroupName;
                        usr.GroupID = u.GroupID;
                        GroupsUsers.Add(new SelectedUserModel(usr, false));
                }

                // Non-members are every loaded user whose ID is not already among the members.
                // Example: with Users holding IDs 1, 2 and 3 and members holding 2, GroupNonUsers
                // receives 1 and 3.
                foreach (var u in Users)
                {
                        if (GroupsUsers.Count(k => k.ID == u.ID) < 1)
                        {
                            Models.User usr = new Models.User();
                            usr.FullName = u.FullName;
                            usr.ID = u.ID;
                            usr.UserName = u.UserName;
                            usr.GroupName = u.GroupName;
                            usr.GroupID = u.GroupID;
                            GroupNonUsers.Add(new SelectedUserModel(usr, false));

                        }
                }

                // Builds fresh RoleViewModel instances for the group's roles. The constructor
                // arguments are placeholders that the next lines overwrite.
                foreach (var r in roles)
                {
                    RoleViewModel m = new RoleViewModel(-42, "", false);
                    m.ID = r.ID;
                    m.RoleName = r.Name;
                    m.IsSelected = false;
                    GroupsRoles.Add(m);

                }

                // Any role in the full Roles list whose ID is absent from the group's roles goes
                // into GroupsNonRoles as a new, unselected instance.
                foreach (var r in Roles)
                {
                    if (roles.Count(k => k.ID == r.ID) < 1)
                    {
                        RoleViewModel m = new RoleViewModel(-42, "", false);
                        m.ID = r.ID;
                        m.RoleName = r.RoleName;
                        m.IsSelected = false;
                        GroupsNonRoles.Add(m);
                    }
                }
            };

            worker.RunWorkerAsync();
            

            

        }

        /// <summary>
        /// Like the other collection properties below, the setter detaches the forwarding handler
        /// from the old collection before attaching it to the new one. Only the current collection
        /// therefore raises PropertyChanged, and a replaced collection no longer drives
        /// notifications.
        /// </summary>
        public ObservableCollection<SelectedUserModel> GroupNonUsers
        {
            get
            {
                return _GroupNonUsers;
            }
            set
            {
                if (_GroupNonUsers != null)
                {
                    _GroupNonUsers.CollectionChanged -= _GroupNonUsers_CollectionChanged;
                }
                _GroupNonUsers = value;
                _GroupNonUsers.CollectionChanged += _GroupNonUsers_CollectionChanged;
                OnPropertyChanged("GroupNonUsers");
            }
        }

        private ObservableCollection<SelectedUserModel> _GroupNonUsers;

        void _GroupNonUsers_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("GroupNonUsers");
        }


        public ObservableCollection<SelectedUserModel> GroupsUsers
        {
            get
            {
                return _GroupsUsers;
            }
            set
            {
                if (_GroupsUsers != null)
                {
                    _GroupsUsers.CollectionChanged -= _GroupsUsers_CollectionChanged;
                }
                _GroupsUsers = value;
                _GroupsUsers.CollectionChanged += _GroupsUsers_CollectionChanged;
                OnPropertyChanged("GroupsUsers");
            }
        }

        private ObservableCollection<SelectedUserModel> _GroupsUsers;

        void _GroupsUsers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("GroupsUsers");
        }

        public ObservableCollection<RoleViewModel> GroupsRoles
        {
            get
            {
                return _GroupsRoles;
            }
            set
            {
                if (_GroupsRoles != null)
                {
                    _GroupsRoles.CollectionChanged -= _GroupsRoles_CollectionChanged;
                }
                _GroupsRoles = value;
                _GroupsRoles.CollectionChanged += _GroupsRoles_CollectionChanged;
                OnPropertyChanged("GroupsRoles");
            }
        }

        private ObservableCollection<RoleViewModel> _GroupsRoles;

        void _GroupsRoles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("GroupsRoles");
        }

        public ObservableCollection<RoleViewModel> UsersNonRoles
        {
            get
            {
                return _UsersNonRoles;
            }
            set
            {
                if (_UsersNonRoles != null)
                {
                    _UsersNonRoles.CollectionChanged -= _UsersNonRoles_CollectionChanged;
                }
                _UsersNonRoles = value;
                _UsersNonRoles.CollectionChanged += _UsersNonRoles_CollectionChanged;
                OnPropertyChanged("UsersNonRoles");
            }
        }

        private ObservableCollection<RoleViewModel> _UsersNonRoles;

        void _UsersNonRoles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("UsersNonRoles");
        }

        public ObservableCollection<RoleViewModel> UsersRoles
        {
            get
            {
                return _UsersRoles;
            }
            set
            {
                if (_UsersRoles != null)
                {
                    _UsersRoles.CollectionChanged -= _UsersRoles_CollectionChanged;
                }
                _UsersRoles = value;
                _UsersRoles.CollectionChanged += _UsersRoles_CollectionChanged;
                OnPropertyChanged("UsersRoles");
            }
        }

        private ObservableCollection<RoleViewModel> _UsersRoles;

        void _UsersRoles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("UsersRoles");
        }

        public ObservableCollection<ExternalGroupMapping> ExternalGroups
        {
            get
            {
                return _ExternalGroups;
            }
            set
            {
                if (_ExternalGroups != null)
                {
                    _ExternalGroups.CollectionChanged -= _ExternalGroups_CollectionChanged;
                }
                _ExternalGroups = value;
                _ExternalGroups.CollectionChanged += _ExternalGroups_CollectionChanged;
                OnPropertyChanged("ExternalGroups");
            }
        }

        private ObservableCollection<ExternalGroupMapping> _ExternalGroups;
        

        void _ExternalGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("ExternalGroups");
        }

        

        public ObservableCollection<RoleViewModel> GroupsNonRoles
        {
            get
            {
                return _GroupsNonRoles;
            }
            set
            {
                if (_GroupsNonRoles != null)
                {
                    _GroupsNonRoles.CollectionChanged -= _GroupsNonRoles_CollectionChanged;
                }
                _GroupsNonRoles = value;
                _GroupsNonRoles.CollectionChanged += _GroupsNonRoles_CollectionChanged;
                OnPropertyChanged("GroupsNonRoles");
            }
        }

        private ObservableCollection<RoleViewModel> _GroupsNonRoles;

        void _GroupsNonRoles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("GroupsNonRoles");
        }


        void CancelAdd(string s)
        {

        }

        /// <summary>
        /// Handles a newly created tree group. The group is added to the top-level Groups only when
        /// ParentID is null, or has a value below -1. Other ParentID values leave Groups unchanged.
        /// </summary>
        void AddItemEvent(TreeGroupViewModel tgvm)
        {
            if(tgvm.ParentID.HasValue)
            {
                if (tgvm.ParentID < -1 || !tgvm.ParentID.HasValue)
                {
                    
                    Groups.Add(tgvm);
                }
            }else{

                    Groups.Add(tgvm);
                    
            }
            
            //Add group for user drop down
            if (GroupDropDown != null)
            {
                // The new group is appended, then the placeholder is removed and reinserted at
                // index 0, so the "Select Group" entry stays first in the drop-down after any
                // additions.
                GroupDropDown.Add(new GroupItem(tgvm.Name, tgvm.ID));
                GroupDropDown.Remove(ClearedGroup);
                GroupDropDown.OrderBy(k => k.Name);
                GroupDropDown.Insert(0, ClearedGroup);
            }
            
        }

        /// <summary>
        /// Handles a deleted group by removing its entry from the drop-down by ID and removing the
        /// tree node from Groups.
        /// </summary>
        void DeleteItemEvent(TreeGroupViewModel tgvm)
        {
            if (GroupDropDown != null)
            {
                // Single throws if more than one entry shares the ID. The Count check beforehand
                // only prevents the no-match case.
                if (GroupDropDown.Count(k => k.ID == tgvm.ID) > 0)
                {
                    GroupDropDown.Remove(GroupDropDown.Single(k => k.ID == tgvm.ID));
                }

            }

            // Contains checks only the top-level collection, so this removal applies to root
            // groups.
            if(Groups.Contains(tgvm))
            {
                Groups.Remove(tgvm);
            }
        }

        /// <summary>
        /// A new collection is assigned before filling. The Users setter raises no PropertyChanged
        /// itself, so bindings learn of the reload through the CollectionChanged notifications
        /// raised by each Add. Users of any provider appear, and the Disabled flag and Provider are
        /// copied so the user list can show them.
        /// </summary>
        private void LoadUsers()
        {
            Users = new ObservableCollection<UserModel>();
            List<Client.Infrastructure.Security.User> users = _SecurityProvider.User_Get();
            foreach (var u in users)
            {
                UserModel m = new UserModel();
                m.FullName = u.FullName;
                m.ID = u.ID;
                m.UserName = u.Name;
                m.GroupID = u.GroupID;
                m.GroupName = u.GroupName;
                m.Disabled = u.Disabled;
                m.Provider = u.Provider;
                Users.Add(m);
            }
            
        }

        /// <summary>
        /// Builds the group tree view models from the provider's tree and a flat, name-sorted
        /// drop-down of every group. It also gives each group-based secured item a SelectionFields
        /// list made from the group names plus "User" and "Global".
        /// </summary>
        private void LoadGroups()
        {
            List<TreeGroup> lst = _SecurityProvider.SelectTree();
            List<GroupItem> lst2 = new List<GroupItem>();
            
            ObservableCollection<TreeGroupViewModel> nodes = new ObservableCollection<TreeGroupViewModel>();
            foreach (var i in lst)
            {
                // Flattens each root and all its descendants into lst2, skipping IDs already
                // collected.
                getGroups(i, ref lst2);
                TreeGroupViewModel tg = new TreeGroupViewModel(_eventaggregator, _container, _logger, _SecurityProvider, i);
                nodes.Add(tg);
            }
            
            // When the tree has nodes, the first root is marked selected and its members are
            // loaded asynchronously. With an empty tree nothing is selected and the member lists
            // stay as they are.
            if (nodes.Count > 0)
            {
                nodes[0].IsSelected = true;
                SelectedGroupChange(nodes[0].ID);
            }
            Groups = nodes;

            GroupDropDown = new ObservableCollection<GroupItem>();
            // The groups are sorted by Name and the placeholder is appended last. Example: groups
            // "Sales" and "Admin" give "Admin", "Sales", "Select Group". AddItemEvent later moves
            // the placeholder to the front.
            lst2 = lst2.OrderBy(k=>k.Name).ToList();
            lst2.Add(ClearedGroup);
            foreach (var i in lst2)
            {
                GroupDropDown.Add(i);
            }
            
            OnPropertyChanged("SecuredItems");

            // The user form starts with no real group chosen, so AddUserCommand skips the group
            // assignment unless another entry is picked.
            User_Group = ClearedGroup;

            // Only real groups (ID > 0) are offered, each with its name as both fields of the
            // SelectionField. The placeholder is therefore excluded.
            List<SelectionField> items = new List<SelectionField>();
            
            foreach (GroupItem g in GroupDropDown)
            {
                if (g.ID > 0)
                {
                    items.Add(new SelectionField(g.Name, g.Name));
                }
            }

            items.Add(new SelectionField("User", "User"));
            items.Add(new SelectionField("Global", "Global"));


            // Every group-based item receives the same list instance, so a later change to that
            // list affects all of them together.
            foreach (var item in _SecuredItems.Where(k => k.GroupBased))
            {
                item.SelectionFields = items;
            }

        }

        /// <summary>
        /// Recursive depth-first walk that adds each node once, keyed by ID. The Count scan is
        /// linear, so the whole walk is quadratic in the number of groups. tg.ID.Value throws if a
        /// node has no ID.
        /// </summary>
        private void getGroups(TreeGroup tg, ref List<GroupItem> groups)
        {
            if (groups.Count(k => k.ID == tg.ID) < 1)
            {
                GroupItem gi = new GroupItem();
                gi.ID = tg.ID.Value;
                gi.Name = tg.Name;
                groups.Add(gi);
            }

            foreach (TreeGroup tgs in tg.Children)
            {
                getGroups(tgs, ref groups);
            }
        }

        /// <summary>
        /// The root nodes of the group tree. Nested nodes are reached through each
        /// TreeGroupViewModel's Children, which GetSelected walks.
        /// </summary>
        public ObservableCollection<TreeGroupViewModel> Groups
        {
            get
            {
                return _Groups;
            }
            set
            {
                if (_Groups != null)
                {
                    _Groups.CollectionChanged -= _Groups_CollectionChanged;
                }
                _Groups = value;
                _Groups.CollectionChanged += _Groups_CollectionChanged;
                OnPropertyChanged("Groups");
            }
        }

        private ObservableCollection<TreeGroupViewModel> _Groups;

        void _Groups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Groups");
        }

        /// <summary>
        /// Shared by the user form and the external group popup. Entries are GroupItem values, with
        /// the placeholder identified by reference.
        /// </summary>
        public ObservableCollection<GroupItem> GroupDropDown
        {
            get
            {
                return _GroupDropDown;
            }
            set
            {
                if (_GroupDropDown != null)
                {
                    _GroupDropDown.CollectionChanged -= _GroupDropDown_CollectionChanged;
                }
                _GroupDropDown = value;
                _GroupDropDown.CollectionChanged += _GroupDropDown_CollectionChanged;
                OnPropertyChanged("GroupDropDown");
            }
        }

        private ObservableCollection<GroupItem> _GroupDropDown;

        void _GroupDropDown_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("GroupDropDown");
        }

        /// <summary>
        /// The setter only moves the CollectionChanged forwarding, so the "Users" notification
        /// comes from changes inside the collection.
        /// </summary>
        public ObservableCollection<UserModel> Users
        {
            get
            {
                return _Users;
            }
            set
            {
                if (_Users != null)
                {
                    _Users.CollectionChanged -= _Users_CollectionChanged;
                }
                _Users = value;
                _Users.CollectionChanged += _Users_CollectionChanged;
                
            }
        }

        private ObservableCollection<UserModel> _Users;

        void _Users_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Users");
        }

        /// <summary>
        /// A focus flag for the view. The commands set it false and ClearUser sets it back to true,
        /// so every reset raises a false-to-true change.
        /// </summary>
        public bool UserName_Focus
        {
            get
            {
                return _UserName_Focus;
            }
            set
            {
                _UserName_Focus = value;
                OnPropertyChanged("UserName_Focus");
            }
        }

        private bool _UserName_Focus;
       

        public bool ResetPasswordFocus
        {
            get
            {
                return _ResetPasswordFocus;
            }
            set
            {
                _ResetPasswordFocus = value;
                OnPropertyChanged("ResetPasswordFocus");
            }
        }

        private bool _ResetPasswordFocus;

        public string User_Name
        {
            get
            {
                return _User_Name;
            }
            set
            {
                _User_Name = value;
                OnPropertyChanged("User_Name");
            }
        }

        private string _User_Name;

        public string User_FullName
        {
            get
            {
                return _User_FullName;
            }
            set
            {
                _User_FullName = value;
                OnPropertyChanged("User_FullName");
            }
        }

        private string _User_FullName;

        /// <summary>
        /// The group chosen in the user form. AddUserCommand assigns membership only when its ID is
        /// above zero, so leaving the placeholder selected means no group.
        /// </summary>
        public GroupItem User_Group
        {
            get
            {
                return _User_Group;
            }
            set
            {
                _User_Group = value;
                OnPropertyChanged("User_Group");
            }
        }

        private GroupItem _User_Group;
       
        /// <summary>
        /// Every command here follows the same pattern: it is created on first read and cached in
        /// its backing field, and its can-execute predicate always returns true, so each body
        /// checks its own inputs. This one deletes the selected group on the provider, then
        /// announces it through DeleteGroupEvent.
        /// </summary>
        public ICommand DeleteGroupCommand
        {
            get
            {
                if (_DeleteGroupCommand == null)
                {
                    _DeleteGroupCommand = new RelayCommand(new System.Action<object>((object param) =>
                    {
                        
                        try
                        {
                            // GetSelected returns a placeholder with a negative ID when nothing is
                            // selected, and the ID > 0 test turns that case into a no-op.
                            TreeGroupViewModel group = GetSelected(Groups.ToList());
                            if (group.ID > 0)
                            {
                                _SecurityProvider.Group_Delete(group.ID);
                                // Published only after the provider delete succeeds. This class's
                                // own subscription then runs DeleteItemEvent, which removes the
                                // drop-down entry and the root node.
                                _eventaggregator.GetEvent<DeleteGroupEvent>().Publish(group);
                                
                            }
                            
                        }catch(Exception e)
                        {
                            // Any exception, from the provider or from the tree walk, is shown to
                            // the user as a message instead of propagating out of the command.
                            Message message = new Message() { MessageContents = e.Message.ToString(), Title = "Error deleting Group" };
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        }
                    }), new Predicate<object>((object param) =>
                    {
                        return true;
                    }));
   
                }
                
                return _DeleteGroupCommand;
            }
        
        }

       private RelayCommand _DeleteGroupCommand;


       /// <summary>
       /// Takes the mapping as the command parameter. Parameters of other types are ignored.
       /// </summary>
       public ICommand DeleteExternalGroupCommand
       {
           get
           {
               if (_DeleteExternalGroupCommand == null)
               {
                   _DeleteExternalGroupCommand = new RelayCommand(new System.Action<object>((object param) =>
                   {

                       try
                       {
                           if (param is ExternalGroupMapping)
                           {
                               ExternalGroupMapping m = (ExternalGroupMapping)param;
                               // A mapping without an ID is only removed locally. One with an ID
                               // is deleted on the provider first, so a provider failure leaves it
                               // in the list.
                               if (m.ID != null)
                               {
                                   _SecurityProvider.ExternalGroup_Delete(m.ID.Value);
                               }
                               ExternalGroups.Remove(m);
                           }

                       }
                       catch (Exception e)
                       {
                        ShowMessage("Error deleting Group", e.Message.ToString());
                       }
                   }), new Predicate<object>((object param) =>
                   {
                       return true;
                   }));

               }

               return _DeleteExternalGroupCommand;
           }

       }

       private RelayCommand _DeleteExternalGroupCommand;

       /// <summary>
       /// Opens the external group popup with this view model's drop-down collection assigned to
       /// it. The new mapping returns through the ExternalGroupAdd subscription.
       /// </summary>
       public ICommand AddExternalGroupCommand
       {
           get
           {
               if (_AddExternalGroupCommand == null)
               {
                   _AddExternalGroupCommand = new RelayCommand(new System.Action<object>((object param) =>
                   {

                       try
                       {
                           CreateExternalGroupPopupViewModel plvm = _container.Resolve<CreateExternalGroupPopupViewModel>();
                           plvm.GroupDropDown = GroupDropDown;
                           _eventaggregator.GetEvent<OpenPopupWindow>().Publish(plvm);

                       }
                       catch (Exception e)
                       {
                           ShowMessage("Error adding external Group",e.Message.ToString());
                       }
                   }), new Predicate<object>((object param) =>
                   {
                       return true;
                   }));

               }

               return _AddExternalGroupCommand;
           }
       }

       private RelayCommand _AddExternalGroupCommand;

        /// <summary>
        /// Opens the secured item popup for the registry item chosen in SelectedSecuredItem, bound
        /// to the role being edited. Nothing happens when no item is chosen.
        /// </summary>
        public ICommand CreateSecuredItemCommand
        {
            get
            {
                if (_CreateSecuredItemCommand == null)
                {
                    _CreateSecuredItemCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                            if(SelectedSecuredItem != null){
                                // Refuses a second entry for the same key. This compares list
                                // entry Names with the chosen item's KeyName and shows a message
                                // instead of opening the popup.
                                if (SecuredItemsList.Count(k => k.Name == SelectedSecuredItem.KeyName) > 0)
                                {
                                    string errMessage = "The secured item already exists for the role.  Please edit the existing secured item instead of adding a new one.";
                                    ShowMessage("Item already exists error", errMessage);
                                }else{
                                    SecuredItemPopupViewModel plvm = _container.Resolve<SecuredItemPopupViewModel>();
                                    // This reads _RoleBeingEdited.ID. With no role being edited
                                    // this throws, and the catch below reports it.
                                    plvm.RoleId = _RoleBeingEdited.ID;
                                    plvm.SecuredItem = SelectedSecuredItem;
                                    _eventaggregator.GetEvent<OpenPopupWindow>().Publish(plvm);   
                                }
                                
                            }

                            }
                            catch(Exception e)
                            {
                                Message mes = new Message() { MessageContents = e.Message.ToString(), Title = "Error adding user" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mes);
                            }
                        }
                    ),
                    
                    new Predicate<object>((object param) => { return true; }));

                }

                return _CreateSecuredItemCommand;
            }
        }

        /// <summary>
        /// Publishes a DisplayMessageEvent with the given title and text. Some commands build the
        /// Message inline instead, with the same effect.
        /// </summary>
        private void ShowMessage(string title, string message)
        {
            Message mes = new Message() { MessageContents = message, Title = title};
            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mes);
        }

        private RelayCommand _CreateSecuredItemCommand;

        /// <summary>
        /// Opens the role creation popup. The created role comes back through RoleAdded.
        /// </summary>
        public ICommand CreateRoleCommand
        {
            get
            {
                if (_CreateRoleCommand == null)
                {
                    _CreateRoleCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                CreateRolePopupViewModel plvm = _container.Resolve<CreateRolePopupViewModel>();
                                _eventaggregator.GetEvent<OpenPopupWindow>().Publish(plvm);
                            }
                            catch(Exception e)
                            {
                                Message message = new Message() { MessageContents = e.Message.ToString(), Title = "Error adding role" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }
                    ),
                    
                    new Predicate<object>((object param) => { return true; }));

                }

                return _CreateRoleCommand;
            }
        }

        private RelayCommand _CreateRoleCommand;

        

        /// <summary>
        /// Deletes the role given as parameter on the provider, then drops it from every role list
        /// and closes the secured item editor.
        /// </summary>
        public ICommand DeleteRoleCommand
        {
            get
            {
                if (_DeleteRoleCommand == null)
                {
                    _DeleteRoleCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                if (param is RoleViewModel)
                                {
                                    var p = (RoleViewModel)param;
                                    // The provider call comes first. If it throws, the catch shows
                                    // a message and no local list is changed.
                                    _SecurityProvider.Role_Delete(p.ID);
                                    // ObservableCollection.Remove uses the element's equality, so
                                    // entries are removed only from lists that hold an item equal
                                    // to p. Where no entry matches, Remove returns false and
                                    // nothing changes.
                                    Roles.Remove(p);
                                    GroupsRoles.Remove(p);
                                    UsersRoles.Remove(p);
                                    GroupsNonRoles.Remove(p);
                                    UsersNonRoles.Remove(p);
                                    ClearRole();
                                }
                            }
                            catch(Exception e)
                            {
                                Message message = new Message() { MessageContents = e.Message.ToString(), Title = "Error Deleting Role" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }
                    ),
                    
                    new Predicate<object>((object param) => { return true; }));

                }

                return _DeleteRoleCommand;
            }
        }

        private RelayCommand _DeleteRoleCommand;

        /// <summary>
        /// Makes the parameter the role being edited, which reloads SecuredItemsList for that role.
        /// </summary>
        public ICommand EditRoleCommand
        {
            get
            {
                if (_EditRoleCommand == null)
                {
                    _EditRoleCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                if (param is RoleViewModel)
                                {
                                    var r = (RoleViewModel)param;
                                    EditRole(r);
                                }
                            }
                            catch(Exception e)
                            {
                                Message message = new Message() { MessageContents = e.Message.ToString(), Title = "Error Editing Role" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }
                    ),
                    
                    new Predicate<object>((object param) => { return true; }));

                }

                return _EditRoleCommand;
            }
        }

        private RelayCommand _EditRoleCommand;

        /// <summary>
        /// Setting RoleBeingEdited does the loading. The visibility assignment here shows the
        /// editor for a non-null role.
        /// </summary>
        private void EditRole(RoleViewModel m)
        {
            RoleBeingEdited = m;
            EditSecuredItemsVisiblity = Visibility.Visible;
        }

        /// <summary>
        /// Any assignment, including the same role again, clears SecuredItemsList and reloads it
        /// from the provider. Null collapses the editor and leaves the list empty.
        /// </summary>
        public RoleViewModel RoleBeingEdited
        {
            get
            {
                
                return _RoleBeingEdited;
            }
            set
            {
                //on this set (select or not) fill the datagrid

                SecuredItemsList.Clear();
                
                if (value == null)
                {
                    //code for nothing selected
                    EditSecuredItemsVisiblity = Visibility.Collapsed;
                }
                else
                {
                    //code for something selected
                    EditSecuredItemsVisiblity = Visibility.Visible;
                }
                _RoleBeingEdited = value;
                OnPropertyChanged("RoleBeingEdited");
                
                if (_RoleBeingEdited != null)
                {
                    // Each secured item saved for the role becomes a row with its key name,
                    // database ID and a description. The description is taken from the first
                    // registry item with a matching KeyName, otherwise the key name is used.
                    foreach (var si in _SecurityProvider.SecuredItem_GetRoles(_RoleBeingEdited.ID))
                    {

                        string descr = si.KeyName;

                        if (_SecuredItems.Count(k => k.KeyName == si.KeyName) > 0)
                        {
                            var lst = _SecuredItems.Where(k => k.KeyName == si.KeyName).ToList();
                            descr = lst[0].Description;
                        }

                        // DatabaseID.Value throws for an item without an ID. The exception
                        // propagates to whoever set RoleBeingEdited.
                        SecuredItemListItem item = new SecuredItemListItem(si.KeyName, si.DatabaseID.Value, descr);
                        SecuredItemsList.Add(item);
                    }
                }
            }
        }
        private RoleViewModel _RoleBeingEdited;

        public Visibility EditSecuredItemsVisiblity
        {
            get
            {
                return _EditSecuredItemsVisiblity;
            }
            set
            {
                _EditSecuredItemsVisiblity = value;
                OnPropertyChanged("EditSecuredItemsVisiblity");
            }
        }
        private Visibility _EditSecuredItemsVisiblity;

        /// <summary>
        /// Collapses the editor and clears the role. The setter repeats the collapse and empties
        /// SecuredItemsList.
        /// </summary>
        private void ClearRole()
        {
            EditSecuredItemsVisiblity = Visibility.Collapsed;
            RoleBeingEdited = null;
        }

        public SecuredItem SecuredItemBeingEdited
        {
            get
            {
                return _SecuredItem;
            }
            set
            {
                _SecuredItem = value;
                OnPropertyChanged("SecuredItemBeingEdited");
            }
        }
        private SecuredItem _SecuredItem;

        /// <summary>
        /// This setter raises PropertyChanged before attaching the forwarding handler, so
        /// subscribers already see the new collection when the notification arrives.
        /// </summary>
        public ObservableCollection<SecuredItemListItem> SecuredItemsList
        {
            get
            {
                return _SecuredItemsList;
            }
            set
            {
                if (_SecuredItemsList != null)
                {
                    _SecuredItemsList.CollectionChanged -= _SecuredItemsList_CollectionChanged;
                }

                _SecuredItemsList = value;
                
                OnPropertyChanged("SecuredItemsList");
                
                _SecuredItemsList.CollectionChanged += _SecuredItemsList_CollectionChanged;
            }
        }

        private ObservableCollection<SecuredItemListItem> _SecuredItemsList;

        void _SecuredItemsList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("SecuredItemsList");
        }

        /// <summary>
        /// Deletes the user given as parameter on the provider, then removes it from Users. A
        /// provider failure leaves Users unchanged.
        /// </summary>
        public ICommand DeleteUserCommand
        {
            get
            {
                if (_DeleteUserCommand == null)
                {
                    _DeleteUserCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                if(param is Security.Configuration.Models.UserModel)
                                {
                                    var p = (Security.Configuration.Models.UserModel)param;
                                    _SecurityProvider.User_Delete(p.ID);
                                    Users.Remove(p);
                                }
                            }
                            catch(Exception e)
                            {
                                Message message = new Message() { MessageContents = e.Message.ToString(), Title = "Error Deleting User" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }
                    ),
                    
                    new Predicate<object>((object param) => { return true; }));

                }

                return _DeleteUserCommand;
            }
        }

        private RelayCommand _DeleteUserCommand;

        /// <summary>
        /// Sends the inverted Disabled flag to the provider and flips the local flag only after
        /// that call succeeds. Example: Disabled false sends true, then sets it to true.
        /// </summary>
        public ICommand DisableUserCommand
        {
            get
            {
                if (_DisableUserCommand == null)
                {
                    _DisableUserCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                if (param is Security.Configuration.Models.UserModel)
                                {
                                    var p = (Security.Configuration.Models.UserModel)param;
                                    _SecurityProvider.User_DisableEnable(p.ID,!p.Disabled);
                                    p.Disabled = !p.Disabled;
                                }
                            }
                            catch (Exception e)
                            {
                                Message message = new Message() { MessageContents = e.Message.ToString(), Title = "Error Deleting User" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }
                    ),

                    new Predicate<object>((object param) => { return true; }));

                }

                return _DisableUserCommand;
            }
        }

        private RelayCommand _DisableUserCommand;

        /// <summary>
        /// Loads the given user into the form. From then on the role commands and AddUserCommand
        /// work against the stored user instead of staging a new one.
        /// </summary>
        public ICommand EditUserCommand
        {
            get
            {
                if (_EditUserCommand == null)
                {
                    _EditUserCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                if (param is Security.Configuration.Models.UserModel)
                                {
                                    // ClearUser runs first. It resets the form, moves every role
                                    // back to UsersNonRoles and sets _UserToBeEditing to null, so
                                    // the assignment just after it starts a clean edit.
                                    ClearUser();
                                    _UserToBeEditing = (Security.Configuration.Models.UserModel)param;
                                    User_Name = _UserToBeEditing.UserName;
                                    User_FullName = _UserToBeEditing.FullName;
                                    
                                    try
                                    {
                                        // Single throws when no drop-down entry, or more than one,
                                        // has the user's group ID. The empty catch then leaves
                                        // User_Group at the placeholder set by ClearUser.
                                        if (_UserToBeEditing.GroupID.HasValue)
                                        {
                                            User_Group = GroupDropDown.Single(l => l.ID == _UserToBeEditing.GroupID.Value);
                                            
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        
                                    }

                                    try
                                    {
                                        // Roles are moved from UsersNonRoles to UsersRoles in the
                                        // order the provider returns them. That order becomes the
                                        // list order the move commands renumber. An exception here
                                        // is absorbed by the inner catch, so the form still shows
                                        // the user.
                                        var roles = _SecurityProvider.Roles_GetUsers(_UserToBeEditing.ID);
                                        if (roles != null)
                                        {
                                            foreach (Role r in roles)
                                            {
                                                var toremove = UsersNonRoles.Single(k => k.ID == r.ID);
                                                if (toremove != null)
                                                {
                                                    toremove.IsSelected = false;
                                                    UsersNonRoles.Remove(toremove);
                                                    UsersRoles.Add(toremove);
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception e0)
                                    {
                                        string err = e0.Message.ToString();
                                    }
                                    
                                }
                            }
                            catch (Exception e)
                            {
                                Message message = new Message() { MessageContents = e.Message.ToString(), Title = "Error adding user" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }
                    ),
                    
                    new Predicate<object>((object param) => { return true; }));

                }

                return _EditUserCommand;
            }
        }

        private RelayCommand _EditUserCommand;

        private Security.Configuration.Models.UserModel _UserToBeEditing;


        /// <summary>
        /// Depth-first search of the tree for the first node whose IsSelected is true. When none is
        /// found it returns a freshly built placeholder with ID -42, so callers test ID &gt; 0
        /// rather than null.
        /// </summary>
        TreeGroupViewModel GetSelected(List<TreeGroupViewModel> groups)
        {
            TreeGroup tg = new TreeGroup();
            tg.ID = -42;
            tg.Name = "Temp";
            TreeGroupViewModel ret = new TreeGroupViewModel(_eventaggregator, _container,_logger,_SecurityProvider, tg);
            foreach(TreeGroupViewModel tgvm in groups ){
                if (tgvm.IsSelected)
                {
                    return tgvm;
                }else{
                    if(tgvm.Children != null)
                    {
                        // ret is replaced by the result from the child subtree. A selected node
                        // found there is passed up only if its ID is positive; otherwise the
                        // search continues with the next sibling.
                        ret = GetSelected(tgvm.Children.ToList());
                        
                    }
                    if (ret.ID > 0)
                    {
                        return ret;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Moves the roles ticked in UsersRoles back to UsersNonRoles, and also deletes them on the
        /// provider when an existing user is being edited.
        /// </summary>
        public ICommand RemoveRoleFromUserCommand
        {
            get
            {
                if (_RemoveRoleFromUserCommand == null)
                {
                    _RemoveRoleFromUserCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                // The selection is copied with ToList first, because the loop
                                // removes items from UsersRoles and cannot enumerate it at the
                                // same time.
                                List<RoleViewModel> roles = UsersRoles.Where(k => k.IsSelected).ToList();
                                // A null _UserToBeEditing means a new user is being composed. Role
                                // changes then stay local until AddUserCommand saves them with
                                // priorities.
                                if(_UserToBeEditing == null)
                                {
                                    foreach (RoleViewModel role in roles)
                                    {
                                        UsersRoles.Remove(role);
                                        role.IsSelected = false;
                                        UsersNonRoles.Add(role);
                                    }
                                }
                                else
                                {
                                    foreach (RoleViewModel role in roles)
                                    {
                                        _SecurityProvider.UserRole_Delete(role.ID, _UserToBeEditing.ID);
                                        UsersRoles.Remove(role);
                                        role.IsSelected = false;
                                        UsersNonRoles.Add(role);
                                    }
                                }

                            }
                            catch (Exception e0)
                            {
                                Message m = new Message() { MessageContents = e0.Message.ToString(), Title = "Remove Role Error" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            }
                        }
                    ),
                    
                    new Predicate<object>((object param) => { return true; }));

                }

                return _RemoveRoleFromUserCommand;
            }
        }

        private RelayCommand _RemoveRoleFromUserCommand;

        /// <summary>
        /// Moves the roles ticked in UsersNonRoles into UsersRoles. For an existing user each role
        /// is saved on the provider before the lists change.
        /// </summary>
        public ICommand AddRoleFromUserCommand
        {
            get
            {
                if (_AddRoleFromUserCommand == null)
                {
                    _AddRoleFromUserCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                List<RoleViewModel> roles = UsersNonRoles.Where(k => k.IsSelected).ToList();
                                if(_UserToBeEditing == null)
                                {
                                    foreach (RoleViewModel role in roles)
                                    {
                                        UsersNonRoles.Remove(role);
                                        role.IsSelected = false;
                                        UsersRoles.Add(role);
                                    }
                                }
                                else
                                {
                                    foreach (RoleViewModel role in roles)
                                    {
                                        // The priority sent is the current list count minus one,
                                        // floored at zero. Example: with three roles assigned it
                                        // sends 2, and with none it sends 0, since -1 becomes 0.
                                        int count = UsersRoles.Count - 1;
                                        if (count < 0) { count = 0; }
                                        _SecurityProvider.UserRole_Add(role.ID,_UserToBeEditing.ID,count);
                                        UsersRoles.Add(role);
                                        role.IsSelected = false;
                                        UsersNonRoles.Remove(role);
                                    }
                                }
                            }
                            catch (Exception e0)
                            {
                                Message message = new Message() { MessageContents = e0.Message.ToString(), Title = "Add Role Error" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }
                    ),
                    
                    new Predicate<object>((object param) => { return true; }));

                }

                return _AddRoleFromUserCommand;
            }
        }




        /// <summary>
        /// Removes the roles ticked in GroupsRoles from the currently selected group on the
        /// provider, one at a time, moving each to GroupsNonRoles after its delete succeeds.
        /// </summary>
        public ICommand RemoveRoleFromGroupCommand
        {
            get
            {
                if (_RemoveRoleFromGroupCommand == null)
                {
                    _RemoveRoleFromGroupCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                // The group ID from GetSelected is passed to the provider as it
                                // stands. A failure part-way stops the loop, leaving earlier roles
                                // moved and later ones untouched.
                                TreeGroupViewModel group = GetSelected(Groups.ToList());
                                List<RoleViewModel> roles = GroupsRoles.Where(k => k.IsSelected).ToList();
                                foreach(RoleViewModel role in roles)
                                {
                                    _SecurityProvider.GroupRole_Delete(role.ID, group.ID);
                                    GroupsRoles.Remove(role);
                                    role.IsSelected = false;
                                    GroupsNonRoles.Add(role);
                                }
                            }
                            catch (Exception e0)
                            {
                                Message message = new Message() { MessageContents = e0.Message.ToString(), Title = "Remove Role Error" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }
                    ),
                    
                    new Predicate<object>((object param) => { return true; }));

                }

                return _RemoveRoleFromGroupCommand;
            }
        }

        private RelayCommand _RemoveRoleFromGroupCommand;

        /// <summary>
        /// Adds the roles ticked in GroupsNonRoles to the selected group on the provider, each with
        /// a priority, then moves it into GroupsRoles.
        /// </summary>
        public ICommand AddRoleToGroupCommand
        {
            get
            {
                if (_AddRoleToGroupCommand == null)
                {
                    _AddRoleToGroupCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                TreeGroupViewModel group = GetSelected(Groups.ToList());
                                List<RoleViewModel> roles = GroupsNonRoles.Where(k => k.IsSelected).ToList();
                                foreach(RoleViewModel role in roles)
                                {
                                    // The priority is GroupsRoles.Count taken before the Add.
                                    // Example: with two roles present the first new role gets 2,
                                    // and the next gets 3 after the first is added.
                                    _SecurityProvider.GroupRole_Add(role.ID, group.ID, GroupsRoles.Count);
                                    GroupsNonRoles.Remove(role);
                                    role.IsSelected = false;
                                    GroupsRoles.Add(role);
                                }
                            }
                            catch (Exception e0)
                            {
                                Message message = new Message() { MessageContents = e0.Message.ToString(), Title = "Role addition error" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }
                    ),
                    
                    new Predicate<object>((object param) => { return true; }));

                }

                return _AddRoleToGroupCommand;
            }
        }

        private RelayCommand _AddRoleToGroupCommand;

        private RelayCommand _AddRoleFromUserCommand;

        /// <summary>
        /// Removes the ticked users from their group on the provider, then clears their local group
        /// fields and lists them under GroupNonUsers.
        /// </summary>
        public ICommand RemoveUserFromGroupCommand
        {
            get
            {
                if (_RemoveUserFromGroupCommand == null)
                {
                    _RemoveUserFromGroupCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                List<SelectedUserModel> users = GroupsUsers.Where(k => k.IsSelected).ToList();
                                foreach(SelectedUserModel user in users)
                                {
                                    // The relationship is deleted by user ID and type alone, with
                                    // no group ID. The local model then gets a null GroupID and an
                                    // empty GroupName.
                                    _SecurityProvider.UserGroup_DeleteRelationship(user.ID, Client.Infrastructure.Security.RelationshipType.Group);
                                    GroupsUsers.Remove(user);
                                    user.IsSelected = false;
                                    user.GroupID = null;
                                    user.GroupName = "";
                                    GroupNonUsers.Add(user);
                                }
                            }
                            catch (Exception e0)
                            {
                                Message message = new Message() { MessageContents = e0.Message.ToString(), Title = "Adding user error" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }
                    ),
                    
                    new Predicate<object>((object param) => { return true; }));

                }

                return _RemoveUserFromGroupCommand;
            }
        }

        private RelayCommand _RemoveUserFromGroupCommand;

        
        /// <summary>
        /// Moves the ticked non-member users into the selected group on the provider and updates
        /// their local group fields to match.
        /// </summary>
        public ICommand AddUserToGroupCommand
        {
            get
            {
                if (_AddUserToGroupCommand == null)
                {
                    _AddUserToGroupCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                TreeGroupViewModel group = GetSelected(Groups.ToList());
                                List<SelectedUserModel> users = GroupNonUsers.Where(k => k.IsSelected).ToList();
                                foreach(SelectedUserModel user in users)
                                {
                                    // The user's current group relationship is removed before the
                                    // new one is added. The local GroupID and GroupName then take
                                    // the selected group's values.
                                    _SecurityProvider.UserGroup_DeleteRelationship(user.ID, Client.Infrastructure.Security.RelationshipType.Group);
                                    _SecurityProvider.UserGroup_Add(user.ID, group.ID);
                                    GroupNonUsers.Remove(user);
                                    user.IsSelected = false;
                                    user.GroupID = group.ID;
                                    user.GroupName = group.Name;
                                    GroupsUsers.Add(user);
                                }
                            }
                            catch (Exception e0)
                            {
                                Message message = new Message() { MessageContents = e0.Message.ToString(), Title = "Removal of user error" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }
                    ),
                    
                    new Predicate<object>((object param) => { return true; }));

                }

                return _AddUserToGroupCommand;
            }
        }

        private RelayCommand _AddUserToGroupCommand;




        /// <summary>
        /// Opens the secured item popup for an existing row. It fetches the item by ID and layers
        /// the registry metadata for its KeyName over it.
        /// </summary>
        public ICommand EditSecuredItemCommand
        {
            get
            {
                if (_EditSecuredItemCommand == null)
                {
                    _EditSecuredItemCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                
                                if (param is SecuredItemListItem)
                                {
                                    SecuredItemListItem selcdItem = (SecuredItemListItem)param;
                                    // The role ID is read from _RoleBeingEdited. A null role
                                    // throws, which the catch reports.
                                    SecuredItem item = _SecurityProvider.SecuredItem_Get(selcdItem.ID);
                                    int roleID = _RoleBeingEdited.ID;
                                    // Starts from an empty SelectionFields list. If the key is not
                                    // in the registry, the popup gets no selection fields and the
                                    // provider's values for the other properties.
                                    item.SelectionFields = new List<SelectionField>();
                                    // Copies SelectionFields, DefaultAllowed, Description and
                                    // GroupBased from the first registry item with the same
                                    // KeyName.
                                    if (SecuredItems.Count(k => k.KeyName == item.KeyName) > 0)
                                    {
                                        SecuredItem sitem = SecuredItems.Where(k => k.KeyName == item.KeyName).ToList()[0];
                                        item.SelectionFields = sitem.SelectionFields;
                                        item.DefaultAllowed = sitem.DefaultAllowed;
                                        item.Description = sitem.Description;
                                        item.GroupBased = sitem.GroupBased;
                                    }
                                    SecuredItemPopupViewModel plvm = _container.Resolve<SecuredItemPopupViewModel>();
                                    plvm.RoleId = roleID;
                                    plvm.SecuredItem = item;
                                    _eventaggregator.GetEvent<OpenPopupWindow>().Publish(plvm);
                                }
                            }
                            catch (Exception e0)
                            {
                                Message message = new Message() { MessageContents = e0.Message.ToString(), Title = "Edit Secured Item Error" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }
                    ),
                    
                        new Predicate<object>((object param) => { return true; }));
                }

                return _EditSecuredItemCommand;
            }
        }

        private RelayCommand _EditSecuredItemCommand;

        /// <summary>
        /// Deletes the secured item row from the role on the provider, then removes it from
        /// SecuredItemsList. A provider failure leaves the row.
        /// </summary>
        public ICommand DeleteSecuredItemCommand
        {
            get
            {
                if (_DeleteSecuredItemCommand == null)
                {
                    _DeleteSecuredItemCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                if (param is SecuredItemListItem)
                                {
                                    SecuredItemListItem item = (SecuredItemListItem)param;
                                    _SecurityProvider.SecuredItem_Delete(item.ID, Client.Infrastructure.Security.RelationshipType.Role);
                                    SecuredItemsList.Remove(item);   
                                }
                            }
                            catch (Exception ex)
                            {
                                Message message = new Message() { MessageContents = ex.Message.ToString(), Title = "Delete Secured Item Error" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }
                    ),
                    
                        new Predicate<object>((object param) => { return true; }));

                }

                return _DeleteSecuredItemCommand;
            }
        }

        private RelayCommand _DeleteSecuredItemCommand;

        /// <summary>
        /// Opens the password reset popup for the user passed as parameter. A parameter of another
        /// type fails the cast and is reported through the catch.
        /// </summary>
        public ICommand ChangePasswordCommand
        {
            get
            {
                if (_ChangePasswordCommand == null)
                {
                    _ChangePasswordCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                var user = (Security.Configuration.Models.UserModel)param;
                                ResetPasswordPopupViewModel plvm = _container.Resolve<ResetPasswordPopupViewModel>();
                                plvm.UserName = user.UserName;
                                _eventaggregator.GetEvent<OpenPopupWindow>().Publish(plvm);
                            }
                            catch (Exception e0)
                            {

                                Message message = new Message() { MessageContents = e0.Message.ToString(), Title = "Error reseting user password" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }
                    ),
                    
                    new Predicate<object>((object param) => { return true; }));

                }

                return _ChangePasswordCommand;
            }
        }

        private RelayCommand _ChangePasswordCommand;

        /// <summary>
        /// Moves the single ticked role one place later in UsersRoles. For an existing user it then
        /// rewrites the order of every role on the provider.
        /// </summary>
        public ICommand MoveRoleUserDownCommand
        {
            get
            {
                if (_MoveRoleUserDownCommand == null)
                {
                    _MoveRoleUserDownCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                List<RoleViewModel> roles = UsersRoles.Where(k => k.IsSelected).ToList();
                                // More than one ticked role shows a message and nothing moves.
                                // With none ticked, the loop does nothing but the order is still
                                // written for an existing user.
                                if (roles.Count > 1)
                                {
                                    ChangeIndexMessage();
                                    return;
                                }
                                foreach (RoleViewModel r in roles)
                                {
                                    // Example: UsersRoles is A, B, C with B ticked. The index goes
                                    // from 1 to 2, and since 2 < 3, B is removed and inserted at
                                    // 2, giving A, C, B. The last element stays where it is.
                                    int indx = UsersRoles.IndexOf(r);
                                    indx++;
                                    if (indx < UsersRoles.Count)
                                    {
                                        UsersRoles.Remove(r);
                                        UsersRoles.Insert(indx, r);
                                    }
                                }
                                // Only an existing user's order is saved. For a new user the list
                                // order is used later as the priority order in AddUserCommand.
                                if (_UserToBeEditing != null)
                                {
                                    // Maps each role ID to its position. Example: A, C, B gives
                                    // A→0, C→1, B→2. Dictionary.Add throws on a repeated role ID,
                                    // which the catch turns into a message.
                                    Dictionary<int, int> dct = new Dictionary<int, int>();
                                    for (int i = 0; i < UsersRoles.Count; i++)
                                    {
                                        dct.Add(UsersRoles[i].ID, i);
                                    }
                                    _SecurityProvider.UserRole_UpdateOrder(dct, _UserToBeEditing.ID);
                                }
                            }
                            catch (Exception e)
                            {
                                Message message = new Message() { MessageContents = e.Message.ToString(), Title = "Error moving role down" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }

                        }
                    ),
                    
                        new Predicate<object>((object param) => { return true; }));

                }

                return _MoveRoleUserDownCommand;
            }
        }

        private RelayCommand _MoveRoleUserDownCommand;

        /// <summary>
        /// Moves the single ticked role one place earlier in UsersRoles, then saves the full order
        /// for an existing user.
        /// </summary>
        public ICommand MoveRoleUserUpCommand
        {
            get
            {
                if (_MoveRoleUserUpCommand == null)
                {
                    _MoveRoleUserUpCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                List<RoleViewModel> roles = UsersRoles.Where(k => k.IsSelected).ToList();
                                if (roles.Count > 1)
                                {
                                    ChangeIndexMessage();
                                    return;
                                }
                                foreach (RoleViewModel r in roles)
                                {
                                    // Example: A, B, C with B ticked. The index goes from 1 to 0,
                                    // and since 0 > -1, B is inserted at 0, giving B, A, C. The
                                    // first element cannot move up.
                                    int indx = UsersRoles.IndexOf(r);
                                    indx--;
                                    if (indx > -1)
                                    {
                                        UsersRoles.Remove(r);
                                        UsersRoles.Insert(indx, r);
                                    }
                                }
                                if (_UserToBeEditing != null)
                                {
                                    Dictionary<int, int> dct = new Dictionary<int, int>();
                                    for (int i = 0; i < UsersRoles.Count; i++)
                                    {
                                        dct.Add(UsersRoles[i].ID, i);
                                    }
                                    _SecurityProvider.UserRole_UpdateOrder(dct, _UserToBeEditing.ID);
                                }
                            }
                            catch (Exception e)
                            {
                                Message message = new Message() { MessageContents = e.Message.ToString(), Title = "Error moving role up" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }

                        }
                    ),
                    
                        new Predicate<object>((object param) => { return true; }));

                }

                return _MoveRoleUserUpCommand;
            }
        }

        private RelayCommand _MoveRoleUserUpCommand;

        /// <summary>
        /// Opens the group popup with a model wrapped around an empty TreeGroup, so the new group
        /// has no parent data.
        /// </summary>
        public ICommand AddBaseGroupCommand
        {
            get
            {
                if (_AddBaseGroupCommand == null)
                {
                    _AddBaseGroupCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                
                                TreeGroup tg = new TreeGroup();
                                
                                TreeGroupViewModel tgvm = new TreeGroupViewModel(_eventaggregator,_container,_logger,_SecurityProvider,tg);
                                CreateGroupPopupViewModel plvm = _container.Resolve<CreateGroupPopupViewModel>();
                                plvm.TreeModel = tgvm;
                                _eventaggregator.GetEvent<OpenPopupWindow>().Publish(plvm);
                                
                            }
                            catch(Exception e0)
                            {
                                Message message = new Message() { MessageContents = e0.Message.ToString(), Title = "Error adding group" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }

                        }
                    ),
                    
                        new Predicate<object>((object param) => { return true; }));

                }

                return _AddBaseGroupCommand;
            }
        }

        private RelayCommand _AddBaseGroupCommand;

        


        /// <summary>
        /// Moves the single ticked group role one place earlier and then always saves the whole
        /// order for the group found by GetSelected.
        /// </summary>
        public ICommand MoveRoleGroupUpCommand
        {
            get
            {
                if (_MoveRoleGroupUpCommand == null)
                {
                    _MoveRoleGroupUpCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                // Read before the list is reordered. If no group is selected this
                                // is the placeholder's negative ID.
                                int id = GetSelected(Groups.ToList()).ID;
                                List<RoleViewModel> roles = GroupsRoles.Where(k => k.IsSelected).ToList();
                                if (roles.Count > 1)
                                {
                                    ChangeIndexMessage();
                                    return;
                                }
                                foreach (RoleViewModel r in roles)
                                {
                                    int indx = GroupsRoles.IndexOf(r);
                                    indx--;
                                    if (indx > -1)
                                    {
                                        GroupsRoles.Remove(r);
                                        GroupsRoles.Insert(indx, r);
                                    }
                                }

                                // Positions are rebuilt from scratch after the move. Example: B,
                                // A, C gives B→0, A→1, C→2.
                                Dictionary<int, int> dct = new Dictionary<int, int>();
                                for (int i = 0; i < GroupsRoles.Count; i++)
                                {
                                    dct.Add(GroupsRoles[i].ID, i);

                                }
                                _SecurityProvider.GroupRole_UpdateOrder(dct, id);
                            }
                            catch (Exception e)
                            {
                                Message message = new Message() { MessageContents = e.Message.ToString(), Title = "Error moving role up" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }

                        }
                    ),
                    
                        new Predicate<object>((object param) => { return true; }));

                }

                return _MoveRoleGroupUpCommand;
            }
        }
        
        /// <summary>
        /// Shared by the four move commands when more than one role is ticked.
        /// </summary>
        private void ChangeIndexMessage()
        {
            string message = "You may only change the implementation order of one role at a time.";
            Message mesage = new Message() { MessageContents = message, Title = "Selection error" };
            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mesage);
        }

        private RelayCommand _MoveRoleGroupUpCommand;

        /// <summary>
        /// Closes the secured item editor. Exceptions are swallowed without a message.
        /// </summary>
        public ICommand CancelRoleCommand
        {
            get
            {
                if (_CancelRoleCommand == null)
                {
                    _CancelRoleCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                ClearRole();
                            }
                            catch (Exception)
                            {
                                
                            }

                        }
                    ),
                    
                        new Predicate<object>((object param) => { return true; }));

                }

                return _CancelRoleCommand;
            }
        }

        private RelayCommand _CancelRoleCommand;

        /// <summary>
        /// Moves the single ticked group role one place later and saves the whole order for the
        /// selected group.
        /// </summary>
        public ICommand MoveRoleGroupDownCommand
        {
            get
            {
                if (_MoveRoleGroupDownCommand == null)
                {
                    _MoveRoleGroupDownCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                //need to get id before hand.
                                int id = GetSelected(Groups.ToList()).ID;
                                
                                
                                List<RoleViewModel> roles = GroupsRoles.Where(k => k.IsSelected).ToList();
                                if (roles.Count > 1)
                                {
                                    ChangeIndexMessage();
                                    return;
                                }
                                foreach (RoleViewModel r in roles)
                                {
                                    int indx = GroupsRoles.IndexOf(r);
                                    indx++;
                                    // Example: roles X, Y with X ticked. The index goes from 0 to
                                    // 1, and since 1 < 2, X ends up last, giving Y, X.
                                    if (indx < GroupsRoles.Count)
                                    {
                                        GroupsRoles.Remove(r);
                                        GroupsRoles.Insert(indx, r);
                                    }
                                }

                                Dictionary<int, int> dct = new Dictionary<int, int>();
                                for (int i = 0; i < GroupsRoles.Count; i++)
                                {
                                    dct.Add(GroupsRoles[i].ID, i);

                                }
                                _SecurityProvider.GroupRole_UpdateOrder(dct, id);
                            }
                            catch (Exception e)
                            {
                                Message message = new Message() { MessageContents = e.Message.ToString(), Title = "Error moving role down" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }

                        }
                    ),
                    
                        new Predicate<object>((object param) => { return true; }));

                }

                return _MoveRoleGroupDownCommand;
            }
        }

        private RelayCommand _MoveRoleGroupDownCommand;

        /// <summary>
        /// Opens the group popup with the selected node as its model. Nothing happens unless a real
        /// group (ID &gt; 0) is selected.
        /// </summary>
        public ICommand AddGroupCommand
        {
            get
            {
                if (_AddGroupCommand == null)
                {
                    _AddGroupCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {

                                TreeGroupViewModel tg = GetSelected(Groups.ToList());
                                if(tg.ID>0)
                                {
                                    CreateGroupPopupViewModel plvm = _container.Resolve<CreateGroupPopupViewModel>();
                                    plvm.TreeModel = tg;
                                    _eventaggregator.GetEvent<OpenPopupWindow>().Publish(plvm);
                                }
                                
                            }
                            catch (Exception e0)
                            {
                                Message message = new Message() { MessageContents = e0.Message.ToString(), Title = "Error adding group" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }

                        }
                    ),
                    
                        new Predicate<object>((object param) => { return true; }));

                }

                return _AddGroupCommand;
            }
        }

        private RelayCommand _AddGroupCommand;

        /// <summary>
        /// Saves the form. With no _UserToBeEditing it creates a user with group and role
        /// priorities; otherwise it updates the stored user. The PasswordBox must be the command
        /// parameter, and any other parameter does nothing.
        /// </summary>
        public ICommand AddUserCommand
        {
            get
            {
                if (_AddUserCommand == null)
                {
                    _AddUserCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                if (param is PasswordBox)
                                {
                                    UserName_Focus = false;
                                    // A copy of the password is taken so the PasswordBox can be
                                    // cleared afterwards without affecting the value passed to the
                                    // provider.
                                    SecureString pw = ((PasswordBox)param).SecurePassword.Copy();
                                    if (_UserToBeEditing == null)
                                    {
                                        // User_Add returns the new ID. Group and role assignments
                                        // happen only for a positive ID.
                                        int userId = _SecurityProvider.User_Add(User_Name, pw, User_FullName, "");
                                        if (userId > 0)
                                        {
                                            // The group is assigned only for a real drop-down
                                            // entry. The placeholder's negative ID skips it.
                                            if (User_Group.ID > 0)
                                            {
                                                _SecurityProvider.UserGroup_Add(userId, User_Group.ID);
                                            }
                                            // Priorities follow the staged UsersRoles order.
                                            // Example: Admin then Viewer are saved as Admin 0,
                                            // Viewer 1.
                                            int priority = 0;
                                            foreach (RoleViewModel r in UsersRoles)
                                            {
                                                _SecurityProvider.UserRole_Add(r.ID, userId, priority);
                                                priority++;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The existing group relationship is removed first, and
                                        // one is re-added below only if a real group is chosen.
                                        // Picking the placeholder therefore leaves the user with
                                        // no group.
                                        _SecurityProvider.UserGroup_DeleteRelationship(_UserToBeEditing.ID, Client.Infrastructure.Security.RelationshipType.Group);

                                        // When CompareSecureStrings.Compare returns true for the
                                        // entered password against an empty string, only the name
                                        // fields are updated. Otherwise the overload that takes
                                        // the password also runs.
                                        if (CompareSecureStrings.Compare(pw, ""))
                                        {
                                            _SecurityProvider.User_Update(_UserToBeEditing.ID, User_Name, User_FullName);

                                        }
                                        else
                                        {
                                            _SecurityProvider.User_Update(_UserToBeEditing.ID, User_Name, User_FullName);
                                            _SecurityProvider.User_Update(User_Name, pw, User_FullName);
                                        }


                                        if (User_Group.ID > 0)
                                        {
                                            _SecurityProvider.UserGroup_Add(_UserToBeEditing.ID, User_Group.ID);
                                        }


                                    }
                                    ((PasswordBox)param).Clear();
                                    // After either path the form is reset and Users is reloaded
                                    // from the provider. Any exception earlier skips both steps,
                                    // and the PasswordBox is not cleared.
                                    ClearUser();
                                    LoadUsers();
                                }
                            }
                            catch (Exception e0)
                            {
                                Message message = new Message() { MessageContents = e0.Message.ToString(), Title = "Error adding user" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }

                        }
                    ),
                    
                        new Predicate<object>((object param) => { return true; }));

                }

                return _AddUserCommand;
            }
        }

        private RelayCommand _AddUserCommand;



        /// <summary>
        /// Clears the PasswordBox when it is the parameter, then resets the form and role lists.
        /// </summary>
        public ICommand ClearUserCommand
        {
            get
            {
                if (_ClearUserCommand == null)
                {
                    _ClearUserCommand = new RelayCommand(
                        new System.Action<object>((object param) =>
                        {
                            try
                            {
                                UserName_Focus = false;
                                if (param is PasswordBox)
                                {
                                    ((PasswordBox)param).Clear();
                                }
                                ClearUser();
                            }
                            catch (Exception e0)
                            {
                                Message message = new Message() { MessageContents = e0.Message.ToString(), Title = "Error clearing user" };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }

                        }
                    ),

                        new Predicate<object>((object param) => { return true; }));

                }

                return _ClearUserCommand;
            }
        }

        private RelayCommand _ClearUserCommand;

        /// <summary>
        /// Returns the user form to its new-user state. It blanks the name fields, selects the
        /// placeholder group, restores focus, clears _UserToBeEditing and moves every role to
        /// UsersNonRoles.
        /// </summary>
        private void ClearUser()
        {
            User_FullName = "";
            User_Name = "";
            User_Group = ClearedGroup;
            UserName_Focus = true;
            // Dropping the cached EditUserCommand means the next read of that property builds a
            // new RelayCommand.
            _EditUserCommand = null;
            _UserToBeEditing = null;
            UsersNonRoles.Clear();
            // UsersNonRoles receives new unselected RoleViewModel copies of every entry in Roles,
            // so ticking a role here does not change the instances in Roles. UsersRoles is then
            // emptied.
            foreach(RoleViewModel r in Roles)
            {
                UsersNonRoles.Add(new RoleViewModel(r.ID, r.RoleName, false));
            }
            UsersRoles.Clear();
        }

        
    }
}
