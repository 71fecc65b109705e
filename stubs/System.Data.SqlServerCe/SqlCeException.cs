// Stand-in for SQL Server Compact's SqlCeException, SqlCeErrorCollection and SqlCeError, written
// from the program's callers: a database error, raised by the other stand-in classes when SQLite
// reports one, with its errors listed in Errors.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    [Serializable]
    public class SqlCeException : DbException
    {
        public SqlCeException(string message) : this(message, null, 0) { }

        public SqlCeException(string message, Exception innerException, int nativeError) : base(message, innerException)
        {
            NativeError = nativeError;
            Errors = new SqlCeErrorCollection(new SqlCeError(message, nativeError));
        }

        public int NativeError { get; }

        public SqlCeErrorCollection Errors { get; }

        internal static void Run(Action action)
        {
            Run(() => { action(); return 0; });
        }

        /// <summary>Runs a call into SQLite, raising the errors it reports as SqlCeException.</summary>
        internal static T Run<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (SQLiteException ex)
            {
                throw new SqlCeException(ex.Message, ex, ex.ErrorCode);
            }
        }
    }

    [Serializable]
    public sealed class SqlCeErrorCollection : IEnumerable<SqlCeError>
    {
        private readonly List<SqlCeError> _errors;

        internal SqlCeErrorCollection(params SqlCeError[] errors)
        {
            _errors = new List<SqlCeError>(errors);
        }

        public int Count => _errors.Count;

        public SqlCeError this[int index] => _errors[index];

        public IEnumerator<SqlCeError> GetEnumerator() => _errors.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    [Serializable]
    public sealed class SqlCeError
    {
        internal SqlCeError(string message, int nativeError)
        {
            Message = message;
            NativeError = nativeError;
        }

        public string Message { get; }

        public int NativeError { get; }

        public override string ToString() => "SqlCeError: " + Message;
    }
}
