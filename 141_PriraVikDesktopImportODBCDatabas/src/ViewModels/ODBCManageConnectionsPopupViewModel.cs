namespace PriraVik.Desktop.Import.ODBCDatabase.ViewModels
{
    using PriraVik.BusinessObjects;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.DataProviders;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Desktop.Import.ODBCDatabase.Data;
    using PriraVik.Desktop.Import.ODBCDatabase.Events;
    using PriraVik.Desktop.Import.ODBCDatabase.Models;
    using PriraVik.Desktop.Import.ODBCDatabase.Views;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Input;
    using System.Xml.Serialization;
    using DataProviderType = PriraVik.Desktop.Import.ODBCDatabase.Models.DataProviderType;

    /// <summary>
    /// Connection manager of the "ODBC Connection String" data source: picks a driver type, fills
    /// in its verbs and saves the ODBCConnection XML that ODBCConnectionStringConnection reads.
    /// </summary>
    public class ODBCManageConnectionsPopupViewModel : PopupDataSourceViewModelBase, IODBCManageConnectionsPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ObservableCollection<DataProviderVerb> _Verbs = new ObservableCollection<DataProviderVerb>();
        private DataProviderType _SelectedProvider;
        private string _ConnectionName;
        private string _SchemaName;
        private bool _PersistConnection = true;
        private string _ButtonText = "Add";

        public ODBCManageConnectionsPopupViewModel(IODBCManageConnectionsPopupView view, IEventAggregator eventaggregator, IUnityContainer container)
            : base(view, container, "ODBC Connection String", "Import Provider ODBC", "ODBCConnectionStringSetup", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            Providers = new ObservableCollection<DataProviderType>();
            LoadProviders();
            _EventAggregator.GetEvent<ReloadProvidersEvent>().Subscribe(LoadProviders);
        }

        public ObservableCollection<DataProviderType> Providers { get; private set; }

        public ObservableCollection<DataProviderVerb> Verbs { get { return _Verbs; } }

        public int? DatabaseID { get; set; }

        public DataProviderType SelectedProvider
        {
            get { return _SelectedProvider; }
            set
            {
                _SelectedProvider = value;
                LoadVerbs();
                OnPropertyChanged("SelectedProvider");
            }
        }

        public string ConnectionName
        {
            get { return _ConnectionName; }
            set { _ConnectionName = value; OnPropertyChanged("ConnectionName"); }
        }

        public string SchemaName
        {
            get { return _SchemaName; }
            set { _SchemaName = value; OnPropertyChanged("SchemaName"); }
        }

        public bool PersistConnection
        {
            get { return _PersistConnection; }
            set { _PersistConnection = value; OnPropertyChanged("PersistConnection"); }
        }

        public string ButtonText
        {
            get { return _ButtonText; }
            set { _ButtonText = value; OnPropertyChanged("ButtonText"); }
        }

        private void LoadProviders(object o = null)
        {
            Providers.Clear();
            var pdb = _Container.Resolve<IDataProviderProvider>();
            foreach (var p in pdb.Get().OrderBy(a => a.Name))
                Providers.Add(p);
        }

        private void LoadVerbs()
        {
            _Verbs.Clear();
            if (_SelectedProvider == null || _SelectedProvider.DatabaseID == null)
                return;
            var vdb = _Container.Resolve<IDataProviderVerbProvider>();
            foreach (var v in vdb.GetProvider(_SelectedProvider.DatabaseID.Value))
                _Verbs.Add(new DataProviderVerb(v));
        }

        /// <summary>
        /// The connection as the form holds it now.
        /// </summary>
        public ODBCConnection Connection
        {
            get
            {
                var c = new ODBCConnection();
                c.Provider = _SelectedProvider;
                c.Driver = _SelectedProvider == null ? null : _SelectedProvider.Driver;
                c.Verbs = _Verbs.ToList();
                c.CustomSchemaName = _SchemaName ?? "";
                c.PersistConnection = _PersistConnection;
                return c;
            }
        }

        private string Validate()
        {
            var errors = "";
            if (string.IsNullOrWhiteSpace(ConnectionName))
                errors += "Connection Name must be set.\n";
            if (_SelectedProvider == null)
                errors += "Provider must be selected.\n";
            foreach (var v in _Verbs.Where(a => a.Required && string.IsNullOrWhiteSpace(a.SelectedValue)))
                errors += v.Description + " must be set.\n";
            return errors;
        }

        /// <summary>
        /// Loads a saved source into the form; a saved one is updated, not added again.
        /// </summary>
        public override void SetProvider(ProviderSource s)
        {
            if (s == null)
                return;
            if (s.DatabaseID.HasValue)
                ButtonText = "Update";
            DatabaseID = s.DatabaseID;
            UserID = s.UserID;
            GroupID = s.GroupID;
            using (var reader = new StringReader(new string(s.XML)))
            {
                var c = (ODBCConnection)new XmlSerializer(typeof(ODBCConnection)).Deserialize(reader);
                SelectedProvider = Providers.FirstOrDefault(a => c.Provider != null && a.ProviderGUID == c.Provider.ProviderGUID) ?? c.Provider;
                _Verbs.Clear();
                foreach (var v in c.Verbs)
                    _Verbs.Add(v);
                SchemaName = c.CustomSchemaName;
                PersistConnection = c.PersistConnection;
            }
            ConnectionName = s.Name;
        }

        private RelayCommand _AddCommand;
        public ICommand AddCommand
        {
            get
            {
                return _AddCommand ?? (_AddCommand = new RelayCommand(param =>
                {
                    var errors = Validate();
                    if (errors.Length > 0)
                    {
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Error", MessageContents = errors });
                        return;
                    }
                    try
                    {
                        var sb = new StringBuilder();
                        using (var sw = new StringWriter(sb))
                            new XmlSerializer(typeof(ODBCConnection)).Serialize(sw, Connection);
                        var source = new ProviderSource();
                        source.CreateDate = DateTime.Now;
                        source.DatabaseID = DatabaseID;
                        source.GroupID = GroupID;
                        source.UserID = UserID;
                        source.Name = ConnectionName;
                        source.ProviderType = typeof(ODBCConnectionStringConnection).FullName;
                        source.XML = sb.ToString().ToCharArray();
                        var database = _Container.Resolve<IProviderSourceProvider>();
                        if (DatabaseID != null)
                            database.Update(source);
                        else
                            database.Insert(source);
                        ClearCommand.Execute(null);
                        WindowState = PopupWindowState.Minimized;
                    }
                    catch (Exception e)
                    {
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Database Error", MessageContents = "Error" + e.Message });
                    }
                }, param => true));
            }
        }

        private RelayCommand _TestCommand;
        public ICommand TestCommand
        {
            get
            {
                return _TestCommand ?? (_TestCommand = new RelayCommand(param =>
                {
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Connection Status", MessageContents = TestConnection.Test(Connection.ConnectionString) });
                }, param => true));
            }
        }

        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                return _ClearCommand ?? (_ClearCommand = new RelayCommand(param =>
                {
                    FocusStart = false;
                    DatabaseID = null;
                    ButtonText = "Add";
                    SchemaName = "";
                    ConnectionName = "";
                    SelectedProvider = null;
                    FocusStart = true;
                }, param => true));
            }
        }
    }
}
