/*
 * Backs a popup in which the user picks a saved data source connection and then either builds a
 * table lookup (selected tables, one primary table and field-to-field relationships) or writes a
 * custom parameterized command. The constructor loads provider types and saved connections, then
 * subscribes to three aggregator events, and Dispose unsubscribes them. Setting SelectedSource
 * reloads the provider and fills Tables, and adding a table reads its columns on a background
 * worker. Collection and property handlers keep SaveEnabled, MappingVisible, the single primary
 * table and the automatic relationship rows in step. Test either previews joined rows or opens a
 * capture popup whose answer returns through TestDataCapturedEvent, and Save publishes the
 * assembled SourceAndRelationship.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using DataSource = PriraVik.BusinessObjects.DataSource;
using TableSource = PriraVik.BusinessObjects.TableSource;


namespace PriraVik.Desktop.Client.ViewModels
{
    public class DataSourceTableMapperPopupViewModel : PopupViewModelBase, IDataSourceTableMapperPopupViewModel, IViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #region Constructor
        public DataSourceTableMapperPopupViewModel(IDataSourceTableMapperPopupView view,IEventAggregator eventaggregator, IUnityContainer container, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Edit Data Source and Relationships", "Shell", "DataSourceTableMapper", PopupWindowState.Open)
        {
            // The aggregator and container are used throughout to resolve services and providers
            // and to publish messages, status dialogs and results.
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Sources and Providers must exist before the two loaders below, because both loaders
            // call Clear on them first.
            Sources = new ObservableCollection<ProviderSource>();
            Providers = new ObservableCollection<DataSource>();

            // Provider types load before saved connections because LoadSavedConnections copies
            // each provider's Name onto the matching sources through the Providers list.
            LoadConnectionTypes();
            LoadSavedConnections();

            // Save starts disabled. It later follows the SelectedTables count, or the custom
            // string when Custom is true.
            SaveEnabled = false;
            Tables = new ObservableCollection<string>();
            // Assigning through the setter attaches _SelectedTables_CollectionChanged, so every
            // later add or remove updates MappingVisible and SaveEnabled.
            SelectedTables = new ObservableCollection<TableSource>();
            RequiredRelationships = new ObservableCollection<RequireRelationships>();
            // The Sources setter at construction set MappingVisible to true for a non-null
            // collection, so it is reset to false here.
            MappingVisible = false;
            // SelectedSource is still null at this point, so LoadDataSource returns at once. The
            // call mainly clears SelectedTable and turns Wizard on.
            Clear();

            // DatabaseUpdate reloads connections after a provider record changes.
            // LoadNewProviderEvent selects a source added through AddDataSourceCommand.
            // TestDataCapturedEvent brings back sample values for a custom command test.
            _EventAggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(DatabaseUpdate);
            _EventAggregator.GetEvent<LoadNewProviderEvent>().Subscribe(SelectEditedPayload);
            _EventAggregator.GetEvent<TestDataCapturedEvent>().Subscribe(TestCustomCommand);
        }
        #endregion
        #region IDisposable
        /// <summary>
        /// Clears every collection, removes the three subscriptions using the same delegates that
        /// were subscribed, then drops the collections. Setting SelectedTables and
        /// RequiredRelationships to null also detaches their CollectionChanged handlers through
        /// their setters.
        /// </summary>
        public void Dispose()
        {
            if (Sources != null)
                Sources.Clear();
            if (Providers != null)
                Providers.Clear();
            if (Tables != null)
                Tables.Clear();
            if (SelectedTables != null)
                SelectedTables.Clear();
            if (RequiredRelationships != null)
                RequiredRelationships.Clear();
            _EventAggregator.GetEvent<DatabaseUpdateEvent>().Unsubscribe(DatabaseUpdate);
            _EventAggregator.GetEvent<LoadNewProviderEvent>().Unsubscribe(SelectEditedPayload);
            _EventAggregator.GetEvent<TestDataCapturedEvent>().Unsubscribe(TestCustomCommand);
            Sources = null;
            Providers = null;
            Tables = null;
            SelectedTables = null;
            RequiredRelationships = null;
        }
        #endregion
        #region Private Members
        private int _OpenDBID;
        /// <summary>
        /// Marks the current custom-command test round. TestCommand replaces it with a new Guid on
        /// each custom test, and TestCustomCommand ignores payloads with any other value.
        /// </summary>
        private string _GUID = "";
        /// <summary>
        /// Copied into the save payload so whoever opened the popup can recognise its own result.
        /// </summary>
        private string _RequesterGUID;
        #endregion
        #region Public Properties
        public int OpenDBID
        {
            get { return _OpenDBID; }
            set{_OpenDBID = value; OnPropertyChanged("OpenDBID");}
        }
        
        public string RequesterGUID
        {
            get { return _RequesterGUID; }
            set { _RequesterGUID = value; OnPropertyChanged("RequesterGUID"); }
        }
        #endregion
        #region Commands
        private RelayCommand _AddRelationshipCommand;
        public ICommand AddRelationshipCommand
        {
            get
            {
                if (_AddRelationshipCommand == null)
                {
                    // The new row shares the live SelectedTables collection, so its table choices
                    // follow later adds and removes. Table1Enabled is set to true here. Rows
                    // created by AddTableItem and UpdateTableRequirements leave it unset, and the
                    // table-removal and primary-change logic only touch rows where it is false.
                    _AddRelationshipCommand = new RelayCommand(param =>
                    {
                        RequireRelationships newR = new RequireRelationships();
                        newR.Tables = SelectedTables;
                        newR.Table1Enabled = true;
                        RequiredRelationships.Add(newR);
                    },
                    (param => true));
                }
                return _AddRelationshipCommand;
            }
        }


        private RelayCommand _DeleteRequiredCommand;
        public ICommand DeleteRequiredCommand
        {
            get {
                if (_DeleteRequiredCommand == null)
                {
                    _DeleteRequiredCommand = new RelayCommand(param =>
                    {
                        // Parameters that are null or not a RequireRelationships are ignored.
                        if (param != null && param is RequireRelationships)
                        {
                            RequireRelationships rel = (RequireRelationships)param;
                            RequiredRelationships.Remove(rel);
                        }
                    },
                    (param => true));
                }
                return _DeleteRequiredCommand;
            }
        }
        private bool _FocusTable1;
        public bool FocusTable1
        {
            get { return _FocusTable1; }
            set { _FocusTable1 = value; OnPropertyChanged("FocusTable1"); }
        }

        private void Clear()
        {
            // Setting SelectedSource to null calls ClearDataSource, and LoadDataSource returns
            // immediately for null. The selected tables and relationships are therefore not
            // cleared here, which is why ClearCommand clears them itself.
            SelectedSource = null;
            ClearDataSource();
            Wizard = true;
        }

        private ObservableCollection<DataSource> _Providers;
        public ObservableCollection<DataSource> Providers
        {
            get { return _Providers; }
            set { _Providers = value; OnPropertyChanged("Providers"); }
        }

        /// <summary>
        /// Fills Providers with every provider descriptor from the service. Other methods match a
        /// descriptor to a saved connection by comparing ProviderType.FullName with the
        /// ProviderSource.ProviderType string.
        /// </summary>
        private void LoadConnectionTypes()
        {
            Providers.Clear();
            IDataSourceProviderService service = _Container.Resolve<IDataSourceProviderService>();
            foreach(var provider in service.DataSourceProviders)
            {
                Providers.Add(provider);
            }
        }


        /// <summary>
        /// Job id of the last add-connection request. SelectEditedPayload uses it to react only to
        /// the connection created from this popup.
        /// </summary>
        private string _EditDataSourceJobID;

        private RelayCommand _AddDataSourceCommand;
        public ICommand AddDataSourceCommand
        {
            get
            {
                if (_AddDataSourceCommand == null)
                {
                    _AddDataSourceCommand = new RelayCommand(param =>
                    {
                        // A fresh job id is made on every click. The export/import popup closes
                        // itself after an add, and its LoadNewProviderEvent is expected to carry
                        // this id back.
                        _EditDataSourceJobID = Guid.NewGuid().ToString();
                        ExportImportConnectionViewModel exportImportViewModel = _Container.Resolve<ExportImportConnectionViewModel>();
                        exportImportViewModel.CloseJobID = _EditDataSourceJobID;
                        exportImportViewModel.CloseOnAdd = true;
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(exportImportViewModel);  
                    },
                    (param => true));
                }
                return _AddDataSourceCommand;
            }
        }

        private void SelectEditedPayload(LoadNewProviderPayload p)
        {
            // Acts only on a payload for this popup's current job that carries an ID. Every source
            // with that DatabaseID is assigned in turn, so the last one wins. Each assignment
            // reloads the data source, and nothing is selected if Sources does not yet hold the
            // new ID.
            if (p != null && p.JobGUID == _EditDataSourceJobID && p.ID != null && Sources != null)
            {
                foreach(var item in Sources)
                {
                    if (item.DatabaseID == p.ID.Value)
                        SelectedSource = item;
                }
            }
        }

        private ObservableCollection<RequireRelationships> _RequiredRelationships;

        public ObservableCollection<RequireRelationships> RequiredRelationships
        {
            get { return _RequiredRelationships; }
            set 
            {
                // Moves the CollectionChanged handler from the old collection to the new one, so
                // only the current collection is watched.
                if(_RequiredRelationships != null)
                    _RequiredRelationships.CollectionChanged -= _RequiredRelationships_CollectionChanged;
                _RequiredRelationships = value;
                if(value != null)
                    _RequiredRelationships.CollectionChanged += _RequiredRelationships_CollectionChanged;
            }
        }

        #endregion

        public DataSourceAndRelationships SourceAndRelationship
        {
            get 
            {
                // A new object is built on every read. In custom mode the command gets the fixed
                // name "Custom Command" and a new UniqueID each time, so two reads never share an
                // ID.
                DataSourceAndRelationships newRelationships = new DataSourceAndRelationships();
                newRelationships.Provider = SelectedSource;
                if (Custom)
                {
                    newRelationships.Type = LookupType.Parametized;
                    newRelationships.ParameterizedStrings = new ParamterizedString();
                    newRelationships.ParameterizedStrings.Name = "Custom Command";
                    newRelationships.ParameterizedStrings.ParamterizedItem = ParamterizedString;
                    newRelationships.ParameterizedStrings.UniqueID = Guid.NewGuid().ToString();
                }
                else
                {
                    newRelationships.Type = LookupType.Table;
                    // Tables are sorted by name. For example, Orders (primary) and Customers give
                    // [Customers, Orders] with PrimaryTable set to Orders, and PrimaryTable stays
                    // unset when no table is primary.
                    newRelationships.Tables = SelectedTables.OrderBy(k => k.Name).ToList();
                    if (newRelationships.Tables.Count(k => k.Primary) > 0)
                    {
                        newRelationships.PrimaryTable = newRelationships.Tables.FirstOrDefault(k => k.Primary);
                    }
                    newRelationships.Relationships = new List<TableRelationship>();
                    // Every row's Relationship is copied in collection order without validation
                    // here. SaveCommand runs Validate before it reads this property.
                    foreach (var req in RequiredRelationships)
                       newRelationships.Relationships.Add(req.Relationship); 
                }

                return newRelationships;
            }
            set 
            {
                if (value != null)
                {
                    Wizard = true;
                    // Tables are cleared before the provider checks, so even the early return
                    // below leaves the table list empty.
                    SelectedTables.Clear();
                    if (value.Provider != null)
                    {
                        // A provider with a blank type cannot be matched to a saved connection, so
                        // the rest of the restore, including tables and relationships, is skipped.
                        if (value.Provider.ProviderType == null || value.Provider.ProviderType.Trim() == "")
                            return;

                        // When no provider name was stored, the connection is matched on type and
                        // name only. The stricter three-field loop below still runs and overrides
                        // the choice if it also finds a match.
                        if (value.Provider.ProviderName == null || value.Provider.ProviderName.Trim() == "")
                        {
                            foreach (var source in Sources)
                            {
                                if (source.ProviderType == value.Provider.ProviderType && source.Name == value.Provider.Name)
                                    SelectedSource = source;
                            }
                        }
                        // LoadSavedConnections set ProviderName on each source from the provider
                        // descriptor. Every matching assignment reloads the data source, which
                        // clears SelectedTables and RequiredRelationships, so selection must
                        // happen before tables are restored.
                        foreach (var source in Sources)
                        {
                            if (source.ProviderName == value.Provider.ProviderName && source.ProviderType == value.Provider.ProviderType && source.Name == value.Provider.Name)
                                SelectedSource = source;
                        }
                    }
                    if (value.Tables != null)
                    {
                        foreach (var table in value.Tables)
                            SelectedTables.Add(table);
                    }
                    if (value.PrimaryTable != null)
                    {
                        // The primary flag is reapplied by name onto the restored table object. If
                        // the table raises PropertyChanged for Primary,
                        // TableSource_PropertyChanged may add automatic rows, but the clear below
                        // discards them so only the saved relationships remain.
                        if (SelectedTables.Count(k => k.Name == value.PrimaryTable.Name) > 0)
                        {
                            var primaryTable = SelectedTables.First(k => k.Name == value.PrimaryTable.Name);
                            primaryTable.Primary = true;
                        }
                    }
                    RequiredRelationships.Clear();
                    if (value.Type == LookupType.Parametized)
                    {
                        // Custom is set before ParamterizedString so that the string's setter
                        // recomputes SaveEnabled in custom mode. Wizard was already set to true
                        // above and is left that way.
                        Custom = true;
                        if (value.ParameterizedStrings != null)
                            ParamterizedString = value.ParameterizedStrings.ParamterizedItem;
                    }
                    else
                    {
                        Wizard = true;
                        if (value.Relationships != null)
                        {
                            foreach (var rel in value.Relationships)
                            {
                                // Each rebuilt row shares SelectedTables and is matched to a table
                                // by name. If no selected table has that name, SelectedTable1 or
                                // SelectedTable2 stays unset but the field name is still copied.
                                // Null relationship entries are skipped.
                                RequireRelationships newRel = new RequireRelationships();
                                newRel.Tables = SelectedTables;
                                if (rel != null)
                                {
                                    if (rel.Field1 != null)
                                    {
                                        if (SelectedTables.Count(k => k.Name == rel.Field1.TableName) > 0)
                                            newRel.SelectedTable1 = SelectedTables.First(k => k.Name == rel.Field1.TableName);
                                        newRel.SelectedField1 = rel.Field1.FieldName;
                                    }
                                    if (rel.Field2 != null)
                                    {
                                        if (SelectedTables.Count(k => k.Name == rel.Field2.TableName) > 0)
                                            newRel.SelectedTable2 = SelectedTables.First(k => k.Name == rel.Field2.TableName);
                                        newRel.SelectedField2 = rel.Field2.FieldName;
                                    }
                                    RequiredRelationships.Add(newRel);
                                }
                            }
                        }
                    }
                }
            }
        }

        private bool _Custom;

        /// <summary>
        /// Chooses whether SourceAndRelationship produces a parameterized command or a table
        /// lookup, and whether ParamterizedString drives SaveEnabled.
        /// </summary>
        public bool Custom
        {
            get { return _Custom; }
            set { _Custom = value; OnPropertyChanged("Custom"); }
        }

        private bool _ShowSelection;

        public bool ShowSelection
        {
            get { return _ShowSelection; }
            set { _ShowSelection = value; OnPropertyChanged("ShowSelection"); }
        }
        

        private bool _Wizard;

        /// <summary>
        /// TestCommand uses this to choose between the joined-row preview (true) and the
        /// capture-popup path for the custom string (false).
        /// </summary>
        public bool Wizard
        {
            get { return _Wizard; }
            set { _Wizard = value; OnPropertyChanged("Wizard"); }
        }
        
        private string _ParamterizedString;

        public string ParamterizedString
        {
            get { return _ParamterizedString; }
            set 
            { 
                _ParamterizedString = value; 
                OnPropertyChanged("ParamterizedString");
                // Only in custom mode does the string decide SaveEnabled. For example, null or "
                // " disables Save and "SELECT 1" enables it. In table mode SaveEnabled follows the
                // SelectedTables count instead.
                if (Custom)
                {
                    if (value == null)
                        SaveEnabled = false;
                    else if (value.Trim() == "")
                        SaveEnabled = false;
                    else
                        SaveEnabled = true;
                }
            }
        }

        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get 
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        // Clear resets the source and turns Wizard on, but with a null source it
                        // leaves the lists alone, so relationships are cleared next and then
                        // tables.
                        Clear();
                        RequiredRelationships.Clear();
                        SelectedTables.Clear();
                    },
                    (param => true));
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Receives the values typed into the capture popup started by TestCommand's custom branch.
        /// It substitutes those values into the command, runs it on a newly resolved provider
        /// instance, and publishes the result table.
        /// </summary>
        private void TestCustomCommand(TestDataCapturedPayload payload)
        {
            try
            {
                // Payloads from any other test round are ignored because their GUID differs from
                // _GUID.
                if (payload.GUID == this._GUID)
                {
                    string testString = ParamterizedString;
                    foreach(var item in payload.SampleData)
                    {
                        // Each ^^Name^^ token is replaced by its captured value. For example,
                        // "SELECT * FROM T WHERE id = ^^Id^^" with Id = 5 becomes "SELECT * FROM T
                        // WHERE id = 5".
                        testString = testString.Replace("^^" + item.FieldName + "^^", item.Value);
                    }

                    IDataSourceProviderService service = _Container.Resolve<IDataSourceProviderService>();
                    DataSource ds = null;
                    // The last provider whose type full name matches the selected source wins. If
                    // none matches, the exception below is caught and shown as a message.
                    foreach (var provider in service.DataSourceProviders)
                    {
                        if (provider.ProviderType.FullName == SelectedSource.ProviderType)
                        {
                            ds = provider;
                        }
                    }
                    if(ds == null)
                        throw new Exception("Unable to resolve data provider for the selected source.");

                    // A separate IDataSource instance is resolved by type for the test, apart from
                    // _DataSource. It is given the stored connection record when the selected
                    // source lacks its XML.
                    var source = (PriraVik.Client.Infrastructure.DataSource.IDataSource)_Container.Resolve(ds.ProviderType, null);
                    source.Provider = GetFullSource(SelectedSource);
                    DataTable test = new DataTable();
                    // The check upper-cases the command but does not trim it. A command starting
                    // with DELETE, INSERT or UPDATE is executed rather than queried, and the
                    // outcome becomes a one-column Status table with a single row. A failure there
                    // becomes an error row instead of reaching the outer catch.
                    if (testString.ToUpper().StartsWith("DELETE") || testString.ToUpper().StartsWith("INSERT") || testString.ToUpper().StartsWith("UPDATE"))
                    {
                        test.Columns.Add("Status");
                        try
                        {
                            source.RunCommand(testString);
                            test.Rows.Add("No error returned.  Check database");
                        }
                        catch (Exception ex)
                        {
                            test.Rows.Add("Error: " + ex.Message);
                        }
                    }
                    else
                    {
                        test = source.GetRecords(testString);
                    }

                    _EventAggregator.GetEvent<DisplayDataTableEvent>().Publish(new DisplayDataTablePayload() { Table = test, TableName = "DataSource Relationship Test" });
                    
                }

            }
            catch (Exception ex)
            {
                // Any exception in the steps above becomes an error message event, and no table is
                // published.
                Message message = new Message() { Title = "Error", MessageContents = "Error: " + ex.Message };
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
            }
        }

        private ProviderSource GetFullSource(ProviderSource source)
        {
            // A source that has a DatabaseID but no XML is replaced by the full record fetched by
            // that ID. Any other source, including null, is returned unchanged.
            if (source != null && source.DatabaseID != null && (source.XML == null || source.XML.Length == 0))
                return _Container.Resolve<IProviderSourceProvider>().Get(source.DatabaseID.Value);
            return source;
        }

        private RelayCommand _TestCommand;
        public ICommand TestCommand
        {
            get 
            {
                if (_TestCommand == null)
                {
                    _TestCommand = new RelayCommand(param =>
                    {
                        if (Wizard)
                        {
                            // Validate runs first, so any invalid relationship shows its errors as
                            // a message and no query is made.
                            if (Validate())
                            {
                                try
                                {
                                    IDataSourceProviderService service = _Container.Resolve<IDataSourceProviderService>();
                                    DataSource ds = null;
                                    foreach (var provider in service.DataSourceProviders)
                                    {
                                        if (provider.ProviderType.FullName == SelectedSource.ProviderType)
                                        {
                                            ds = provider;
                                        }
                                    }
                                    if(ds == null)
                                        throw new Exception("Unable to resolve data provider for the selected source.");

                                    var source = (PriraVik.Client.Infrastructure.DataSource.IDataSource)_Container.Resolve(ds.ProviderType, null);
                                    source.Provider = GetFullSource(SelectedSource);

                                    PriraVik.Client.Infrastructure.DataSource.SelectionCriteria primaryCriteria = new PriraVik.Client.Infrastructure.DataSource.SelectionCriteria();
                                    List<TableRelationship> relationshipList = new List<TableRelationship>();

                                    foreach (var item in RequiredRelationships)
                                    {
                                        // Only rows whose Relationship validates with no error
                                        // text are used. A join is skipped when the same mapping
                                        // or its reverse is already listed, so A.id = B.aid and
                                        // B.aid = A.id give one join.
                                        if (item.Relationship.Validate().Length < 1)
                                        {
                                            TableRelationship relation = item.Relationship;
                                            if (relationshipList.Count(k => k.MappingString == relation.MappingString) < 1 && relationshipList.Count(k => k.MappingString == relation.ReverseMappingString) < 1)
                                            {
                                                relationshipList.Add(relation);
                                            }
                                        }
                                    }
                                    foreach (var rel in relationshipList)
                                    {
                                        // Field1 of each relationship becomes the join's primary
                                        // column and Field2 its secondary column.
                                        var criteria = new PriraVik.Client.Infrastructure.DataSource.SelectionJoin();
                                        criteria.Primary = new PriraVik.Client.Infrastructure.DataSource.DataSourceColumn();
                                        criteria.Secondary = new PriraVik.Client.Infrastructure.DataSource.DataSourceColumn();
                                        criteria.Primary.ColumName = rel.Field1.FieldName;
                                        criteria.Primary.DataSourceName = rel.Field1.TableName;
                                        criteria.Secondary.ColumName = rel.Field2.FieldName;
                                        criteria.Secondary.DataSourceName = rel.Field2.TableName;
                                        primaryCriteria.Joins.Add(criteria);
                                    }
                                    // The preview is capped at 100 rows. The primary table name is
                                    // sent only when one table is flagged, and every selected
                                    // table is requested.
                                    primaryCriteria.MaxRows = 100;
                                    if (SelectedTables.Count(k => k.Primary) > 0)
                                        primaryCriteria.PrimaryTable = SelectedTables.First(k => k.Primary).Name;

                                    if (SelectedTables.Count > 0)
                                    {
                                        foreach (var table in SelectedTables)
                                        {
                                            primaryCriteria.RequestedTables.Add(new PriraVik.Client.Infrastructure.DataSource.Table() { Name = table.Name });
                                        }
                                    }

                                    DataTable testData = source.GetRecords(primaryCriteria);

                                    _EventAggregator.GetEvent<DisplayDataTableEvent>().Publish(new DisplayDataTablePayload() { Table = testData, TableName = "DataSource Relationship Test" });
                                }
                                catch (Exception ex)
                                {
                                    Message message = new Message() { Title = "Data Source Error", MessageContents = ex.Message.ToString() };
                                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                                }
                            }
                        }
                        else
                        {
                            // A new _GUID starts a new test round, so results from any earlier
                            // capture popup are ignored.
                            _GUID = Guid.NewGuid().ToString();
                            var pString = ParamterizedString;
                            List<SampleData> data = new List<SampleData>();
                            // The lazy pattern matches each ^^...^^ token separately, and names
                            // are kept once in first-seen order. For example, "^^A^^ = ^^A^^ or
                            // ^^B^^" yields fields A and B. A null string yields no fields.
                            Regex scrubber = new Regex("\\^\\^.+?\\^\\^");
                            MatchCollection matches = scrubber.Matches(ParamterizedString ?? "");
                            for (int i = 0; i < matches.Count; i++)
                            {
                                try
                                {
                                    var name = matches[i].ToString().Replace("^^","");
                                    if (data.Count(k => k.FieldName == name) < 1)
                                    {
                                        data.Add(new SampleData() { FieldName = name });
                                    }
                                }
                                catch (Exception)
                                {}

                            }

                            // The popup receives the round GUID and the field list. Its answer
                            // arrives later through TestDataCapturedEvent in TestCustomCommand.
                            CaptureTestDataPopupViewModel capture = _Container.Resolve<CaptureTestDataPopupViewModel>();
                            capture.GUID = _GUID;
                            capture.SampleData = data;
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(capture);

                            //result of test passed in as SampleData in TestCustomCommand.
                        }


                    },
                    (param => true));
                }
                return _TestCommand;
            }
        }

        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get 
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        // Validate checks RequiredRelationships in custom mode too. The command
                        // runs whenever invoked and does not consult SaveEnabled. On success the
                        // payload carries RequesterGUID and a freshly built SourceAndRelationship,
                        // and the popup is asked to close.
                        if (Validate())
                        {
                            EditProviderSourceRelationshipsPayload payload = new EditProviderSourceRelationshipsPayload();
                            payload.RequestorGUID = _RequesterGUID;
                            payload.Relationships = SourceAndRelationship;
                            _EventAggregator.GetEvent<EditCompleteProviderSourceRelationshipsEvent>().Publish(payload);
                            WindowState = PopupWindowState.Close;
                        }
  
                    },
                    (param => true));
                }
                return _SaveCommand;
            }
        }
        private RelayCommand _DeleteTableCommand;
        public ICommand DeleteTableCommand
        {
            get {
                if (_DeleteTableCommand == null)
                {
                    _DeleteTableCommand = new RelayCommand(param =>
                    {
                        // Only automatic rows (Table1Enabled false) whose SelectedTable1 has this
                        // table's name are removed, and user-added rows that mention the table are
                        // kept. Rows are collected first and removed afterwards, because the
                        // collection cannot change while it is being enumerated. No other table is
                        // made primary here.
                        if (param != null && param is TableSource)
                        {
                            TableSource table = (TableSource)param;
                            List<RequireRelationships> toDelete = new List<RequireRelationships>();
                            foreach (var req in RequiredRelationships)
                            {
                                if (!req.Table1Enabled && req.SelectedTable1 != null)
                                {
                                    if (req.SelectedTable1.Name == table.Name)
                                        toDelete.Add(req);
                                }
                            }
                            foreach (var rem in toDelete)
                            {
                                RequiredRelationships.Remove(rem);
                            }
                            SelectedTables.Remove(table);
                        }
                    },
                    (param => true));
                }
                return _DeleteTableCommand;
            }
        }


        private bool Validate()
        {
            // Row numbers start at 1 in collection order, so a failing second row produces
            // "Relationship 2 error: ..." on its own line. An empty collection passes.
            StringBuilder errors = new StringBuilder();
            int item = 1;
            List<TableRelationship> relationshipList = new List<TableRelationship>();
            foreach (RequireRelationships container in RequiredRelationships)
            {
                TableRelationship relation = container.Relationship;
                var error = relation.Validate();
                if (error.Length > 0)
                {
                    errors.Append("Relationship " + item.ToString() + " error: " + error).Append("\n");
                }
                item++;
            }

            if (errors.Length > 0)
            {
                Message message = new Message() { Title = "Relationship Error", MessageContents = errors.ToString() };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                return false;
            }
            return true;
        }

        private void _RequiredRelationships_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                foreach (var oldItem in e.OldItems)
                {
                    if (oldItem is RequireRelationships)
                    {
                        RequireRelationships rel = (RequireRelationships)oldItem;
                        if (rel.Table1Enabled)
                            return;

                        if (SelectedTables.Count(k => k.Name == rel.SelectedTable1.Name) > 0)
                        {
                        }
                    }
                }
            }
        }

        private string _SelectedTable;

        public string SelectedTable
        {
            get { return _SelectedTable; }
            set 
            { 
                _SelectedTable = value; OnPropertyChanged("SelectedTable");
                
            }
        }

        private RelayCommand _AddTableCommand;

        public ICommand AddTableCommand
        {
            get 
            {
                if (_AddTableCommand == null)
                {
                    _AddTableCommand = new RelayCommand(param =>
                    {
                        // Names with the "Custom Command ⇒ " prefix become a custom-command table;
                        // any other name goes through AddTableItem.
                        if (SelectedTable == null)
                            return;

                        if (SelectedTable.StartsWith("Custom Command ⇒ "))
                        {
                            // For example, "Custom Command ⇒ GetOrders" yields the name
                            // "GetOrders". The table is marked primary and Save is run
                            // immediately, which publishes the result and closes the popup if
                            // Validate passes.
                            TableSource source = new TableSource();
                            source.Name = SelectedTable.Replace("Custom Command ⇒ ", "").Trim();
                            source.CustomCommand = true;
                            source.Primary = true;
                            SelectedTables.Add(source);
                            SaveCommand.Execute(null);
                        }
                        else
                        {
                            AddTableItem(SelectedTable);
                        }
                    },
                   (param => true));
                }
                return _AddTableCommand;
            }
        }

        private void AddTableItem(string tableName, bool custom = false)
        {
            // Blank names, a missing data source, or a missing SelectedTables list do nothing, and
            // a name that is already selected is not added again.
            if (tableName == null || tableName.Trim() == "" || _DataSource == null || SelectedTables == null)
                return;

            if (SelectedTables.Count(k => k.Name == tableName) > 0)
                return;

            // Column names are read on a worker thread while a status dialog is open. Started from
            // the UI thread, the completion handler runs back on that thread, where it may change
            // bound collections.
            BackgroundWorker g = new BackgroundWorker();
            g.WorkerReportsProgress = true;
            g.WorkerSupportsCancellation = true;
            string processID = Guid.NewGuid().ToString();

            OpenStatusEvent statusEvent = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Loading Data Source", Title = "Reading Table Schema" };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusEvent);

            List<string> columns = new List<string>();

            g.DoWork += (s, args) =>
            {
                // Only the column read runs off the UI thread. If it throws, the completion
                // handler still runs and builds the table with the empty column list.
                columns = _DataSource.ColumnNames(tableName);
            };
            g.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
            {
                // The status dialog opened above is closed by publishing a cancel event that
                // carries the same job id.
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                TableSource source = new TableSource();
                source.Name = tableName;
                source.CustomDefinedTable = custom;
                columns.Sort();
                source.Columns = columns;
                // The first table added becomes primary. Primary is set before the table is added,
                // so the PropertyChanged handler is not yet attached and no other table is
                // changed.
                if (SelectedTables.Count == 0)
                    source.Primary = true;
                // The name is checked again because another add may have finished while the
                // columns were being read.
                if (SelectedTables.Count(k => k.Name == source.Name) < 1)
                {
                    SelectedTables.Add(source);
                    // A non-primary table gets one automatic relationship row with itself as
                    // Table1, unless a row for that name already exists.
                    if (RequiredRelationships.Count(k => k.SelectedTable1 != null && k.SelectedTable1.Name == tableName) < 1)
                    {
                        if (!source.Primary)
                        {
                            RequireRelationships newRel = new RequireRelationships();
                            newRel.Tables = SelectedTables;
                            newRel.SelectedTable1 = source;
                            RequiredRelationships.Add(newRel);
                        }
                        TableRelationship relationship = new TableRelationship();
                        relationship.Field1.TableName = tableName;
                    }
                }
                // The custom table text is cleared after every completed add, including adds of
                // ordinary tables.
                CustomTableName = "";
            };
            g.RunWorkerAsync();
        }

        private bool _SaveEnabled;

        public bool SaveEnabled
        {
            get { return _SaveEnabled; }
            set { _SaveEnabled = value; OnPropertyChanged("SaveEnabled"); }
        }
        

        private ObservableCollection<TableSource> _SelectedTables;

        /// <summary>
        /// Tables that the user has selected.
        /// </summary>
        public ObservableCollection<TableSource> SelectedTables
        {
            get { return _SelectedTables; }
            set
            {
                // Moves the CollectionChanged handler to the new collection and notifies the view
                // of the replacement.
                if(_SelectedTables != null)
                    _SelectedTables.CollectionChanged -= _SelectedTables_CollectionChanged;
                _SelectedTables = value; OnPropertyChanged("SelectedTables");
                if (_SelectedTables != null)
                    _SelectedTables.CollectionChanged += _SelectedTables_CollectionChanged;

            }
        }

        private void _SelectedTables_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // A PropertyChanged handler is attached to each added table and detached from each
            // removed table, so TableSource_PropertyChanged hears about Primary changes only on
            // tables that are in the list.
            if (e.NewItems != null)
            {
                foreach (var newItem in e.NewItems)
                {
                    if (newItem is TableSource)
                    {
                        TableSource newSource = (TableSource)newItem;
                        newSource.PropertyChanged += TableSource_PropertyChanged;
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (var oldItem in e.OldItems)
                {
                    if (oldItem is TableSource)
                    {
                        TableSource newSource = (TableSource)oldItem;
                        newSource.PropertyChanged -= TableSource_PropertyChanged;
                    }
                }
            }
            // For example, one table gives MappingVisible false and SaveEnabled true, two tables
            // make both true, and none makes both false.
            MappingVisible = _SelectedTables.Count > 1;
            SaveEnabled = SelectedTables.Count > 0;
        }

        private void TableSource_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only when a table's Primary becomes true. The other tables are set to false,
            // which re-enters this handler with a false value and does nothing more, so only one
            // table stays primary.
            if (e.PropertyName == "Primary")
            {
                if (sender is TableSource)
                {
                    TableSource changedSource = (TableSource)sender;
                    if (changedSource.Primary)
                    {
                        foreach (TableSource item in SelectedTables)
                        {
                            if (item != changedSource)
                            {
                                item.Primary = false;
                            }
                        }
                        UpdateTableRequirements();
                    }
                }
            }
        }

        private void UpdateTableRequirements()
        {
            // The new primary table loses its automatic row, matched by reference, and only the
            // first such row is removed. Each non-primary table then gets an automatic row if it
            // has none. For example, with A primary, B with a row, and B then made primary, B's
            // row goes and A gets a new one.
            if (SelectedTables.Count(k => k.Primary) > 0)
            {
                TableSource selected = SelectedTables.First(k => k.Primary);
                if (RequiredRelationships.Count(k => k.Table1Enabled == false && k.SelectedTable1 == selected) > 0)
                {
                    RequireRelationships req = RequiredRelationships.First(k => k.Table1Enabled == false && k.SelectedTable1 == selected);
                    RequiredRelationships.Remove(req);
                }
            }
            foreach (var table in SelectedTables.Where(k => k.Primary == false))
            {
                if (RequiredRelationships.Count(k => k.Table1Enabled == false && k.SelectedTable1 == table) < 1)
                {
                    RequireRelationships newRel = new RequireRelationships();
                    newRel.Tables = SelectedTables;
                    newRel.SelectedTable1 = table;
                    RequiredRelationships.Add(newRel);
                }
            }
        }
        #region Table Selection

        private ProviderSource _SelectedSource;

        public ProviderSource SelectedSource
        {
            get { return _SelectedSource; }
            set
            {
                // Every assignment, even the same value again, reloads the data source, which
                // clears the selected tables and relationships.
                _SelectedSource = value;
                OnPropertyChanged("SelectedSource");
                ClearDataSource();
            }
        }

        private void ClearDataSource()
        {
            // LoadDataSource may preselect the first table and, when there is only one, add it at
            // once. SelectedTable is then reset to null so the picker starts empty.
            LoadDataSource(SelectedSource);
            SelectedTable = null;
                
        }
        
        
        private bool _MappingVisible;

        public bool MappingVisible
        {
            get { return _MappingVisible; }
            set { _MappingVisible = value; OnPropertyChanged("MappingVisible"); }
        }


        private ObservableCollection<ProviderSource> _Sources;
        public ObservableCollection<ProviderSource> Sources
        {
            get { return _Sources; }
            set { _Sources = value; OnPropertyChanged("Sources");
            // Any non-null list shows the mapping area, and null hides it.
            if (value == null)
                MappingVisible = false;
            else
                MappingVisible = true;
            }
        }

        private ObservableCollection<string> _Tables;
        /// <summary>
        /// Availible tables.
        /// </summary>
        public ObservableCollection<string> Tables
        {
            get { return _Tables; }
            set { _Tables = value; OnPropertyChanged("Tables"); }
        }

        #endregion
        
        /// <summary>
        /// The live provider for the selected connection. AddTableItem reads column names from it,
        /// and it keeps its previous instance if a later load fails.
        /// </summary>
        private PriraVik.Client.Infrastructure.DataSource.IDataSource _DataSource;

        private void LoadDataSource(ProviderSource source)
        {
            // A null source leaves everything unchanged. Otherwise the current tables and
            // relationships are cleared before the new source loads.
            if (source == null)
                return;
            if (SelectedTables != null)
                SelectedTables.Clear();

            if (RequiredRelationships != null)
                RequiredRelationships.Clear();
            
            if (source != null)
            {
                // A source that has an ID but no XML is replaced by its full stored record before
                // the provider is given it.
                if (source.DatabaseID != null && (source.XML == null || source.XML.Length ==0))
                {
                    
                    IProviderSourceProvider prov = _Container.Resolve<IProviderSourceProvider>();
                    source = prov.Get(source.DatabaseID.Value);
                }
            }
            Type connectionmanager = null;
            Type providertype = null;

            // The last descriptor whose type full name equals the source's ProviderType wins.
            foreach (var item in Providers)
            {
                if (item.ProviderType.FullName == source.ProviderType)
                {
                    connectionmanager = item.ConnectionManagerType;
                    providertype = item.ProviderType;
                }
            }


            try
            {
                // An unresolved or wrong provider type throws here, and the catch below shows the
                // message.
                if (providertype == null)
                {
                    throw new Exception("The data source provider could not be resolved.  Please verify that the associated module is loaded into the framework.");
                }

                var dsource = _Container.Resolve(providertype, null);

                if (dsource == null || !(dsource is PriraVik.Client.Infrastructure.DataSource.IDataSource))
                {
                    throw new Exception("The data source provider could not be resolved.  Please verify that the associated module is loaded into the framework.");
                }


                _DataSource = (PriraVik.Client.Infrastructure.DataSource.IDataSource)dsource;
                _DataSource.Provider = source;
                // Parameterized strings are allowed when the provider supports either
                // parameterized lookup or parameterized writeback.
                if (_DataSource.ParameterizedLookupAllowed || _DataSource.ParameterizedWritebackAllowed)
                    ParamterStringAllowed = true;
                else
                    ParamterStringAllowed = false;

                Tables.Clear();
                foreach (var item in _DataSource.TableNames)
                    Tables.Add(item);
                // The first table is preselected. When it is the only table, it is added at once
                // through AddTableCommand, so a lone "Custom Command ⇒ " entry is also saved
                // straight away.
                if (Tables.Count > 0)
                    SelectedTable = Tables[0];

                if (Tables.Count == 1)
                {
                    SelectedTable = Tables[0];
                    AddTableCommand.Execute(null);
                }
            }
            catch (Exception ex)
            {
                Message message = new Message() { Title = "Data Source Provider Error", MessageContents = ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
            }
        }

        private RelayCommand _AddCustomTableCommand;
        public ICommand AddCustomTableCommand
        {
            get 
            { 
                if(_AddCustomTableCommand== null)
                {
                    _AddCustomTableCommand = new RelayCommand(param =>
                    {
                        // Blank or whitespace names are ignored. The table is added with
                        // CustomDefinedTable set, and the text box is cleared when the add
                        // completes.
                        if (!String.IsNullOrWhiteSpace(CustomTableName))
                        {
                            AddTableItem(CustomTableName, true);
                        }
                    },
                    (param => true));
                }
                return _AddCustomTableCommand;
            }
        }

        private bool _ParamterStringAllowed;

        public bool ParamterStringAllowed
        {
            get { return _ParamterStringAllowed; }
            set { _ParamterStringAllowed = value; OnPropertyChanged("ParamterStringAllowed"); }
        }

        private string _CustomTableName;

        //Used to sotre the value from the txt box so we can execute the add table command without a parameter.
        public string CustomTableName
        {
            get { return _CustomTableName; }
            set { _CustomTableName = value; OnPropertyChanged("CustomTableName"); }
        }

        private void DatabaseUpdate(DatabaseUpdatePayload d)
        {
            // Only updates to DATASOURCE_PROVIDER records are handled. The work is queued on the
            // UI dispatcher because it rebuilds bound collections.
            if (d.DatabaseName == "DATASOURCE_PROVIDER")
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    LoadSavedConnections();
                    // The source whose DatabaseID matches the update is reselected, which reloads
                    // the provider and clears the current table selection.
                    if (d.DatabaseID != null && Sources != null)
                    {
                        foreach (var item in Sources)
                        {
                            if (item.DatabaseID == d.DatabaseID)
                                SelectedSource = item;
                        }
                    }
                }));
            }
        }

        private void LoadSavedConnections()
        {
            // The list is emptied first. Any failure below is caught and ignored, leaving Sources
            // empty if it happens before the final loop.
            Sources.Clear();
            try
            {
                IProviderSourceProvider prov = _Container.Resolve<IProviderSourceProvider>();
                bool isAdmin = true;
                int? createdBy = null;

                int? user = null;
                List<int> groups = new List<int>();

                var securityUser = this.Container.Resolve<IUser>();

                // An unauthenticated user is passed as a null user with no groups. Only groups
                // that have an ID are included.
                if (securityUser.IsAuthenticated)
                {
                    user = securityUser.UserId;
                    foreach (var g in securityUser.Groups)
                        if (g.GroupId.HasValue)
                            groups.Add(g.GroupId.Value);
                }




                var fullList = new List<ProviderSource>();

                // The lookup receives the user, the group IDs and isAdmin, which is set to true.
                fullList = prov.GetItemNames(user, groups, isAdmin);

                // Each saved connection gets the Name of the provider descriptor whose type full
                // name matches. The SourceAndRelationship setter compares this ProviderName when
                // it restores a selection.
                foreach (var item in Providers)
                {
                    if (item != null && item.ProviderType != null)
                    {
                        string itemName = item.ProviderType.FullName;
                        foreach (var subItem in fullList.Where(k => k.ProviderType == itemName))
                        {
                            subItem.ProviderName = item.Name;
                        }
                    }
                }


                foreach (var item in fullList)
                {
                    Sources.Add(item);
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
