/*
 * Contracts for file-based import sources: loading every row or up to MaxRows into a DataTable,
 * reading line by line with RowRead raised, loading rows by a value and column name, and
 * per-source settings.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace PriraVik.DataHelper.ImportSource
{
    public interface IFileDataSource
    {
        event EventHandler<RowReadEventArgs> RowRead;
        DataTable Load(int? MaxRows = null);
        void LoadByLine();
        DataTable LoadRows(string value, string Column);
        
        IFileSettings FileSettings { get;  set;   }
        string FileName { get;  set;  }
        List<string> ColumnNames { get; }
        bool ParseByLinesAvailable { get;  }

    }

    public interface IFileSettings
    {
        bool ColumnHeaders { get; set; }
    }
}
