/*
 * Groups the descriptions of five operations (list, insert, update, delete and purge), each a
 * MethodParameters with a method name and its arguments. Every slot is null until a caller sets
 * it, so readers must check before use. The flag for retaining primary and foreign keys starts
 * false.
 */
namespace PriraVik.Desktop.BackupRestore
{
    public class DatabaseMethods
    {
        private MethodParameters _getList;
        private MethodParameters _insert;
        private MethodParameters _update;
        private MethodParameters _delete;
        private MethodParameters _purge;

        public MethodParameters GetList
        {
            get { return _getList; }
            set { _getList = value; }
        }

        public MethodParameters Insert
        {
            get { return _insert; }
            set { _insert = value; }
        }

        public MethodParameters Update
        {
            get { return _update; }
            set { _update = value; }
        }

        public MethodParameters Delete
        {
            get { return _delete; }
            set { _delete = value; }
        }

        public MethodParameters Purge
        {
            get { return _purge; }
            set { _purge = value; }
        }
        
        private bool _retainPrimaryForeignKeys = false;
        public bool RetainPrimaryForeignKeys
        {
            get { return _retainPrimaryForeignKeys; }
            set { _retainPrimaryForeignKeys = value; }
        }
    }
}
