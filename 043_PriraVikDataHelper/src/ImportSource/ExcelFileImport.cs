/*
 * Reads one worksheet of an Excel workbook through OLE DB into a DataTable. Load and LoadRows
 * share a private loader. It queries the sheet named in ExcelFileSettings, optionally filtered on
 * one column by a parameter, and fills an intermediate table. It then copies rows into the
 * returned table, raising RowRead for each so a handler can stop early. LoadByLine runs the
 * unfiltered query and raises RowRead per row without keeping rows. ExcelHelper supplies the
 * connection string for the settings' Version.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;

using System.Data.Odbc;
using System.Data.OleDb;
using System.IO;


namespace PriraVik.DataHelper.ImportSource
{
    public class ExcelFileImport : IFileDataSource 
    {
               
        private string _fileName;
        private ExcelFileSettings _FileSettings;
        public event EventHandler<RowReadEventArgs> RowRead;

        public ExcelFileImport ()
        {            
            _fileName = "";
            _FileSettings = new ExcelFileSettings();             
        }

        public DataTable Load(int? MaxRows = null)
        {
            return Load(MaxRows, false, "", "");
        }
        public DataTable LoadRows(string value, string column)
        {
            return Load(null, true, column, value);
        }

        /// <summary>
        /// The query text is built before the try block so the error message can include it.
        /// </summary>
        private DataTable Load(int? MaxRows = null, bool seachOnColum = false, string column = "", string value="")
        {
            DataTable dTable = new DataTable();
            DataTable newDT = new DataTable(); 

            // Apostrophes are removed from the sheet name, which is wrapped in backticks.
            // WorkSheetName defaults to empty, so it must be set before loading.
            string sql_filter = "SELECT * FROM `" + _FileSettings.WorkSheetName.Replace("'","") + "`";
            if (seachOnColum)
            {
                // Backticks are stripped so the column stays one quoted identifier. The name must
                // be the one the provider reports, not a ColumnN name this method assigns when
                // ColumnHeaders is false.
                string filter = " WHERE `" + (column ?? "").Replace("`", "") + "` = ?"; 
                sql_filter = sql_filter + filter;
            }

            // read in the data            
            try
            {
                string connection_string = ExcelHelper.GetConnectionString(FileName, _FileSettings.Version);
                OleDbConnection cnn = new OleDbConnection(connection_string);
                cnn.Open();
                OleDbDataAdapter sa = new OleDbDataAdapter(sql_filter, cnn);
                if (seachOnColum)
                {
                    // The search value is bound as a positional OLE DB parameter instead of being
                    // placed in the SQL text. A null value becomes an empty string.
                    sa.SelectCommand.Parameters.AddWithValue("?", value ?? "");
                }
                // Fill reads every row of the sheet, or every match, before MaxRows applies;
                // MaxRows only limits the copy below.
                sa.Fill(dTable);
                cnn.Close();

                // The provider's column names are kept, trimmed.
                if (_FileSettings.ColumnHeaders)
                {
                    foreach (DataColumn c in dTable.Columns)
                    {
                        newDT.Columns.Add(c.ColumnName.Trim());
                    }
                }
                else
                {
                    // Columns become Column1 to ColumnN, and the names the provider reported are
                    // put back as the first data row. Under the HDR=Yes connection string, those
                    // names come from the sheet's first row.
                    for (int i = 0; i < dTable.Columns.Count; i++)
                    {
                        int colIdx = i + 1;
                        newDT.Columns.Add("Column" + colIdx.ToString());
                    }
                    List<string> vals = new List<string>();
                    foreach (DataColumn c in dTable.Columns)
                    {
                        vals.Add(c.ColumnName);
                    }
                    DataRow row = newDT.Rows.Add(vals.ToArray());
                    // RowIndex is not set for this recovered header row, so it reads 0, while data
                    // rows start at 1.
                    RowReadEventArgs args = new RowReadEventArgs();
                    args.Line = "";
                    args.ContinueReading = true;
                    args.Row = row;

                    if (this.RowRead != null)
                    {
                        RowRead(new object(), args);
                    }
                }

                // Values are copied as objects, keeping the provider's types. RowRead is raised
                // after each copy with a 1-based RowIndex. A handler that clears ContinueReading
                // stops the copy, with that row already kept.
                int curRow = 0;
                bool readMore = true;
                while (curRow < dTable.Rows.Count && readMore != false)
                {
                    List<object>items1 = new List<object>();
                    for (int curCol = 0; curCol < dTable.Columns.Count; curCol++)
                    {
                        items1.Add(dTable.Rows[curRow][curCol]);
                    }

                    DataRow dRow = newDT.Rows.Add(items1.ToArray());
                    curRow++;

                    RowReadEventArgs args = new RowReadEventArgs();
                    args.Line = "";
                    args.ContinueReading = true;
                    args.Row = dRow;
                    args.RowIndex = curRow;

                    if (this.RowRead != null)
                    {
                        RowRead(new object(), args);
                    }
                    readMore = args.ContinueReading;

                    // The cap counts rows in newDT, including the recovered header row when
                    // ColumnHeaders is false. With MaxRows 3, that gives the header row plus 2
                    // data rows.
                    if (MaxRows.HasValue)
                    {
                        if (newDT.Rows.Count >= MaxRows.Value)
                        {
                            readMore = false;
                        }
                    }
                }



                // Double quotes and parentheses are stripped from every column name, so Total
                // (USD) becomes Total USD.
                foreach (DataColumn d in newDT.Columns)
                {
                    d.ColumnName = d.ColumnName.Replace("\"","").Replace("(","").Replace(")","");
                }
            }
            catch (Exception Ex)
            {
                // The wrapped message ends with the SQL text, which shows the sheet and column
                // that were queried.
                Exception newEx = new Exception("Error reading XLS document: " + Ex.Message.ToString() + "\n\n" + sql_filter);
                throw newEx; 
            }

            return newDT;
        }

        /// <summary>
        /// Runs the unfiltered sheet query, then hands each row to RowRead without keeping it.
        /// MaxRows does not apply here, and fTable supplies only the schema, holding at most one
        /// row at a time.
        /// </summary>
        public void LoadByLine()
        {
            DataTable dTable = new DataTable(); 
            DataTable fTable = new DataTable();
            string sql_filter = "SELECT * FROM `" + _FileSettings.WorkSheetName.Replace("'", "") + "`";
            
            // read in the data            
            try
            {
                string connection_string = ExcelHelper.GetConnectionString(FileName, _FileSettings.Version);
                OleDbConnection cnn = new OleDbConnection(connection_string);
                cnn.Open();
                OleDbDataAdapter sa = new OleDbDataAdapter(sql_filter, cnn);
                sa.Fill(dTable);                
                cnn.Close();

                if (_FileSettings.ColumnHeaders)
                {
                    foreach (DataColumn c in dTable.Columns)
                    { 
                        fTable.Columns.Add(c.ColumnName);
                    }
                }
                else
                {
                    for (int i=0;i<dTable.Columns.Count;i++)
                    {
                        int colIdx = i + 1;
                        fTable.Columns.Add("Column" + colIdx.ToString());
                    }
                    List<string> vals = new List<string>();
                    foreach (DataColumn c in dTable.Columns)
                    {
                        vals.Add(c.ColumnName);
                    }
                    DataRow row = fTable.Rows.Add(vals.ToArray());
                    RowReadEventArgs args = new RowReadEventArgs();
                    args.Line = "";
                    args.ContinueReading = true;
                    args.Row = row;

                    if (this.RowRead != null)
                    {
                        RowRead(new object(), args);
                    }
                }
                // Removes the recovered header row added above, so data rows start in an empty
                // table.
                fTable.Rows.Clear();
                int curRow = 0;
                bool readMore = true; 
                while (curRow < dTable.Rows.Count && readMore != false )
                {
                    List<object>items1 = new List<object>();
                    for (int curCol=0;curCol<dTable.Columns.Count;curCol++)
                    {
                        items1.Add(dTable.Rows[curRow][curCol]);
                    }

                    DataRow dRow = fTable.Rows.Add(items1.ToArray());
                    curRow++;

                    RowReadEventArgs args = new RowReadEventArgs();
                    args.Line = "";
                    args.ContinueReading = true;
                    args.Row = dRow;
                    
                    if (this.RowRead != null)
                    {
                        RowRead(new object(), args);                     
                    }
                    readMore = args.ContinueReading;  
                    // The row is removed as soon as the handler returns, so handlers must copy any
                    // values they need during the event.
                    fTable.Rows.Clear();
                }


                foreach (DataColumn d in fTable.Columns)
                {
                    d.ColumnName = d.ColumnName.Replace("\"", "").Replace("(", "").Replace(")", "");
                }
            }
            catch (Exception Ex)
            {
                Exception newEx = new Exception("Error reading XLS document: " + Ex.Message.ToString() + "\n\n" + sql_filter);
                throw newEx; 
            }
        }

        // Implements 
        public List<string> ColumnNames
        {
            get
            {    
                List<string> ret = new List<string>();

                // Returns an empty list unless the file exists. Otherwise the names come from
                // Load(300), so they follow the ColumnHeaders choice and the quote and parenthesis
                // stripping.
                if (_fileName != null && File.Exists(_fileName))
                {
                    using (StreamReader reader = new StreamReader(FileName))
                    {
                        if (!reader.EndOfStream)
                        {
                            DataTable dt = Load(300);
                            foreach (DataColumn dc in dt.Columns)
                            {
                                ret.Add(dc.ColumnName);
                            }
                        }
                    }
                }
                return ret;
            }
        } // Implements 

        /// <summary>
        /// Never returns false: a blank name or a missing file throws.
        /// </summary>
        public bool FileFound()
        {
            if (this._fileName == null || this._fileName == "")
            {
                throw new Exception("File name has not been populated, please populate the file name and try again.");
            }
            if (File.Exists(this._fileName))
            {
                return true;
            }
            else
            {
                throw new Exception("The file `" + this._fileName + "` was not found or is inaccessible.");
            }
        }

        public IFileSettings FileSettings
        {
            get
            {
                return _FileSettings;
            }
            set
            {
                // Only ExcelFileSettings is accepted; any other IFileSettings throws.
                if (value is ExcelFileSettings)
                {
                    _FileSettings = (ExcelFileSettings)value;
                }
                else
                {
                    throw new Exception("File settings must be delimited file settings.");
                }
            }
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }

        public bool ParseByLinesAvailable
        {
            get
            {
                return false;
            }
        }

    }




}
