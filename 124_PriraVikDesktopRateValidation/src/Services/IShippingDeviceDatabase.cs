/*
 * Contract for the shipping device database: list tables and a table's columns, read a column by
 * SQL, and run SQL on the Active or Archive database.
 */
using System.Collections.Generic;
using System.Data;

namespace PriraVik.Desktop.RateValidation.Services
{
    public enum ShippingDatabaseType
    {
        Active,
        Archive
    }

    public interface iPriraVikShippingDeviceDatabase
    {
        List<string> GetTables();
        DataTable ExecuteSQL(string sql, ShippingDatabaseType t);

        List<string> GetColumnsFromTable(string TableName);

        List<string> GetColumn(string sql);


    }
}
