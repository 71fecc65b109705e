/*
 * Plain holder for one table's name, catalog, type and schema, each backed by a private field with
 * no validation or change notification. The constructor sets every property to an empty string, so
 * a fresh instance never returns null, though the setters still accept null.
 */
using System;

namespace PriraVik.Desktop.Import.ExcelOLEDB.Models
{
    public class DatabaseTable
    {
        #region -------------------------- Member Variables --------------------------

        private string _Name;
        private string _Catalog;
        private string _Type;
        private string _Schema;

        #endregion

        #region ---------------------------- Properties ------------------------------

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Catalog
        {
            get { return _Catalog; }
            set { _Catalog = value; }
        }

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public string Schema
        {
            get { return _Schema; }
            set { _Schema = value; }
        }

        #endregion

        #region --------------------------- Constructors  ----------------------------

        public DatabaseTable()
        {
            Name = "";
            Catalog = "";
            Type = "";
            Schema = "";
        }

        #endregion
    }
}
