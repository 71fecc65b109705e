using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.DataHelper.ImportSource
{
    /// <summary>
    /// Common contract for file-based import sources. Per its summary, ColumnNames depends on both
    /// FileSettings and FileName.
    /// </summary>
    public interface IFileDataSource
    {
        IFileSettings FileSettings { get; set; }
        string FileName { get; set; }

        /// <summary>
        /// Loads the entire file at once
        /// </summary>
        DataTable Load(int? MaxRows = null);
        /// <summary>
        /// Special case when working with larger files, load column headers and one row of data so that the data can be shaped before bringing the entire file in
        /// </summary>
        void LoadByLine();
        /// <summary>
        /// Event used to notify the calling class how many rows have been read when loading a file
        /// </summary>
        event EventHandler<RowReadEventArgs> RowRead;

        /// <summary>
        /// This method is to allow return of an empty string if there is no data to display
        /// </summary>
        /// <param name="value"></param>
        /// <param name="Column"></param>
        /// <returns></returns>
        DataTable LoadRows(string value, string Column);

        /// <summary>
        /// Returns a list of all the columns in the datasource based on the settings and file selected
        /// </summary>
        List<string> ColumnNames { get; }

        /// <summary>
        /// Helps to determine input types and options availablefor these types
        /// </summary>
        bool ParseByLinesAvailable { get; }
    }
}
