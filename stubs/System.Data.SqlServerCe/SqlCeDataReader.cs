// Stand-in for SQL Server Compact's SqlCeDataReader, written from the program's callers: the rows
// of a SqlCeCommand, read from SQLite. A datetime column that holds text SQLite cannot read as a
// date (the program writes DateTime.ToString() into such columns) is parsed as the local culture
// writes dates, as SQL Server Compact would have stored it.
using System.Collections;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataReader : DbDataReader
    {
        private readonly SQLiteDataReader _inner;

        internal SqlCeDataReader(SQLiteDataReader inner)
        {
            _inner = inner;
        }

        public override object this[int ordinal] => GetValue(ordinal);

        public override object this[string name] => GetValue(GetOrdinal(name));

        public override int Depth => _inner.Depth;

        public override int FieldCount => _inner.FieldCount;

        public override bool HasRows => _inner.HasRows;

        public override bool IsClosed => _inner.IsClosed;

        public override int RecordsAffected => _inner.RecordsAffected;

        public override int VisibleFieldCount => _inner.VisibleFieldCount;

        public override bool Read() => SqlCeException.Run(() => _inner.Read());

        public override bool NextResult() => SqlCeException.Run(() => _inner.NextResult());

        /// <summary>
        /// SQL Server Compact lets a reader be closed after its connection (050's GetTables closes
        /// the connection first); SQLite's reader then throws, with nothing left to release.
        /// </summary>
        public override void Close()
        {
            try
            {
                _inner.Close();
            }
            catch (InvalidOperationException)
            {
            }
        }

        public override DataTable GetSchemaTable() => SqlCeException.Run(() => _inner.GetSchemaTable());

        public override string GetName(int ordinal) => _inner.GetName(ordinal);

        public override int GetOrdinal(string name) => _inner.GetOrdinal(name);

        public override string GetDataTypeName(int ordinal) => _inner.GetDataTypeName(ordinal);

        public override Type GetFieldType(int ordinal) => _inner.GetFieldType(ordinal);

        public override bool IsDBNull(int ordinal) => _inner.IsDBNull(ordinal);

        public override object GetValue(int ordinal)
        {
            if (_inner.GetFieldType(ordinal) == typeof(DateTime) && !_inner.IsDBNull(ordinal))
                return GetDateTime(ordinal);
            return _inner.GetValue(ordinal);
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++) values[i] = GetValue(i);
            return count;
        }

        public override DateTime GetDateTime(int ordinal)
        {
            try
            {
                return _inner.GetDateTime(ordinal);
            }
            catch (FormatException)
            {
                return DateTime.Parse(_inner.GetString(ordinal), CultureInfo.CurrentCulture);
            }
        }

        public override bool GetBoolean(int ordinal) => _inner.GetBoolean(ordinal);

        public override byte GetByte(int ordinal) => _inner.GetByte(ordinal);

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);

        public override char GetChar(int ordinal) => _inner.GetChar(ordinal);

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);

        public override decimal GetDecimal(int ordinal) => _inner.GetDecimal(ordinal);

        public override double GetDouble(int ordinal) => _inner.GetDouble(ordinal);

        public override float GetFloat(int ordinal) => _inner.GetFloat(ordinal);

        public override Guid GetGuid(int ordinal) => _inner.GetGuid(ordinal);

        public override short GetInt16(int ordinal) => _inner.GetInt16(ordinal);

        public override int GetInt32(int ordinal) => _inner.GetInt32(ordinal);

        public override long GetInt64(int ordinal) => _inner.GetInt64(ordinal);

        public override string GetString(int ordinal) => _inner.GetString(ordinal);

        public override IEnumerator GetEnumerator() => new DbEnumerator(this, true);

        protected override void Dispose(bool disposing)
        {
            if (disposing) _inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
