/*
 * Builds SQL Server SELECT, INSERT and UPDATE statement text, either from selection criteria or
 * from value maps keyed "table⇒column". Table names are read from the database once, through the
 * TableNames getter, and cached in _Tables along with their schemas. FormatTableName and
 * FormatTableColumn read that cache to produce bracketed, schema-qualified identifiers. Column
 * metadata lives in a dictionary owned by the caller and passed by ref; GetColumnNames fills it
 * per table, and the builders use each column's .NET type to choose how to format its value.
 * Connection must be set first, since each builder and GetColumnNames reaches a check that throws
 * when it is null.
 */
namespace PriraVik.Desktop.Import.SQL {
	using PriraVik.Client.Infrastructure.DataSource;
	using PriraVik.Desktop.Import.SQL.Models;
	using System;
	using System.Collections.Generic;
	using System.Data.SqlClient;
	using System.Globalization;
	using System.Linq;

	public class SQLServerQueryBuilder {
		/// <summary>
		/// Cache of tables by name, filled on the first TableNames read and used to look up each
		/// table's schema when formatting names; a table missing from it is formatted without a
		/// schema.
		/// </summary>
		private Dictionary<string, DatabaseTable> _Tables;
		private SQLServerConnection _connection;

		public SQLServerConnection Connection { get { return _connection; } set { _connection = value; } }

		#region " Encloser Values "

		/// <summary>
		/// The string encloser is also the escape: each quote inside a value is doubled, so O'Brien
		/// becomes 'O''Brien'.
		/// </summary>
		private string StringEncloser = "'";
		private string DateEncloser = "'";
		/// <summary>
		/// Empty, so numeric values are written bare.
		/// </summary>
		private string NumericEncloser = "";

		#endregion " Encloser Values "

		public SQLServerQueryBuilder() {
			_Tables = new Dictionary<string, DatabaseTable>();
		}

		private DateTime _LastAccessTime = new DateTime(1900, 1, 1);

		/// <summary>
		/// Returns the cached names when the cache holds any; otherwise it queries the database and
		/// caches each table by name, keeping the first entry when a name repeats. The first call
		/// returns the list as the helper gave it, while later calls return the distinct cached
		/// keys.
		/// </summary>
		public List<string> TableNames {
			get {
				if(_connection == null) {
					throw new Exception("The database settings were not loaded.  Please verify the connection is configured correctly.");
				}
				_LastAccessTime = DateTime.Now;
				if(_Tables == null) {
					_Tables = new Dictionary<string, DatabaseTable>();
				}
				if(_Tables.Count > 0) {
					return _Tables.Select((k) => k.Key).ToList();
				}
				List<DatabaseTable> tables = SQLServerHelper.GetTables(_connection.ConnectionString);
				tables.OrderBy((k) => k.Name);
				foreach(DatabaseTable table in tables) {
					if(!_Tables.ContainsKey(table.Name)) {
						_Tables.Add(table.Name, table);
					}
				}
				return tables.Select((k) => k.Name).ToList();
			}
		}

		/// <summary>
		/// Order matters: validation runs first and, through TableNames, fills the table cache that
		/// identifier formatting depends on. Columns for every requested table are then loaded into
		/// _Columns, so the WHERE builder can check each filtered column and choose its formatting
		/// by type.
		/// </summary>
		public string BuildSelectQuery(SelectionCriteria search, ref Dictionary<string, List<DatabaseColumn>> _Columns) {
			BuildSelectQueryValidateSearch(search);
			BuildSelectQueryAddColumnsToLookupTable(search, ref _Columns);

			string primaryTable = search.PrimaryTable;
			// Validation has already ensured that a blank primary table comes with at most one
			// requested table, so the loop leaves primaryTable holding that table's name.
			if(primaryTable == null || primaryTable.Trim() == "") {
				foreach(Table table in search.RequestedTables) {
					primaryTable = table.Name;
				}
			}

			string sql = "";
			//if we have a max row return, s
			//set it to return the # of rows only
			if(search.MaxRows > 0 ) {
				// MaxRows of 10 gives SELECT TOP 10 * FROM [schema].[table]; zero or a negative
				// value means no row limit.
				sql = @"SELECT TOP " + search.MaxRows.ToString() +" * FROM " + FormatTableName(primaryTable);
			}
			else {
				sql = @"SELECT * FROM " + FormatTableName(primaryTable);
			}

			sql += BuildSelectQueryJoins(search);

			string wContent = BuildSelectQueryWhereClause(search, ref _Columns);
			if(wContent.Length > 0) {
				// All column groups sit inside one outer pair of parentheses; nothing is added
				// when no value produced a condition.
				sql = sql.Trim() + " WHERE (" + wContent + ")";
			}
			sql += ";";
			return sql;
		}

		/// <summary>
		/// Reading TableNames here loads the table cache from the database on first use, and throws
		/// when no connection is set.
		/// </summary>
		private void BuildSelectQueryValidateSearch(SelectionCriteria search) {
			//-------------------------------------------
			//Validation
			if(this.TableNames.Count == 0) {
				throw new Exception("No table mappings exist in the file settings.  Please load settings or select a new data source.");
			}

			if(search == null) {
				throw new Exception(@"Database search criteria can not be empty or null");
			}

			// A blank primary table is allowed only when zero or one table is requested.
			if(search.PrimaryTable == null || search.PrimaryTable.Trim() == "") {
				if(search.RequestedTables.Count > 1) {
					throw new Exception(@"Primary table can not be null or empty when more than one table is selected.");
				}
			}
		}

		/// <summary>
		/// Only tables not already in the caller's dictionary are loaded, so repeated queries reuse
		/// earlier metadata.
		/// </summary>
		private void BuildSelectQueryAddColumnsToLookupTable(SelectionCriteria search, ref Dictionary<string, List<DatabaseColumn>> _Columns) {
			//since we aren't calling other classes, we need to build this for column validation
			foreach(Table table in search.RequestedTables) {
				if(!_Columns.ContainsKey(table.Name)) {
					this.GetColumnNames(table.Name, ref _Columns);
				}
			}
		}

		/// <summary>
		/// Each join adds, in list order, LEFT OUTER JOIN of the join's Primary table, matched on
		/// Secondary column = Primary column. An empty list yields an empty string.
		/// </summary>
		private string BuildSelectQueryJoins(SelectionCriteria search) {
			string sql = "";

			if(search.Joins.Count > 0) {
				foreach(SelectionJoin join in search.Joins) {
					string col = FormatTableColumn(join.Secondary.DataSourceName, join.Secondary.ColumName);
					string col2 = FormatTableColumn(join.Primary.DataSourceName, join.Primary.ColumName);
					string tbl2 = FormatTableName(join.Primary.DataSourceName);
					string joinClause = " LEFT OUTER JOIN " + tbl2 + " ON " + col + " = " + col2;
					sql += joinClause;
				}
			}

			return sql;
		}

		/// <summary>
		/// Each SelectionValue names one table and column. Its values become conditions joined with
		/// OR, and the text for different SelectionValues is joined with AND. A table or column
		/// missing from the cached metadata throws before its text is built.
		/// </summary>
		private string BuildSelectQueryWhereClause(SelectionCriteria search, ref Dictionary<string, List<DatabaseColumn>> _Columns) {
			string wContent = "";
			//build Where clause
			foreach(SelectionValue val in search.Values) {
				if(!_Columns.ContainsKey(val.DataSourceName)) {
					throw new Exception(val.DataSourceName + @" does not exist in our column/table collection.  Can not perform lookup.");
				}
				List<DatabaseColumn> cols = _Columns.Single((k) => k.Key == val.DataSourceName).Value;
				if(cols.Count((k) => k.ColumnName == val.ColumName) < 1) {
					throw new Exception(val.ColumName + @" column does not exist in our lookup collection or the database.");
				}
				DatabaseColumn col = cols.FirstOrDefault((k) => k.ColumnName == val.ColumName);
				string subsql = "";

				string fcol = FormatTableColumn(val.DataSourceName, val.ColumName);
				// Text and char values become equality tests with quotes doubled; a null value
				// compares against an empty literal.
				if(col.DataType == typeof(string) || col.DataType == typeof(char)) {
					foreach(string v in val.Values) {
						string conSql = fcol + " = " + StringEncloser + (v ?? "").Replace(StringEncloser, StringEncloser + StringEncloser) + StringEncloser;
						if(subsql.Length > 0) {
							subsql = subsql.Trim() + " OR ";
						}

						subsql += conSql;
					}
				}
				else if(col.DataType == typeof(DateTime)) {
					foreach(string v in val.Values) {
						DateTime t;
						// Values that do not parse as dates add no condition; if none parse, this
						// column adds nothing to the WHERE text.
						if(DateTime.TryParse(v, out t)) {
							// For an input on day D, the range runs from after 23:59:59 of the
							// previous day up to 23:59:59 of D, so it selects the whole of day D
							// and ignores the input's time of day.
							DateTime day = t.AddDays(-1);
							DateTime start = new DateTime(day.Year, day.Month, day.Day, 23, 59, 59);
							DateTime end = new DateTime(t.Year, t.Month, t.Day, 23, 59, 59);
							string conSql = "(" + fcol + ">" + DateEncloser + start.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + DateEncloser + " AND " + fcol + " <= " + DateEncloser + end.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + DateEncloser + ")";
							if(subsql.Length > 0) {
								subsql = subsql.Trim() + " OR ";
							}

							subsql += conSql;
						}
					}
				}
				else if(col.DataType == typeof(bool)) {
					foreach(string v in val.Values) {
						string subsql2 = "";
						string tval = "";
						// Only TRUE or YES, in any letter case, give 1; every other value,
						// including 1 or Y, filters on 0.
						if(v.ToUpper() == @"TRUE" || v.ToUpper() == @"YES") {
							tval = @"1";
						}
						else {
							tval = @"0";
						}
						subsql2 = "(" + fcol + "=" + tval + ")";
						if(subsql.Length > 0) {
							subsql = subsql.Trim() + " OR ";
						}

						subsql += subsql2;
					}
				}
				else //numeric??
				{
					foreach(string v in val.Values) {
						double number;
						// A value that parses is written as its original text, not reformatted
						// from the parsed double.
						if(!double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) {
							continue;
						}
						string conSql = "(" + fcol + "=" + NumericEncloser.Trim() + v + NumericEncloser.Trim() + ")";
						if(subsql.Length > 0) {
							subsql = subsql.Trim() + " OR ";
						}

						subsql += conSql;
					}
				}

				// A column whose values were all skipped adds nothing, so no stray AND is emitted
				// for it.
				if(subsql.Length == 0) {
					continue;
				}
				if(wContent.Length > 0) {
					wContent = wContent.Trim() + " AND ";
				}
				wContent += subsql;
			}

			return wContent;
		}

		/// <summary>
		/// Loads column metadata for one table and stores it in the caller's dictionary under the
		/// unqualified table name, replacing any earlier entry. Returns the column names in the
		/// order the helper gave them.
		/// </summary>
		public List<string> GetColumnNames(string TableName, ref Dictionary<string, List<DatabaseColumn>> _Columns) {
			if(_connection == null) {
				throw new Exception(@"The database settings were not loaded.  Please verify the connection is configured correctly.");
			}
			_LastAccessTime = DateTime.Now;
			List<DatabaseColumn> columns = new List<DatabaseColumn>();
			try {
				// The first attempt uses the schema-qualified name from the cache; on any
				// exception, the lookup is retried with just [table].
				string fname = FormatTableName(TableName);
				columns = SQLServerHelper.GetColumns(fname, _connection.ConnectionString);
			}
			catch(Exception) {
				//if we fail, rerun without the schema
				string fname = FormatTableName(TableName, false);
				columns = SQLServerHelper.GetColumns(fname, _connection.ConnectionString);
			}//if we still fail, let it fail again
			if(_Columns.ContainsKey(TableName)) {
				_Columns.Remove(TableName);
			}
			_Columns.Add(TableName, columns);

			return (columns.Select((k) => k.ColumnName).ToList());
		}

		/// <summary>
		/// Builds one INSERT per distinct table named in the keys of insertItems, joined by "; ".
		/// Columns follow the order of the cached column list, not of insertItems, and keys whose
		/// column is not in that list are skipped.
		/// </summary>
		public string BuildInsertQuery(Dictionary<string, object> insertItems, ref Dictionary<string, List<DatabaseColumn>> _Columns) {
			if(this.TableNames.Count == 0) {
				throw new Exception("No table mappings exist in the file settings.  Please load settings or select a new data source.");
			}

			string sql = string.Empty;
			List<string> Tables = ValidateTable(insertItems);

			foreach(string tbl in Tables) {
				// Calling TableNames above filled _Tables, so an unknown table fails here before
				// any SQL is built.
				if(_Tables.Count((k) => k.Key == tbl) < 1) {
					throw new Exception(@"Writeback table `" + tbl + @"` does not exist.");
				}
				if(_Columns.Count((k) => k.Key == tbl) < 1) {
					GetColumnNames(tbl, ref _Columns);
				}
			}
			foreach(string tbl in Tables) {
				string columns = "";
				string values = "";

				var r = _Columns.FirstOrDefault((k) => k.Key == tbl);
				List<DatabaseColumn> Cols = r.Value;
				foreach(DatabaseColumn col in Cols)
				{
					// Same "table⇒column" key format that ValidateTable splits on.
					string colMap = tbl + "⇒" + col.ColumnName;
					if(insertItems.ContainsKey(colMap)) {
						columns += ",";
						values += ",";
						columns += FormatTableColumn(tbl, col.ColumnName);
						System.Collections.Generic.KeyValuePair<string, object> entry = insertItems.Single((k) => k.Key == colMap);
						object value = entry.Value;
						BuildQueryColumnValueString(col, value, ref values);
					}
				}

				// Both lists begin with a comma, which Substring(1) removes; at least one mapped
				// column is needed, or Substring throws. Each pass appends its statement to sql,
				// so the value returned holds one insert per table in Tables.
				if(sql.Length > 0) {
					sql += "; ";
				}
				sql += "Insert INTO " + FormatTableName(tbl) + "(" + columns.Substring(1) + ") VALUES (" + values.Substring(1) + ")";
			}
			return sql;
		}

		/// <summary>
		/// Builds a single UPDATE for the one table that insertItems may name. Each mapped column
		/// whose key also appears in KeyColumns, in the same "table⇒column" form, becomes an
		/// AND-joined WHERE condition. Every other mapped column goes into the SET list, and
		/// unmapped columns are left untouched.
		/// </summary>
		public string BuildUpdateQuery(Dictionary<string, object> insertItems, List<string> KeyColumns, ref Dictionary<string, List<DatabaseColumn>> _Columns) {
			string sql = string.Empty;
			if(this.TableNames.Count == 0) {
				throw new Exception("No table mappings exist in the file settings.  Please load settings or select a new data source.");
			}
			sql = string.Empty;
			List<string> Tables = ValidateTable(insertItems, true);
			string update = "UPDATE " + FormatTableName(Tables[0]) + " SET ";
			string values = string.Empty;
			if(_Columns.Count((k) => k.Key == Tables[0]) < 1) {
				GetColumnNames(Tables[0], ref _Columns);
			}
			List<DatabaseColumn> Cols = _Columns.FirstOrDefault((k) => k.Key == Tables[0]).Value;
			string where = string.Empty;

			foreach(DatabaseColumn col in Cols) {
				string colMap = Tables[0] + "⇒" + col.ColumnName;
				if(insertItems.ContainsKey(colMap)) {
					string colValue = FormatTableColumn(Tables[0], col.ColumnName) + "=";
					object value = insertItems.Single((k) => k.Key == colMap).Value;
					// colValue becomes the qualified column, an equals sign and the formatted
					// literal, e.g. [s].[t].[Id]=5, usable both in SET and in WHERE.
					BuildQueryColumnValueString(col, value, ref colValue);
					//if this is a key column, stick it in the where
					if(KeyColumns.Contains(colMap)) {
						where += " AND ";
						where += "(" + colValue + ")";
					}
					else {
						if(!string.IsNullOrWhiteSpace(values)) {
							values += ",";
						}
						values += colValue;
					}
				}
			}
			// The where text begins with " AND ", e.g. " AND ([t].[Id]=5)": Trim gives "AND
			// ([t].[Id]=5)", Substring(3) drops the AND, and the last Trim leaves "([t].[Id]=5)".
			// At least one key column must be mapped, or Substring throws on the empty string.
			sql = update + values + " WHERE " + where.Trim().Substring(3).Trim();
			return sql;
		}

		/// <summary>
		/// Appends one SQL literal for value, chosen by the column's .NET type. Blank or null input
		/// becomes 0 for bools and numbers and '' for text; dates always go through formatDate,
		/// which applies its own fallback.
		/// </summary>
		private void BuildQueryColumnValueString(DatabaseColumn column, object value, ref string values) {
			if(column.DataType == typeof(bool)) {
				if(value == null || value.ToString().Trim() == "") //handle empty for bools
				{
					values += formatBoolField(false);
				}
				else {
					values += formatBoolField(value);
				}
			}
			else if(column.DataType == typeof(DateTime)) {
				values += formatDate(value);
			}
			else if(column.DataType == typeof(string)) {
				if(value == null || value.ToString().Trim() == "") {
					values += formatString("");
				}
				else {
					// Passing column.Size truncates text to the column width, e.g. size 3 turns
					// abcdef into 'abc'.
					values += formatString(value, column.Size);
				}
			}
			else if(column.DataType == typeof(char)) {
				if(value == null || value.ToString().Trim() == "") {
					values += formatString("");
				}
				else {
					values += formatString(value, column.Size);
				}
			}
			else {
				if(value == null || value.ToString().Trim() == "") {
					values += formatNumber(0);
				}
				else {
					values += formatNumber(value);
				}
			}
		}

		/// <summary>
		/// Returns the distinct table names from the keys, in first-seen order. Each key must split
		/// on ⇒ into exactly two non-empty parts, so "a⇒" or "a⇒b⇒c" throws. With update set,
		/// exactly one table is required.
		/// </summary>
		private List<string> ValidateTable(Dictionary<string, object> insertItems, bool update = false) {
			//return a list of unique tables
			List<string> sTables = new List<string>();
			foreach(System.Collections.Generic.KeyValuePair<string, object> entry in insertItems) {
				string[] r = entry.Key.Split(new string[] { "⇒" }, StringSplitOptions.RemoveEmptyEntries);
				if(r.Count() != 2) {
					throw new Exception(entry.Key + " is a malformed mapping field.");
				}
				if(!sTables.Contains(r[0])) {
					sTables.Add(r[0]);
				}
			}
			if(update) {
				if(sTables.Count > 1) {
					throw new Exception("ODBC Update cannot update multiple tables.  Create multiple update mappings to perform multiple table updates.");
				}
				if(sTables.Count == 0) {
					throw new Exception("ODBC Update failed because 0 tables were mapped.");
				}
			}
			return sTables;
		}

		/// <summary>
		/// Gives [schema].[table] when the cache holds a schema for the table and schema is true,
		/// otherwise [table]; GetColumnNames passes false for its retry.
		/// </summary>
		private string FormatTableName(string table, bool schema = true) {
			if(_Tables != null && _Tables.ContainsKey(table)) {
				var r = _Tables.Single((k) => k.Key == table);
				string strout = "";
				if(r.Value.Schema != null && r.Value.Schema.Trim() != "") {
					if(schema) {
						strout += QuoteIdentifier(r.Value.Schema.Trim()) + ".";
					}
				}
				strout += QuoteIdentifier(table);
				return strout;
			}
			return QuoteIdentifier(table);
		}

		/// <summary>
		/// Closing brackets inside the name are doubled so it stays one identifier: a]b becomes
		/// [a]]b].
		/// </summary>
		private static string QuoteIdentifier(string name) {
			return "[" + (name ?? "").Replace("]", "]]") + "]";
		}

		/// <summary>
		/// Unlike FormatTableName, this always includes the schema when one is known, giving
		/// [schema].[table].[column].
		/// </summary>
		private string FormatTableColumn(string table, string column) {
			if(_Tables != null && _Tables.ContainsKey(table)) {
				var r = _Tables.Single((k) => k.Key == table);
				string strout = "";
				if(r.Value.Schema != null && r.Value.Schema.Trim() != "") {
					strout += QuoteIdentifier(r.Value.Schema.Trim()) + ".";
				}
				strout += QuoteIdentifier(table) + ".";
				strout += QuoteIdentifier(column.Trim());
				return strout;
			}
			return QuoteIdentifier(table) + "." + QuoteIdentifier((column ?? "").Trim());
		}

		/// <summary>
		/// A null value gives the empty literal ''.
		/// </summary>
		private string formatString(object d, int? length = null) {
			if(d == null) {
				return StringEncloser + StringEncloser;
			}
			string sVal = d.ToString();
			// Text longer than the column size is cut to that size; single quotes are then
			// doubled so the value stays one literal.
			if(length.HasValue && sVal.Length > length.Value) {
				sVal = sVal.Substring(0, length.Value);
			}
			return StringEncloser + sVal.Replace(StringEncloser, StringEncloser + StringEncloser) + StringEncloser;
		}

		/// <summary>
		/// A string that parses is returned unchanged and one that does not becomes 0; for example,
		/// "12.5" gives 12.5 and "abc" gives 0.
		/// </summary>
		private string formatNumber(object d) {
			if(d == null) {
				return "0";
			}
			if(d is string) {
				double number;
				if(!double.TryParse((string)d, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) {
					return "0";
				}
			}
			// Non-string values are written with ToString in the invariant culture.
			return Convert.ToString(d, CultureInfo.InvariantCulture);
		}

		private string formatDate(object d) {
			// Unparseable or other-typed values fall back to 1900-01-01; a failed TryParse is
			// reset to that date.
			DateTime date = new DateTime(1900, 1, 1);
			if(d is string) {
				if(!DateTime.TryParse(d.ToString(), out date)) {
					date = new DateTime(1900, 1, 1);
				}
			}
			else if(d is DateTime) {
				date = (DateTime)d;
			}
			if(d is DateTime?) {
				DateTime? dt = (DateTime?)d;
				if(dt.HasValue) {
					date = dt.Value;
				}
			}
			// The pattern includes milliseconds and uses the invariant culture, so the separators
			// do not depend on the machine's settings.
			return DateEncloser + date.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + DateEncloser;
		}

		/// <summary>
		/// A string is trimmed, upper-cased and matched against TRUE, T, Y, YES and 1. Other
		/// strings and any other type, such as long or double, give 0.
		/// </summary>
		private string formatBoolField(object value) {
			bool isValid = false;
			if(value is bool) {
				if((bool)value) {
					isValid = true;
				}
			}
			else if(value is string) {
				string sVal = value.ToString().ToUpper().Trim();
				if(sVal == @"TRUE" || sVal == @"T" || sVal == @"Y" || sVal == @"YES" || sVal == @"1") {
					isValid = true;
				}
			}
			else if(value is int) {
				if((int)value > 0) {
					isValid = true;
				}
			}
			if(isValid) {
				return @"1";
			}
			else {
				return @"0";
			}
		}
	}
}
