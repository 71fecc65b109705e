/*
 * Implements a WPF user control for building join relations between tables held in a TableMapping.
 * The user picks a table and a column on each side of the working Relation, and choosing a table
 * reloads that side's column list from TableMap.Tables and clears the chosen column. The add
 * button validates Relation, appends it to TableMap.TableRelations unless a relation with the same
 * MappingString already exists, and then starts a fresh Relation. Edit takes a listed relation out
 * of the collection and loads it back as the working Relation, while the delete commands remove
 * relations or tables. TableMap is a dependency property whose changes raise a bubbling routed
 * event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PriraVik.Desktop.Controls
{
    /// <summary>
    /// Interaction logic for TableControlRelation.xaml
    /// </summary>
    public partial class TableControlRelation : UserControl, INotifyPropertyChanged
    {
        public TableControlRelation()
        {
            InitializeComponent();
            // The working relation starts with empty table and field names on both sides, so
            // Validate reports all four selections as missing until the user fills them in.
            Relation = new TableRelation();

            // Both column lists stay empty until a table is chosen on that side.
            Columns1 = new List<string>();
            Columns2 = new List<string>();
        }

        private TableRelation _Relation;
        public TableRelation Relation
        {
            get { return _Relation; }
            set
            {
                _Relation = value;
                OnPropertyChanged("Relation");
            }
        }

        private List<string> _Columns2;
        public List<string> Columns2
        {
            get { return _Columns2; }
            set
            {
                _Columns2 = value;
                OnPropertyChanged("Columns2");
            }
        }

        private List<string> _Columns1;
        public List<string> Columns1
        {
            get { return _Columns1; }
            set
            {
                _Columns1 = value;
                OnPropertyChanged("Columns1");
            }
        }

        private void cmdAdd_Click(object sender, RoutedEventArgs e)
        {
            // Validation messages collect here, and an empty string means the relation is
            // complete.
            string Validate = "";
            if (Relation == null) Validate += "Table Relation is null and can not be added.\n";
            else Validate += Relation.Validate();
            // An incomplete relation is not added; instead an exception is thrown that carries
            // every message, one per line.
            if (Validate.Length > 0) throw new Exception(Validate);

            // Duplicates are found by comparing MappingString text, not object references, and the
            // comparison is case-sensitive. For example, a second "A→ID = B→A_ID" is not added,
            // but the form is still reset below.
            if (
                this.TableMap.TableRelations.Where(k => k.MappingString == Relation.MappingString).Count() < 1
            ) this.TableMap.TableRelations.Add(Relation);
            // A new object replaces Relation instead of being cleared, because the old instance is
            // now stored in TableRelations and clearing it would also change that stored entry.
            Relation = new TableRelation();
            Columns1 = new List<string>();
            Columns2 = new List<string>();
            // Focus returns to the first table picker, ready for the next relation.
            cboTable1.Focus();
        }

        private RelyCommand _EditCommand;
        /// <summary>
        /// The command is created once, on first access, and the same instance is reused
        /// afterwards.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    _EditCommand = new RelyCommand((param) =>
                    {
                        // Parameters of any other type are ignored.
                        if (param != null && param is TableRelation)
                        {
                            TableRelation Rl = (TableRelation)param;
                            if (this.TableMap != null) {
                                // Removing the relation first means that re-adding it through the
                                // add button cannot be rejected as a duplicate of itself. Whatever
                                // relation was being built before is discarded.
                                this.TableMap.TableRelations.Remove(Rl);
                            }
                            // The removed object itself becomes the working relation, so later
                            // changes edit that same instance.
                            Relation = Rl;
                        }
                    },
                    (param) => true); // Can always edit
                }
                return _EditCommand;
            }
        }

        private RelyCommand _DeleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelyCommand((param) =>
                    {
                        if (param != null && param is TableRelation)
                        {
                            TableRelation Rl = (TableRelation)param;
                            if (this.TableMap != null)
                            {
                                // If the relation is not in the collection, Remove leaves the
                                // collection as it is.
                                this.TableMap.TableRelations.Remove(Rl);
                            }
                        }
                    },
                    (param) => true); // Can always delete
                }
                return _DeleteCommand;
            }
        }

        //* Table 1
        private void cboTable1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The table name is read from Relation.Field1, not from the event arguments, so it is
            // the value the model holds when the event fires.
            if (Relation != null && Relation.Field1 != null)
            {
                Columns1 = GetColumns(Relation.Field1.TableName);
                // Clearing the column stops a column of the previous table from staying selected
                // with the new table.
                Relation.Field1.FieldName = null;
            }
        }

        //* Table 2
        private void cboTable2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Relation != null && Relation.Field2 != null)
            {
                Columns2 = GetColumns(Relation.Field2.TableName);
                Relation.Field2.FieldName = null;
            }
        }


        /// <summary>
        /// Select the columns of the table
        /// </summary>
        private List<string> GetColumns(string TableName)
        {
            // Names are compared upper-cased, so "orders" and "ORDERS" match the same TableSource.
            // Only the argument is trimmed; the table names in the map are not.
            TableName = TableName.ToUpper().Trim();
            List<string> TempColumns = new List<string>();
            if (this.TableMap != null)
            {
                // If TableMap is null or no table matches, an empty list is returned.
                if (
                    this.TableMap.Tables.Where(k => k.Name.ToUpper() == TableName).Count() > 0
                )
                {
                    // If several tables share the name, the fields of the first one are used.
                    TempColumns = this.TableMap.Tables.Where(k => k.Name.ToUpper() == TableName).FirstOrDefault().Fields.Select(k => k.Name).ToList();
                    TempColumns.Sort();
                }
            }
            return TempColumns;
        }

        //* --- Table Map properties --- */

        public TableMapping TableMap
        {
            get { return (TableMapping)GetValue(TableMapProperty); }
            set { SetValue(TableMapProperty, value); }
        }

        public static DependencyProperty TableMapProperty =
            DependencyProperty.Register(
                "TableMap",
                typeof(TableMapping),
                typeof(TableControlRelation),
                new PropertyMetadata(null, new
                    PropertyChangedCallback(OnTableMapChangedInvalidated)));

        /// <summary>
        /// This bubbling routed event is raised after TableMap changes, and its handlers receive
        /// the old and new TableMapping.
        /// </summary>
        public static RoutedEvent TableMapChangedEvent = EventManager.RegisterRoutedEvent(
            "OnTableMapChanged", RoutingStrategy.Bubble, 
            typeof(RoutedPropertyChangedEventHandler<TableMapping>), typeof(TableControlRelation));

        protected virtual void TableMapChanged(TableMapping oldValue, TableMapping newValue)
        {
            RoutedPropertyChangedEventArgs<TableMapping> args
                = new RoutedPropertyChangedEventArgs<TableMapping>(oldValue, newValue);
            args.RoutedEvent = TableMapChangedEvent;
            RaiseEvent(args);
        }

        public event RoutedPropertyChangedEventHandler<TableMapping> OnTableMapChanged
        {
            add { AddHandler(TableMapChangedEvent, value); }
            remove { RemoveHandler(TableMapChangedEvent, value); }
        }

        /// <summary>
        /// WPF calls this when the effective TableMap value changes, and it forwards the change to
        /// the virtual TableMapChanged on the instance.
        /// </summary>
        private static void OnTableMapChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TableControlRelation fbtxt = (TableControlRelation)d;
            TableMapping oldValue = (TableMapping)e.OldValue;
            TableMapping newValue = (TableMapping)e.NewValue;
            fbtxt.TableMapChanged(oldValue, newValue);
        }

        private RelyCommand _DeleteTableCommand;
        public ICommand DeleteTableCommand
        {
            get
            {
                if (_DeleteTableCommand == null)
                {
                    // This removes only the TableSource from TableMap.Tables; relations that name
                    // the table stay in TableRelations.
                    _DeleteTableCommand = new RelyCommand((param) =>
                    {
                        if (param != null && param is TableSource)
                        {
                            TableSource Ts = (TableSource)param;
                            if (this.TableMap != null)
                            {
                                this.TableMap.Tables.Remove(Ts);
                            }
                        }
                    },
                    (param) => true); // Can always delete
                }
                return _DeleteTableCommand;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This raises PropertyChanged for Relation, Columns1 and Columns2 so that bindings
        /// refresh. It does nothing when no handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
