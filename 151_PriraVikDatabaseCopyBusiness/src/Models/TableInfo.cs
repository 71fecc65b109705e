/*
 * Describes a table taking part in a copy: its columns, its foreign-key relationships, the name it
 * maps to, copy options and status text. Status, mapping name and selection raise PropertyChanged
 * so bound views update, while the other properties change silently. TableRelationship is a plain
 * record of one foreign key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace PriraVik.DatabaseCopy.Business.Models
{
    public class TableInfo : INotifyPropertyChanged
    {

        List<ColumnInfo> _columns = new List<ColumnInfo>();


        List<TableRelationship> _mappingTableRelationships = new List<TableRelationship>();

        public List<TableRelationship> MappingTableRelationships
        {
            get{
                return _mappingTableRelationships;
            }
            set{
                _mappingTableRelationships = value;
            }
        }

      

        string _CurrentStatus = "";
        bool _DeleteRows = false;
        bool _EnableIdentityInsert = true;
        string _CurrentStatusDetails = "";

        /// <summary>
        /// Neither copy option raises a change notification.
        /// </summary>
        public bool DeleteRows { get { return _DeleteRows; } set { _DeleteRows = value; } }
        public bool EnableIdentityInsert { get { return _EnableIdentityInsert; } set { _EnableIdentityInsert = value; } }
        public string CurrentStatus { get { return _CurrentStatus; } set { _CurrentStatus = value; OnPropertyChanged("CurrentStatus"); } }
        public string CurrentStatusDetails { get { return _CurrentStatusDetails; } set { _CurrentStatusDetails = value; OnPropertyChanged("CurrentStatusDetails"); } }



        string _MappingTableName = "";
        /// <summary>
        /// The setter swaps every space for an underscore before notifying, so "Order Details" is
        /// stored as "Order_Details"; assigning null throws a NullReferenceException from Contains.
        /// </summary>
        public string MappingTableName { get { return _MappingTableName; } set { _MappingTableName = value; if (_MappingTableName.Contains(" ")) { _MappingTableName = _MappingTableName.Replace(" ", "_"); } OnPropertyChanged("MappingTableName"); } }



        bool _Selected = false;
        public bool Selected { get { return _Selected; } set { _Selected = value; OnPropertyChanged("Selected"); } }


        public string Name { get; set; }
        /// <summary>
        /// Assigns through the MappingTableName setter, so the given name is normalized the same
        /// way and a null one throws.
        /// </summary>
        public TableInfo(string name, string mappingTableName)
        {
            Name = name;
            MappingTableName = mappingTableName;
        }

        /// <summary>
        /// Leaves MappingTableName as the empty string.
        /// </summary>
        public TableInfo(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Name starts empty rather than null.
        /// </summary>
        public TableInfo()
        {
            Name = "";
        }



        /// <summary>
        /// The setter replaces the list object, so a reference held to the old list no longer
        /// reflects this table.
        /// </summary>
        public List<ColumnInfo> ColumnInfoList
        {
            get { return _columns; }
            set { _columns = value; }
        }

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }


    /// <summary>
    /// One foreign key as seen from a table, held in public fields whose defaults are empty strings
    /// and false; the parameterless constructor keeps those defaults.
    /// </summary>
    public class TableRelationship
    {
        public bool IsReferencingTable = false;
        public string ReferencedTableName = "";
        public string ReferencingTableSchema = "";
        public string ReferencingTableName = "";
        public string ForeignKeyName = "";
        public string TableName = "";
        public bool Paired = false;


        public TableRelationship()
        {
        }

        /// <summary>
        /// Copies each argument into the field in the same position; the referencingTable argument
        /// fills ReferencingTableName.
        /// </summary>
        public TableRelationship(
                             bool isReferencingTable,
                             String referencedTableName,
                             String referencingTableSchema,
                             String referencingTable,
                             String foreignKeyName,
                             String tableName,
                             bool paired)
        {
            IsReferencingTable = isReferencingTable;
            ReferencedTableName = referencedTableName;
            ReferencingTableSchema = referencingTableSchema;
            ReferencingTableName = referencingTable;
            ForeignKeyName = foreignKeyName;
            TableName = tableName;
            Paired = paired;
        }
    }
}
