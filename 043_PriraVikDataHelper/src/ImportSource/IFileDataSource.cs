/*
 * Defines the common contract of the delimited, fixed-width and Excel importers. They load all
 * rows or a capped number into a DataTable, load rows matching one column value, or pass rows one
 * at a time through RowRead. Of these importers, only the delimited one reports
 * ParseByLinesAvailable as true.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace PriraVik.DataHelper.ImportSource
{
    /// <summary>
    /// When implemented, defines a way to Load a file directly into a datatable using open Sql Connections and access to the URI or LOCAL disk data. 
    /// </summary>
    public interface IFileDataSource
    {
        event EventHandler<RowReadEventArgs> RowRead; 

        DataTable Load(int? MaxRows = null);

        /// <summary>
        /// The arguments are the value first, then the column name.
        /// </summary>
        DataTable LoadRows(string value, string column); 

        void LoadByLine();

        IFileSettings FileSettings { get; set; }
        string FileName { get; set; }
        bool ParseByLinesAvailable { get; }

        /// <summary>
        /// Pull a distinct list column names for this data source
        /// </summary>
        /// <returns>list of strings representing the column names</returns>
        List<string> ColumnNames { get; }

        /// <summary>
        /// Test to ensure the file is found.
        /// </summary>
        bool FileFound(); 

    }
}
