using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Import.MySQL.Models;
using PriraVik.Desktop.Import.MySQL.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.IO;
using System.Text;
using System.Windows.Input;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Import.MySQL.ViewModels
{
    /// <summary>
    /// Connection manager of the "MySQL" data source: edits a Models.MySQLConnection, tests it and
    /// saves it as the XML of a ProviderSource whose type is the MySQLConnection data source.
    /// </summary>
    public class MySQLSetupPopupViewModel : PopupDataSourceViewModelBase, IMySQLSetupPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private Models.MySQLConnection _Connection = new Models.MySQLConnection();
        private string _ButtonText = "Add";

        public MySQLSetupPopupViewModel(IMySQLSetupPopupView view, IEventAggregator eventaggregator, IUnityContainer container)
            : base(view, container, "MySQL Connection", Models.ModuleName.Name, "MySQLConnection", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
        }

        public int? DatabaseID { get; set; }

        public Models.MySQLConnection Connection
        {
            get { return _Connection; }
            set { _Connection = value; OnPropertyChanged("Connection"); }
        }

        /// <summary>
        /// The source's name is the connection's DataSourceName, which Validate requires.
        /// </summary>
        public string SourceName
        {
            get { return _Connection.DataSourceName; }
            set { _Connection.DataSourceName = value; OnPropertyChanged("SourceName"); }
        }

        public string ButtonText
        {
            get { return _ButtonText; }
            set { _ButtonText = value; OnPropertyChanged("ButtonText"); }
        }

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
                Connection = (Models.MySQLConnection)new XmlSerializer(typeof(Models.MySQLConnection)).Deserialize(reader);
            SourceName = s.Name;
        }

        private void Show(string title, string text)
        {
            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = title, MessageContents = text });
        }

        private RelayCommand _AddCommand;
        public ICommand AddCommand
        {
            get
            {
                return _AddCommand ?? (_AddCommand = new RelayCommand(param =>
                {
                    var errors = Connection.Validate();
                    if (!string.IsNullOrEmpty(errors))
                    {
                        Show("Error", errors);
                        return;
                    }
                    try
                    {
                        var sb = new StringBuilder();
                        using (var sw = new StringWriter(sb))
                            new XmlSerializer(typeof(Models.MySQLConnection)).Serialize(sw, Connection);
                        var source = new ProviderSource();
                        source.CreateDate = DateTime.Now;
                        source.DatabaseID = DatabaseID;
                        source.GroupID = GroupID;
                        source.UserID = UserID;
                        source.Name = SourceName;
                        source.ProviderType = typeof(PriraVik.Desktop.Import.MySQL.MySQLConnection).FullName;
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
                        Show("Database Error", "Error" + e.Message);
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
                    Show("Connection Status", TestConnection.Test(Connection.ConnectionString));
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
                    Connection = new Models.MySQLConnection();
                    SourceName = "";
                    FocusStart = true;
                }, param => true));
            }
        }
    }
}
