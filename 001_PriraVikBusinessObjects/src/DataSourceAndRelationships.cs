using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// How records are looked up in a data source: by its tables and joins, or by a command.
    /// </summary>
    public enum LookupType
    {
        Table = 0,
        Static,
        Dynamic,
        FileList,
        SimpleTextSource,
        Parameterized,
        Parametized = Parameterized,
        CustomCommand = 7,
        Command,
        RunSqlStatement,
        GenericSQLObject,
        StoredProcedure,
        Stored_Procedure = StoredProcedure,
        PROCEDURE = StoredProcedure
    }

    /// <summary>
    /// A data source (ProviderSource) with the tables read from it and the joins between them, or
    /// with a parameterized command for command lookups.
    /// </summary>
    [Serializable]
    public class DataSourceAndRelationships
    {
        public ProviderSource Provider { get; set; }

        public LookupType Type { get; set; }

        public List<TableSource> Tables { get; set; }

        public TableSource PrimaryTable { get; set; }

        public List<TableRelationship> Relationships { get; set; }

        public ParamterizedString ParameterizedStrings { get; set; }

        public DataSourceAndRelationships()
        {
            Type = LookupType.Table;
            Tables = new List<TableSource>();
            Relationships = new List<TableRelationship>();
        }
    }

    /// <summary>
    /// A table of a data source with its column names; Primary marks the table the records start
    /// from.
    /// </summary>
    [Serializable]
    public class TableSource : INotifyPropertyChanged
    {
        private bool _Primary;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; set; }

        public List<string> Columns { get; set; }

        public bool Primary
        {
            get { return _Primary; }
            set
            {
                _Primary = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Primary"));
            }
        }

        /// <summary>True for a table the user typed in rather than picked from the source.</summary>
        public bool CustomDefinedTable { get; set; }

        /// <summary>True when the "table" is a custom command.</summary>
        public bool CustomCommand { get; set; }

        public TableSource()
        {
            Name = "";
            Columns = new List<string>();
        }
    }

    /// <summary>
    /// A column of a table.
    /// </summary>
    [Serializable]
    public class TableField
    {
        public string TableName { get; set; }

        public string FieldName { get; set; }

        public TableField()
        {
            TableName = "";
            FieldName = "";
        }
    }

    /// <summary>
    /// A join between a column of one table (Field1) and a column of another (Field2).
    /// </summary>
    [Serializable]
    public class TableRelationship
    {
        public TableField Field1 { get; set; }

        public TableField Field2 { get; set; }

        public TableRelationship()
        {
            Field1 = new TableField();
            Field2 = new TableField();
        }

        /// <summary>
        /// The join as text, e.g. "Orders.ID=Lines.OrderID".
        /// </summary>
        public string MappingString
        {
            get { return Text(Field1) + "=" + Text(Field2); }
        }

        /// <summary>
        /// The same join seen from the other table, e.g. "Lines.OrderID=Orders.ID".
        /// </summary>
        public string ReverseMappingString
        {
            get { return Text(Field2) + "=" + Text(Field1); }
        }

        private static string Text(TableField f)
        {
            return f == null ? "" : (f.TableName ?? "") + "." + (f.FieldName ?? "");
        }

        /// <summary>
        /// Returns the problems found, or an empty string when the join can be used.
        /// </summary>
        public string Validate()
        {
            string errors = "";
            if (Field1 == null || string.IsNullOrWhiteSpace(Field1.TableName)) errors += "The first table is required.\n";
            if (Field1 == null || string.IsNullOrWhiteSpace(Field1.FieldName)) errors += "The first field is required.\n";
            if (Field2 == null || string.IsNullOrWhiteSpace(Field2.TableName)) errors += "The second table is required.\n";
            if (Field2 == null || string.IsNullOrWhiteSpace(Field2.FieldName)) errors += "The second field is required.\n";
            return errors;
        }
    }

    /// <summary>
    /// A command text whose parameters are written as ^^Name^^; GetString fills them in.
    /// </summary>
    [Serializable]
    public class ParamterizedString
    {
        private static readonly Regex ParameterPattern = new Regex("\\^\\^(.+?)\\^\\^");

        public string Name { get; set; }

        public string UniqueID { get; set; }

        /// <summary>
        /// The command text, e.g. "SELECT * FROM Orders WHERE ID = '^^OrderID^^'".
        /// </summary>
        public string ParamterizedItem { get; set; }

        public ParamterizedString()
        {
            Name = "";
            UniqueID = "";
            ParamterizedItem = "";
        }

        /// <summary>
        /// The parameter names in the order they first appear, each once.
        /// </summary>
        public List<string> Parameters
        {
            get
            {
                List<string> names = new List<string>();
                foreach (Match m in ParameterPattern.Matches(ParamterizedItem ?? ""))
                {
                    string name = m.Groups[1].Value;
                    if (!names.Contains(name))
                        names.Add(name);
                }
                return names;
            }
        }

        /// <summary>
        /// The command text with each ^^Name^^ replaced by the value given for Name; parameters
        /// without a value are left as they are.
        /// </summary>
        public string GetString(Dictionary<string, string> values)
        {
            string s = ParamterizedItem ?? "";
            if (values == null)
                return s;
            foreach (KeyValuePair<string, string> kvp in values)
                s = s.Replace("^^" + kvp.Key + "^^", kvp.Value ?? "");
            return s;
        }
    }
}
