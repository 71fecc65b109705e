/*
 * Contract for a file reader that loads whole tables, optionally capped by MaxRows, or streams
 * rows through the RowRead event.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace PriraVik.Client.Infrastructure.DataSource
{
    public interface IFileDataSource
    {

        bool ParseByLinesAvailable { get; }
        DataTable Load(int? MaxRows = null);
        void LoadByLine();

        DataTable LoadRows(string value, string Column);
        event EventHandler<RowReadEventArgs> RowRead;
        IFileSettings FileSettings { get; set; }
        string FileName { get; set; }
        List<string> ColumnNames { get; }
    }
}
