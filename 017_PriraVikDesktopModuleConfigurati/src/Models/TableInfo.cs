/*
 * Holds one table's name, an optional mapping name, its column list, index list, relationships,
 * row-deletion and identity-insert flags, and status text. Changes to status, status details,
 * mapping name and selection raise PropertyChanged so bound views can refresh. The flags and the
 * lists do not raise it, so replacing them is not seen by listeners.
 */
using Microsoft.SqlServer.Management.Smo;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    public class TableInfo : INotifyPropertyChanged
    {
        private System.Collections.Generic.List<Models.ColumnInfo> _columns = new System.Collections.Generic.List<Models.ColumnInfo>();
        private List<TableRelationship> _mappingTableRelationships = new List<TableRelationship>();
        private System.Collections.Generic.List<Microsoft.SqlServer.Management.Smo.Index> _indices = new List<Microsoft.SqlServer.Management.Smo.Index>();


        private string _CurrentStatus = "";
        private bool _DeleteRows = false;
        /// <summary>
        /// Identity insert starts enabled and row deletion starts disabled for every new instance.
        /// </summary>
        private bool _EnableIdentityInsert = true;
        private string _CurrentStatusDetails = "";
        private string _MappingTableName = "";
        private bool _Selected = false;

        public List<TableRelationship> MappingTableRelationships { get => _mappingTableRelationships; set => _mappingTableRelationships = value; }


        /// <summary>
        /// Unlike the status and selection properties, setting this raises no change notification.
        /// </summary>
        public bool DeleteRows
        {
            get { return _DeleteRows; }
            set { _DeleteRows = value; }
        }

        public bool EnableIdentityInsert { get => _EnableIdentityInsert; set => _EnableIdentityInsert = value; }
        public string CurrentStatus
        {
            get { return _CurrentStatus; }
            set
            {
                _CurrentStatus = value;
                OnPropertyChanged("CurrentStatus");
            }
        }
        public string CurrentStatusDetails
        {
            get { return _CurrentStatusDetails; }
            set
            {
                _CurrentStatusDetails = value;
                OnPropertyChanged("CurrentStatusDetails");
            }
        }

        public string MappingTableName
        {
            get
            {
                // An unset or empty mapping name falls back to Name, so with Name "Orders" and no
                // mapping name this returns "Orders".
                if (string.IsNullOrEmpty(this._MappingTableName)) { return Name; } else { return _MappingTableName; }
            }
            set
            {
                _MappingTableName = value;

                // Spaces become underscores, so "Order Items" is stored as "Order_Items". Contains
                // is called on the value, so it expects a non-null string.
                if (_MappingTableName.Contains(" ")) 
                {
                    _MappingTableName = _MappingTableName.Replace(" ", "_");
                }
                this.OnPropertyChanged("MappingTableName");
            }
        }
        public bool Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }

        public string Name { get; set; }

        public TableInfo(string name, string mappingTableName)
        {
            Name = name;
            // Going through the setter here applies the space replacement to the constructor
            // argument as well.
            MappingTableName = mappingTableName;
        }

        public TableInfo(string name)
        {
            // The mapping name stays empty, so MappingTableName reports this name.
            Name = name;
        }

        public TableInfo()
        {
            Name = "";
        }




        public List<ColumnInfo> ColumnInfoList
        {
            get { return _columns; }
            set { _columns = value; }
        }

        public List<Microsoft.SqlServer.Management.Smo.Index> Indices { get => _indices; set => _indices = value; }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers attached, raising a notification does nothing.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
