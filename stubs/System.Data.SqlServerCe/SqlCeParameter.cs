// Stand-in for SQL Server Compact's SqlCeParameter and SqlCeParameterCollection, written from
// the program's callers (Parameters.AddWithValue, Parameters["@name"].Value, and the parameters
// that Entity Framework sets): each parameter is bound to the SQLite command that runs the text.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeParameter : DbParameter
    {
        public SqlCeParameter() : this(new SQLiteParameter()) { }

        public SqlCeParameter(string parameterName, object value) : this(new SQLiteParameter(parameterName, value)) { }

        internal SqlCeParameter(SQLiteParameter inner)
        {
            Inner = inner;
        }

        internal SQLiteParameter Inner { get; }

        public override DbType DbType { get => Inner.DbType; set => Inner.DbType = value; }

        public override ParameterDirection Direction { get => Inner.Direction; set => Inner.Direction = value; }

        public override bool IsNullable { get => Inner.IsNullable; set => Inner.IsNullable = value; }

        public override string ParameterName { get => Inner.ParameterName; set => Inner.ParameterName = value; }

        public override int Size { get => Inner.Size; set => Inner.Size = value; }

        public override string SourceColumn { get => Inner.SourceColumn; set => Inner.SourceColumn = value; }

        public override bool SourceColumnNullMapping { get => Inner.SourceColumnNullMapping; set => Inner.SourceColumnNullMapping = value; }

        public override DataRowVersion SourceVersion { get => Inner.SourceVersion; set => Inner.SourceVersion = value; }

        public override object Value { get => Inner.Value; set => Inner.Value = value; }

        public override void ResetDbType() => Inner.ResetDbType();
    }

    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> _items = new List<SqlCeParameter>();
        private readonly SQLiteParameterCollection _inner;

        internal SqlCeParameterCollection(SQLiteParameterCollection inner)
        {
            _inner = inner;
            foreach (SQLiteParameter p in inner) _items.Add(new SqlCeParameter(p));
        }

        public new SqlCeParameter this[int index] => _items[index];

        public new SqlCeParameter this[string parameterName] => _items[IndexOf(parameterName)];

        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            var p = new SqlCeParameter(parameterName, value);
            Add(p);
            return p;
        }

        public override int Count => _items.Count;

        public override object SyncRoot => ((ICollection)_items).SyncRoot;

        public override int Add(object value)
        {
            var p = (SqlCeParameter)value;
            _inner.Add(p.Inner);
            _items.Add(p);
            return _items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object v in values) Add(v);
        }

        public override void Clear()
        {
            _inner.Clear();
            _items.Clear();
        }

        public override bool Contains(object value) => _items.Contains(value as SqlCeParameter);

        public override bool Contains(string value) => IndexOf(value) >= 0;

        public override void CopyTo(Array array, int index) => ((ICollection)_items).CopyTo(array, index);

        public override IEnumerator GetEnumerator() => _items.GetEnumerator();

        public override int IndexOf(object value) => _items.IndexOf(value as SqlCeParameter);

        public override int IndexOf(string parameterName)
        {
            return _items.FindIndex(p => string.Equals(Bare(p.ParameterName), Bare(parameterName), StringComparison.OrdinalIgnoreCase));
        }

        private static string Bare(string name) => (name ?? "").TrimStart('@', ':', '$');

        public override void Insert(int index, object value)
        {
            var p = (SqlCeParameter)value;
            _inner.Insert(index, p.Inner);
            _items.Insert(index, p);
        }

        public override void Remove(object value) => RemoveAt(IndexOf(value));

        public override void RemoveAt(int index)
        {
            _inner.RemoveAt(index);
            _items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName) => RemoveAt(IndexOf(parameterName));

        protected override DbParameter GetParameter(int index) => _items[index];

        protected override DbParameter GetParameter(string parameterName) => this[parameterName];

        protected override void SetParameter(int index, DbParameter value)
        {
            var p = (SqlCeParameter)value;
            _inner[index] = p.Inner;
            _items[index] = p;
        }

        protected override void SetParameter(string parameterName, DbParameter value) => SetParameter(IndexOf(parameterName), value);
    }
}
