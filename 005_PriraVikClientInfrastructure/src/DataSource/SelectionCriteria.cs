/*
 * Plain data classes that describe a query over data sources. SelectionCriteria gathers filter
 * columns with their allowed values, joins that pair two columns, the tables to read, an optional
 * row limit and a primary table name. SelectionValue extends DataSourceColumn with a list of
 * values. TableSource names a table together with its field list, and UpdateColumn pairs a column
 * with a value to write. Every constructor fills strings with empty text and lists with new empty
 * lists, so a new instance holds no null string or list.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.DataSource
{
    /// <summary>
    /// Because this class is marked Serializable, its base DataSourceColumn must be too, since
    /// binary serialization rejects a derived type whose base is not.
    /// </summary>
    [Serializable]
    public class SelectionValue : DataSourceColumn
    {
        #region Public Properties
        public List<string> Values { get; set; }
        #endregion

        #region Construction
        public SelectionValue() : base()
        {
            Values = new List<string>();
        }
        #endregion
    }

    public class SelectionCriteria
    {
        #region Public Properties
        public List<SelectionValue> Values { get; set; }
        public List<SelectionJoin> Joins { get; set; }
        public List<Table> RequestedTables { get; set; }
        /// <summary>
        /// Null by default; being nullable lets "not set" differ from a limit of zero.
        /// </summary>
        public Int32? MaxRows { get; set; }
        public string PrimaryTable { get; set; } 
        #endregion

        #region Construction
        public SelectionCriteria()
        {
            Values = new List<SelectionValue>();
            Joins = new List<SelectionJoin>();
            RequestedTables = new List<Table>();
            MaxRows = null;
            PrimaryTable = ""; 
        }
        #endregion

    }

    public class Table
    {
        #region Public Properties
        public string Name { get; set; } 
        public string ID { get; set; } 
        #endregion

        #region Construction
        public Table()
        {
            Name = "";
            ID = ""; 
        }
        #endregion
    }

    [Serializable]
    public class SelectionJoin
    {
        #region Public Properties
        public DataSourceColumn Primary { get; set; } 
        public DataSourceColumn Secondary { get; set; }
        #endregion

        #region Construction
        public SelectionJoin()
        {
            // Both sides of a join start as empty columns rather than null, so their members can
            // be set directly.
            Primary = new DataSourceColumn();
            Secondary = new DataSourceColumn();
        }
        #endregion
    }

    [Serializable]
    public class DataSourceColumn
    {
        #region Publice Properties
        public string DataSourceName { get; set; }
        public string ColumName { get; set; }
        public System.Type ColumnType { get; set; }
        #endregion

        #region Construction
        public DataSourceColumn()
        {
            DataSourceName = "";
            ColumName = "";
            // A column created without setting a type reports typeof(string).
            ColumnType = typeof(string);
        }
        #endregion
    }

    [Serializable]
    public class TableSource
    {
        #region Private Members
        /// <summary>
        /// The backing fields behave exactly like auto-properties; the constructor still sets them
        /// through the properties.
        /// </summary>
        private string _TableName;
        private List<string> _Fields;
        #endregion

        #region Pulic Properties
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }
        public List<string> Fields
        {
            get { return _Fields; }
            set { _Fields = value; }
        }
        #endregion

        #region Construction
        public TableSource()
        {
            TableName = "";
            Fields = new List<string>();
        }
        #endregion
    }

    public class UpdateColumn {
		#region Public Properties
		public string DataSourceName { get; set; }
		public string ColumName { get; set; }
		public object Value { get; set; }
		#endregion

		#region Construction
		public UpdateColumn()
		{
			DataSourceName = "";
			ColumName = "";
			// Value starts as an empty string rather than null, even though it is typed as object.
			Value = "";
		}
		#endregion
	}  
}
