/*
 * Defines the observable model classes behind the table-relation control. TableMapping holds
 * observable collections of TableSource tables and TableRelation joins, each TableSource lists its
 * TableSourceField columns, and each TableRelation pairs two TableRelationField table/column
 * references. Every property setter raises PropertyChanged with its own name, so WPF bindings
 * refresh on assignment. TableSourceField also derives a display brush from its selection state
 * and colour. TableRelation builds the readable join string the control uses to detect duplicates,
 * and it checks that all four names are filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;

namespace PriraVik.Desktop.Controls
{
    /// <summary>
    /// A TableSource is a named table together with its list of column entries.
    /// </summary>
    public class TableSource : INotifyPropertyChanged
    {
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        private List<TableSourceField> _Fields;
        public List<TableSourceField> Fields
        {
            get { return _Fields; }
            set
            {
                // Only replacing the list raises Fields; adding to the existing List does not
                // notify, because List<T> has no change events.
                _Fields = value;
                OnPropertyChanged("Fields");
            }
        }

        public TableSource()
        {
            // The backing fields are set directly, so construction raises no PropertyChanged.
            _Name = "";
            _Fields = new List<TableSourceField>();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class TableSourceField : INotifyPropertyChanged
    {
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        private bool _IsSelected;
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                _IsSelected = value;
                OnPropertyChanged("IsSelected");
                // PaintBrush depends on IsSelected, so its change is announced too, making
                // bindings read it again.
                OnPropertyChanged("PaintBrush");
            }
        }

        private Color _ItemColor;
        public Color ItemColor
        {
            get { return _ItemColor; }
            set
            {
                _ItemColor = value;
                OnPropertyChanged("ItemColor");
                OnPropertyChanged("PaintBrush");
            }
        }

        /// <summary>
        /// The brush is computed on each read: a selected field shows Lavender, and any other field
        /// gets a new brush in ItemColor. For example, an unselected field with ItemColor White
        /// gives a white brush.
        /// </summary>
        public SolidColorBrush PaintBrush 
        {
            get
            {
                if (IsSelected)
                {
                    return Brushes.Lavender;
                }
                else
                {
                    return new SolidColorBrush(ItemColor);
                }
            }
        }

        public TableSourceField()
        {
            _Name = "";
            _IsSelected = false;
            // Unlike the other fields, ItemColor is assigned through its property, so
            // PropertyChanged fires here before any handler can be attached.
            ItemColor = Colors.White;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class TableRelation : INotifyPropertyChanged
    {
        private TableRelationField _Field1;
        private TableRelationField _Field2;
        /// <summary>
        /// The format is "Table1→Field1 = Table2→Field2", with each part trimmed. For example, "
        /// Orders ", "CustId", "Customers" and "Id" give "Orders→CustId = Customers→Id".
        /// </summary>
        public string MappingString { 
            get {
                // A null side yields a fixed message instead of a mapping.
                if (Field1 == null) return "Field 1 is null";
                if (Field2 == null) return "Field 2 is null";
                return Field1.TableName.Trim() + "→" + Field1.FieldName.Trim() + " = " + Field2.TableName.Trim() + "→" + Field2.FieldName.Trim();
                } 
            }

        public TableRelation()
        {
            Field1 = new TableRelationField();
            Field2 = new TableRelationField();
        }

        public TableRelationField Field2
        {
            get { return _Field2; }
            set
            {
                _Field2 = value;
                OnPropertyChanged("Field2");
            }
        }

        public TableRelationField Field1
        {
            get { return _Field1; }
            set
            {
                _Field1 = value;
                OnPropertyChanged("Field1");
            }
        }

        /// <summary>
        /// Adds one line for each name that is null or only whitespace, in the order table 1,
        /// column 1, table 2, column 2, and an empty result means the relation is valid. Field1 and
        /// Field2 are dereferenced directly, so both must be non-null.
        /// </summary>
        public string Validate()
        {
            string Validate = "";
            if (Field1.TableName == null || Field1.TableName.Trim() == "") Validate += "Table 1 must be selected.\n";
            if (Field1.FieldName == null || Field1.FieldName.Trim() == "") Validate += "Column Name 1 must be selected.\n";
            if (Field2.TableName == null || Field2.TableName.Trim() == "") Validate += "Table 2 must be selected.\n";
            if (Field2.FieldName == null || Field2.FieldName.Trim() == "") Validate += "Column Name 2 must be selected.\n";
            return Validate;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class TableRelationField : INotifyPropertyChanged
    {
        private string _TableName;
        private string _FieldName;

        public string FieldName
        {
            get { return _FieldName; }
            set
            {
                _FieldName = value;
                OnPropertyChanged("FieldName");
            }
        }

        public string TableName
        {
            get { return _TableName; }
            set
            {
                _TableName = value;
                OnPropertyChanged("TableName");
            }
        }

        public TableRelationField()
        {
            // Both names start empty rather than null, so MappingString can trim them right after
            // construction.
            FieldName = "";
            TableName = "";
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class TableMapping : INotifyPropertyChanged
    {
        private System.Collections.ObjectModel.ObservableCollection<TableRelation> _TableRelations;
        private System.Collections.ObjectModel.ObservableCollection<TableSource> _Tables;

        public System.Collections.ObjectModel.ObservableCollection<TableRelation> TableRelations
        {
            get { return _TableRelations; }
            set
            {
                _TableRelations = value;
                OnPropertyChanged("TableRelations");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<TableSource> Tables
        {
            get { return _Tables; }
            set
            {
                _Tables = value;
                OnPropertyChanged("Tables");
            }
        }

        /// <summary>
        /// Both collections are created at once so that a new mapping can be added to and removed
        /// from immediately. As ObservableCollections, they notify bound lists of adds and
        /// removals, unlike Fields.
        /// </summary>
        public TableMapping()
        {
            _Tables = new System.Collections.ObjectModel.ObservableCollection<TableSource>();
            _TableRelations = new System.Collections.ObjectModel.ObservableCollection<TableRelation>();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
