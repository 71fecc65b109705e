/*
 * Drives a popup that shows a DataTable of incoming records, lets the user sort it and optionally
 * tick rows, and publishes the chosen rows through the Prism event aggregator. Setting WindowState
 * to Normal rebuilds the grid. BindDataGrid adds a tick column to the table and builds DataGrid
 * columns from the mapping template. LoadSortOptions and ApplySortedTable then build the sort rows
 * and the sorted DataView. Every sort row is watched, so changing its column or direction re-sorts
 * the view, and the process, select and cancel commands all end in PublishSelection, which raises
 * RecordSelectedEventEvent and minimizes the window.
 */
#region namespace List

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Helpers;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.Integration.GUI.Views;
using System.Windows.Controls;
using System.Windows;
using PriraVik.Integration.Business;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using System.Collections.Specialized;
using PriraVik.Desktop.Integration.GUI.Events;
using DataColumn = System.Data.DataColumn;

#endregion

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    #region Public Class RecordSelectionPopupViewModel

    /// <summary>
    /// BindDataGrid reads Table, Mapping and SelectionEnabled when the window opens, so these need
    /// to be set before WindowState goes to Normal.
    /// </summary>
    public class RecordSelectionPopupViewModel : PopupViewModelBase, IRecordSelectionPopupViewModel, IDisposable
    {

        #region Fields

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private bool _SelectAll;
        private DataTable _Table;
        private IntegrationMappingTemplate _Mapping;
        private ObservableCollection<DataGridColumn> _BoundColumns;
        private bool _SortEnabled;
        private bool _SelectionEnabled;
        /// <summary>
        /// True once a result has been published for the current opening of the window; cleared
        /// again each time the window opens.
        /// </summary>
        private bool _selected;
        
        #endregion

        #region Methods

        /// <summary>
        /// The popup starts Minimized. SelectAll is set while _Table is still null, so no rows are
        /// touched. The PropertyChanged handler is attached last, so the notifications raised by
        /// these early assignments do not reach it.
        /// </summary>
        public RecordSelectionPopupViewModel(IRecordSelectionPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Sort and Select Items", "Link User Interface", "LinkRecordSelection", PopupWindowState.Minimized)
        {
            BoundColumns = new ObservableCollection<DataGridColumn>();
            this.SelectAll = true;
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            this._Table = new DataTable();
            this._Mapping = new IntegrationMappingTemplate();

            this.PropertyChanged += RecordSelectionPopupViewModel_PropertyChanged;
        }

        public string UniqueID { get; set; }

        /// <summary>
        /// Detaches the self-subscription and empties the sort collections. Any exception during
        /// this teardown is caught and ignored, so Dispose does not throw.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.PropertyChanged -= RecordSelectionPopupViewModel_PropertyChanged;

                if (this.Sorts != null)
                    this.Sorts.Clear();

                if (this.SortOptions != null)
                    this.SortOptions.Clear();

                this.SortOptions = null;

            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Opening the window rebuilds the grid; closing it (Minimized, the frame's X Closed, or
        /// Hidden) without having published sends an empty clone, so the caller always gets
        /// exactly one answer.
        /// </summary>
        private void RecordSelectionPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Going to Normal means the popup is being shown. The published flag is cleared so
            // that the next close answers again, and the grid is rebuilt from the current Table
            // and Mapping.
            if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Normal)
            {
                _selected = false;
                BindDataGrid();
            }
            else if (e.PropertyName == "WindowState" && (this.WindowState == PopupWindowState.Minimized || this.WindowState == PopupWindowState.Closed || this.WindowState == PopupWindowState.Hidden))
            {
                // PublishSelection sets _selected before it minimizes, so a close it causes or
                // that follows it does not publish a second, empty table.
                if (!_selected)
                {
                    PublishSelection(this.Table.Clone());
                }
            }
        }



        /// <summary>
        /// Always true. The commands still raise its change notification so that bindings re-query
        /// it.
        /// </summary>
        public bool CanProcessRecords
        {
            get
            {
                return true;
            }
        }
        
        
        private RelayCommand _SelectAllCommand;
        /// <summary>
        /// A parameter whose text is "not", in any case, clears every row's tick. Any other
        /// parameter, including null, ticks every row. Both go through the SelectAll setter, which
        /// writes the rows.
        /// </summary>
        public System.Windows.Input.ICommand SelectAllCommand
        {
            get
            {
                if (this._SelectAllCommand == null)
                {
                    this._SelectAllCommand = new RelayCommand((param) =>
                    {
                        if (param != null && param.ToString().ToUpper() == "NOT")
                            this.SelectAll = false;
                        else
                            this.SelectAll = true;

                        OnPropertyChanged("CanProcessRecords");
                    }, (param) =>
                    {
                        return true;
                    });
                }

                return this._SelectAllCommand;
            }
        }

        private int? _SelectedRow;
        public int? SelectedRow
        {
            get { return _SelectedRow; }
            set
            {
                _SelectedRow = value;

                OnPropertyChanged("SelectedRow");
            }
        }
        /// <summary>
        /// The tick column is added with the default string type, so the bool written by SelectAll
        /// is stored as text, which is why SelectRecordsCommand compares against "TRUE" after
        /// upper-casing.
        /// </summary>
        private const string _SelectedColumnName = "ToolboxLink⇒RecordSelected";
        /// <summary>
        /// Holds the DestinationPaths already given a grid column during the current BindDataGrid
        /// pass; AddColumn uses it to place each mapping in the grid only once, at its first
        /// position.
        /// </summary>
        List<string> bindinds = new List<string>();
        /// <summary>
        /// Rebuilds BoundColumns in a fixed order: the optional Selected checkbox, then
        /// IntegrationKey mappings, then the template's displayed-column list with its visibility
        /// flag, then every other mapping. Because AddColumn skips a DestinationPath already
        /// recorded, a mapping reached by several passes keeps the position and visibility of the
        /// first pass.
        /// </summary>
        private void BindDataGrid()
        {
            if (this._Table == null)
                this.Table = new DataTable();

            if (this._Mapping == null)
                this._Mapping = new IntegrationMappingTemplate();

            if (BoundColumns == null)
                this.BoundColumns = new ObservableCollection<DataGridColumn>();

            // Columns from the previous opening are removed and the path list is reset, so
            // reopening does not duplicate columns.
            this.BoundColumns.Clear();
            bindinds = new List<string>();

            // The flag is set and announced before the tick column may exist. The SelectAll setter
            // below runs after the column is added and ticks every row, so each opening starts
            // with all rows selected.
            this._SelectAll = true;
            OnPropertyChanged("SelectAll");

            if (!_Table.Columns.Contains(_SelectedColumnName))
                _Table.Columns.Add(_SelectedColumnName);

            this.SelectAll = true;

            // The tick column is editable and pushes each click straight to the row through
            // UpdateSourceTrigger PropertyChanged. When selection is off, the column stays in the
            // table but is not shown.
            if (this.SelectionEnabled)
            {
                DataGridCheckBoxColumn checkboxcolumn = new DataGridCheckBoxColumn();
                checkboxcolumn.Header = "Selected";

                System.Windows.Data.Binding binding = new System.Windows.Data.Binding(_SelectedColumnName);
                binding.NotifyOnSourceUpdated = true;
                binding.NotifyOnTargetUpdated = true;
                binding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
                checkboxcolumn.Binding = binding;
                checkboxcolumn.IsReadOnly = false;

                this.BoundColumns.Add(checkboxcolumn);
            }
            // Integration key columns come first, so they sit right after the tick column.
            foreach (var mapping in Mapping.ImportMappings.Where(k => k.DestinationPath.StartsWith("IntegrationKey")))
            {
                AddColumn(mapping);
                    


            }

            foreach (var displayed in Mapping.SelectedRecordsDisplayedColumns)
            {
                // Only the first mapping with the listed DestinationPath is used, and a listed
                // path with no mapping is skipped.
                if (Mapping.ImportMappings.Count(k => k.DestinationPath == displayed.Path) > 0)
                {
                    var mapping = Mapping.ImportMappings.First(k => k.DestinationPath == displayed.Path);
                    AddColumn(mapping, displayed.Displayed);
                }
            }


            // The remaining mappings follow the listed ones; any already shown are dropped by
            // AddColumn.
            foreach (var mapping in this.Mapping.ImportMappings)
            {
            
                if (mapping.DestinationPath.StartsWith("IntegrationKey"))
                    continue;
                AddColumn(mapping);

            }


            // Sort options are built after the grid from the table's columns, including the tick
            // column. The sorted view is then rebuilt, which drops any sort chosen in a previous
            // opening.
            LoadSortOptions();
            ApplySortedTable();


        }


        /// <summary>
        /// Only Direct mappings produce a column; other kinds are ignored and not recorded. A
        /// Direct mapping is recorded even when no table column matches, so a later pass does not
        /// retry it.
        /// </summary>
        private void AddColumn(ImportMapping mapping, bool visible = true)
        {
            if (mapping.Source.ColumnType == TranslationMappingType.Direct)
            {
                // Puts a line break after each arrow in the header, so "Order▷ Quantity" becomes
                // "Order ▷" over "Quantity".
                string title = mapping.DestinationDescription.Replace("▷ ", " ▷" + System.Environment.NewLine);
                string path = mapping.Source.MappedColumn.SourceColumnName;
                if (bindinds.Contains(mapping.DestinationPath))
                    return;

                bindinds.Add(mapping.DestinationPath);

                // If the source name is not a table column as written, slashes, backslashes and
                // spaces are stripped and that name is tried instead, e.g. "Unit / Price" becomes
                // "UnitPrice". If neither exists, no grid column is added.
                string columncleanPath = path;
                if (this.Table.Columns.Contains(path) == false)
                    columncleanPath = columncleanPath.Replace("/", "").Replace("\\", "").Replace(" ", "").Trim();

                if (Table.Columns.Contains(columncleanPath))
                {
                    // Boolean data shows as a read-only checkbox and anything else as read-only
                    // text. Both are capped at 160 wide and collapsed when visible is false, so
                    // they stay bound but hidden.
                    if (typeof(Boolean) == Table.Columns[columncleanPath].DataType)
                    {
                        DataGridCheckBoxColumn textcolumn = new DataGridCheckBoxColumn();
                        textcolumn.MaxWidth = 160;
                        textcolumn.Header = title;
                        textcolumn.Binding = new System.Windows.Data.Binding(columncleanPath);
                        textcolumn.IsReadOnly = true;

                        if (!visible)
                            textcolumn.Visibility = Visibility.Collapsed;

                        this.BoundColumns.Add(textcolumn);
                    }
                    else
                    {
                        DataGridTextColumn textcolumn = new DataGridTextColumn();
                        textcolumn.Header = title;
                        textcolumn.MaxWidth = 160;
                        textcolumn.Binding = new System.Windows.Data.Binding(columncleanPath);
                        textcolumn.IsReadOnly = true;

                        if (!visible)
                            textcolumn.Visibility = Visibility.Collapsed;

                        DataGridColumn item = textcolumn;
                        this.BoundColumns.Add(item);
                    }
                }
            }
        }








        /// <summary>
        /// BindDataGrid replaces this collection only when it is null; otherwise it clears and
        /// refills the same instance.
        /// </summary>
        public ObservableCollection<DataGridColumn> BoundColumns
        {
            get
            {
                return this._BoundColumns;
            }
            set
            {
                this._BoundColumns = value;

                OnPropertyChanged("BoundColumns");
            }
        }

        
        private RelayCommand _ColumnEditSelectionCommand;
        /// <summary>
        /// Does nothing except re-raise CanProcessRecords.
        /// </summary>
        public System.Windows.Input.ICommand ColumnEditSelectionCommand
        {
            get
            {
                if (this._ColumnEditSelectionCommand == null)
                {
                    this._ColumnEditSelectionCommand = new RelayCommand((param) =>
                    {
                        OnPropertyChanged("CanProcessRecords");
                    }, (param) =>
                    {
                        return true;
                    });
                }

                return this._ColumnEditSelectionCommand;
            }
        }
        

        /// <summary>
        /// Writes the value into every row's tick cell when the table has that column, then also
        /// raises Table, BoundColumns and CanProcessRecords. Before the column exists, as in the
        /// constructor, only the flag changes.
        /// </summary>
        public bool SelectAll
        {
            get
            {
                return this._SelectAll;
            }
            set
            {
                this._SelectAll = value;
                OnPropertyChanged("SelectAll");

                if (_Table != null && _Table.Columns.Contains(_SelectedColumnName))
                {
                    foreach (DataRow row in this.Table.Rows)
                    {
                        row[_SelectedColumnName] = value;
                    }
                }

                OnPropertyChanged("Table");
                OnPropertyChanged("BoundColumns");
                
                OnPropertyChanged("CanProcessRecords");


            }
        }

        /// <summary>
        /// Read by BindDataGrid and LoadSortOptions on the next opening; setting it alone does not
        /// rebuild the grid.
        /// </summary>
        public IntegrationMappingTemplate Mapping
        {
            get
            {
                return _Mapping;
            }
            set
            {
                _Mapping = value;

                OnPropertyChanged("Mapping");
            }
        }

        /// <summary>
        /// Setting a table adds the tick column to that same DataTable object at once. The sorted
        /// view is not rebuilt here; that happens on the next opening.
        /// </summary>
        public DataTable Table
        {
            get
            {
                return _Table;
            }
            set
            {
                _Table = value;

                AddSelectedColumn();

                OnPropertyChanged("Table");

            }
        }

        /// <summary>
        /// A null table is replaced through the Table setter, which calls this method again on the
        /// new table before this call continues.
        /// </summary>
        private void AddSelectedColumn()
        {

            if (_Table == null)
                this.Table = new DataTable();

            if (!_Table.Columns.Contains(_SelectedColumnName))
                _Table.Columns.Add(_SelectedColumnName);

            this.OnPropertyChanged("DataTable");
        }


        private RelayCommand _CancelCommand;
        /// <summary>
        /// Publishes an empty copy of the table's schema, which still includes the tick column, as
        /// the answer for a cancelled selection.
        /// </summary>
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (this._CancelCommand == null)
                {
                    this._CancelCommand = new RelayCommand((param) =>
                    {
                        PublishSelection(_Table.Clone());
                    }, (param) =>
                    {
                        return true;
                    });
                }

                return this._CancelCommand;
            }
        }

        /// <summary>
        /// Every path that ends the popup calls this, so it is the single place a result leaves the
        /// view model; the payload pairs the table with UniqueID.
        /// </summary>
        private void PublishSelection(DataTable table)
        {
            this._selected = true;
            PriraVik.Desktop.Integration.GUI.Events.RecordSelectedEventPayload recordselection = new PriraVik.Desktop.Integration.GUI.Events.RecordSelectedEventPayload();
            recordselection.Table = table;
            recordselection.UniqueID = this.UniqueID;
            _EventAggregator.GetEvent<RecordSelectedEventEvent>().Publish(recordselection);
            this.WindowState = PopupWindowState.Minimized;
        }




        private RelayCommand _ProcessAllCommand;
        /// <summary>
        /// Copies every row, ticked or not, in the order of the current sorted view into an empty
        /// clone, then drops the tick column and publishes it. With sort "Qty DESC" and rows with
        /// Qty 2, 5, 1, the published order is 5, 2, 1.
        /// </summary>
        public System.Windows.Input.ICommand ProcessAllCommand
        {
            get
            {
                if (this._ProcessAllCommand == null)
                {
                    this._ProcessAllCommand = new RelayCommand((param) =>
                    {
                        DataTable newtable = this.Table.Clone();

                        foreach (DataRow row in _SortedTable.ToTable().Rows)
                        {
                            newtable.Rows.Add(row.ItemArray);

                        }

                        newtable.Columns.Remove(_SelectedColumnName);

                        PublishSelection(newtable);
                    }, (param) =>
                    {
                        return true;
                    });
                }

                return this._ProcessAllCommand;
            }
        }

        private RelayCommand _SelectRecordsCommand;
        
        /// <summary>
        /// Keeps only rows whose tick reads "True", in any case, in sorted-view order, and drops
        /// the tick column. If no row is ticked it falls back to CancelCommand, so the caller gets
        /// the cancel table instead.
        /// </summary>
        public System.Windows.Input.ICommand SelectRecordsCommand
        {
            get
            {
                if (this._SelectRecordsCommand == null)
                {
                    this._SelectRecordsCommand = new RelayCommand((param) =>
                    {
                        DataTable newtable = this.Table.Clone();
                        foreach (DataRow row in _SortedTable.ToTable().Rows)
                        {
                            if (row[_SelectedColumnName].ToString().ToUpper() == "TRUE")
                            {
                                newtable.Rows.Add(row.ItemArray);
                            }
                        }

                        newtable.Columns.Remove(_SelectedColumnName);

                        if (newtable.Rows.Count < 1)
                        {
                            this.CancelCommand.Execute(null);
                        }
                        else
                        {
                            PublishSelection(newtable);
                        }
                    }, (param) =>
                    {
                        return true;
                    });
                }

                return this._SelectRecordsCommand;
            }
        }

        /// <summary>
        /// Shares its backing field with Table, but it skips adding the tick column and rebuilds
        /// the sorted view at once.
        /// </summary>
        public DataTable OriginalDataTable
        {
            get { return _Table; }
            set
            {
                _Table = value;

                OnPropertyChanged("OriginalDataTable");
                ApplySortedTable();
            }
        }

        /// <summary>
        /// The view the grid shows and both process commands read from; ApplySortedTable replaces
        /// it with a new DataView each time.
        /// </summary>
        private DataView _SortedTable;
        public DataView SortedTable
        {
            get { return _SortedTable; }
            set
            {
                _SortedTable = value;

                this.OnPropertyChanged("SortedTable");
            }
        }

        /// <summary>
        /// Returns a new list on each get. The values match SortOption.ASC and DESC, which
        /// SortString compares against.
        /// </summary>
        public List<string> SortDirections
        {
            get
            {
                return new List<string>() { "Ascending", "Descending" };
            }
        }

        private ObservableCollection<SortOption> _Sorts;
        /// <summary>
        /// Moves the CollectionChanged handler from the old collection to the new one, so only the
        /// current list drives re-sorting.
        /// </summary>
        public ObservableCollection<SortOption> Sorts
        {
            get
            {
                return _Sorts;
            }
            set
            {
                if(_Sorts != null)
                    _Sorts.CollectionChanged -= Value_CollectionChanged;
                _Sorts = value;
                OnPropertyChanged("Sorts");
                if(value != null)
                    value.CollectionChanged += Value_CollectionChanged;
            }
        }

        /// <summary>
        /// Each SortOption added is watched for property changes and each one removed is released,
        /// so editing a row's column or direction re-sorts the grid.
        /// </summary>
        private void Value_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if(e.NewItems != null)
            {
                foreach (SortOption item in e.NewItems)
                    item.PropertyChanged += SortBatchPopupViewModel_PropertyChanged1;
            }
            if(e.OldItems != null)
            {
                foreach (SortOption item in e.OldItems)
                    item.PropertyChanged -= SortBatchPopupViewModel_PropertyChanged1;
            }
        }

        /// <summary>
        /// Any property change on any sort row rebuilds the whole sort, not just that row's part.
        /// </summary>
        private void SortBatchPopupViewModel_PropertyChanged1(object sender, PropertyChangedEventArgs e)
        {
            ApplySortedTable();
        }

        private List<SortColumnName> _SortOptions;
        public List<SortColumnName> SortOptions
        {
            get { return _SortOptions; }
            set
            {
                _SortOptions = value;
                OnPropertyChanged("SortOptions");
            }
        }

        public bool SortEnabled
        {
            get { return _SortEnabled; }
            set
            {
                _SortEnabled = value;
                OnPropertyChanged("SortEnabled");
                OnPropertyChanged("JustSort");
            }
        }

        public bool SelectionEnabled
        {
            get { return _SelectionEnabled; }
            set
            {
                _SelectionEnabled = value;
                OnPropertyChanged("SelectionEnabled");
                OnPropertyChanged("JustSort");
            }
        }

        /// <summary>
        /// True when sorting is on and row selection is off. Both setters raise it because it
        /// depends on each of them.
        /// </summary>
        public bool JustSort
        {
            get { return this.SortEnabled && !this.SelectionEnabled; }
        }

        /// <summary>
        /// Builds one picker entry per table column and labels each with the destination
        /// descriptions of the Direct mappings that read it. It puts a placeholder first, then
        /// replaces Sorts with a new list holding one placeholder row, so earlier sort choices are
        /// dropped.
        /// </summary>
        private void LoadSortOptions()
        {
            this._SortOptions = new List<SortColumnName>();
            if(_Table != null)
                foreach (DataColumn column in _Table.Columns)
                {
                    this._SortOptions.Add(new SortColumnName() { DataSetColumnName = column.ColumnName, MappingName = "" });
                }

            if(this.Mapping == null)
                this.Mapping = new IntegrationMappingTemplate();

            foreach (ImportMapping mapping in this.Mapping.ImportMappings)
            {
                if (mapping.Source != null && mapping.Source.ColumnType == TranslationMappingType.Direct)
                {
                    // Descriptions of several mappings from one source column are joined, e.g.
                    // column "Qty" feeding "Order Quantity" and "Stock Count" gets MappingName
                    // "Order Quantity; Stock Count".
                    if (_SortOptions.Count(k => k.DataSetColumnName == mapping.Source.SourceColumnName) > 0)
                    {
                        SortColumnName newsort = _SortOptions.First(k => k.DataSetColumnName == mapping.Source.SourceColumnName);
                        if (string.IsNullOrEmpty(newsort.MappingName))
                            newsort.MappingName = mapping.DestinationDescription;
                        else
                            newsort.MappingName += "; " + mapping.DestinationDescription;

                    }
                }
            }

            // This placeholder's name equals SortOption.SELECT, so a row left on it yields an
            // empty SortString and adds nothing to the sort.
            _SortOptions.Insert(0, new SortColumnName() { DataSetColumnName = "Select Sort Column", MappingName = "" });
            
            // Sorts is assigned before the first row is added, so the CollectionChanged handler is
            // already attached and the new row gets watched.
            this.Sorts = new ObservableCollection<SortOption>();
            this.AddCommand.Execute(null);

            this.OnPropertyChanged("SortOptions");
        }

        private RelayCommand _AddCommand;
        /// <summary>
        /// New rows start ascending on the placeholder, so they change nothing until a column is
        /// picked. The command reads _SortOptions[0] and so needs LoadSortOptions to have run
        /// first.
        /// </summary>
        public System.Windows.Input.ICommand AddCommand
        {
            get
            {
                if (this._AddCommand == null)
                {
                    this._AddCommand = new RelayCommand((param) =>
                    {
                        SortOption option = new SortOption();
                        option.Direction = SortOption.ASC;
                        option.Column = _SortOptions[0];
                        Sorts.Add(option);
                    }, (param) =>
                    {
                        return true;
                    });
                }

                return this._AddCommand;
            }
        }

        private RelayCommand _DeleteCommand;
        /// <summary>
        /// Ignores parameters that are not a SortOption. If the removal leaves the list empty, a
        /// fresh placeholder row is added so there is always one row to edit.
        /// </summary>
        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                if (this._DeleteCommand == null)
                {
                    this._DeleteCommand = new RelayCommand((param) =>
                    {
                        if(param is SortOption)
                        {
                            SortOption option = (SortOption)param;
                            Sorts.Remove(option);
                            if (this.Sorts.Count < 1)
                                this.AddCommand.Execute(null);
                        }

                    }, (param) =>
                    {
                        return true;
                    });
                }

                return this._DeleteCommand;
            }
        }

        /// <summary>
        /// Joins the non-empty SortStrings in list order, e.g. rows Name ASC, placeholder, Qty DESC
        /// give "Name ASC, Qty DESC". If all are empty, the view keeps the table's row order. The
        /// view is built over OriginalDataTable, the same table as Table.
        /// </summary>
        void ApplySortedTable()
        {
            DataView view = new DataView(this.OriginalDataTable);
            if (this.Sorts != null)
            {
                string sort = "";
                foreach (var possiblesort in this.Sorts)
                {
                    if (!string.IsNullOrEmpty(possiblesort.SortString))
                    {
                        if (String.IsNullOrEmpty(sort))
                            sort = possiblesort.SortString;
                        else
                            sort += ", " + possiblesort.SortString;
                    }
                }
                if(!string.IsNullOrEmpty(sort))
                    view.Sort = sort;
            }

            this.SortedTable = view;
        }
        #endregion
    }

    #endregion
}
