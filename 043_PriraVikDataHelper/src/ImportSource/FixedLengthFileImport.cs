/*
 * Parses fixed-width text into a DataTable of string columns, reading FileName or else
 * TextToLoadInsteadOfFile. Each line is split into named values by a FixedLengthColumnList built
 * from the line and FileSettings. This class reads the optional header line and takes each data
 * line's values in dictionary order. It raises RowRead per kept line during Load and stops at the
 * first line that yields no values. Repeated header names get numeric suffixes, and extra ColumnN
 * columns cover lines wider than the header.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Data.OleDb; 

namespace PriraVik.DataHelper.ImportSource
{
    public class FixedLengthFileImport : IFileDataSource 
    {
        private string _fileName;

        public event EventHandler<RowReadEventArgs> RowRead;

        /// <summary>
        /// Read as UTF-8 text when FileName is blank or names no existing file.
        /// </summary>
        public string TextToLoadInsteadOfFile
        {
            get { return _SampleText; }
            set { _SampleText = value; } 
        }

        /// <summary>
        /// Starts with ColumnHeaders true, replacing the false default of FixedLengthFileSettings,
        /// and with an empty Fields list.
        /// </summary>
        public FixedLengthFileImport()
        {            
            _fileName = "";
            _SampleText = "";
            FileSettings = new FixedLengthFileSettings() 
            { 
                ColumnHeaders = true, 
            }; 
        }
        

        public DataTable Load(int? MaxRows = null)
        {
            return Load(MaxRows, false, "", "");
        }

        public DataTable LoadRows(string value, string column)
        {
            return Load(null, true, column, value);
        }

        private string _SampleText;  

        /// <summary>
        /// The stream is opened before the try block, so an error opening the file propagates
        /// without the "Error loading text file" prefix.
        /// </summary>
        private DataTable Load(int? MaxRows = null, bool searchOnColumn=false, string column="", string value="" )
        {
            DataTable dTable = new DataTable();

            Stream dataStream;
            if (FileName == null || FileName.Trim() == "" || !File.Exists(FileName) )
            {
                if (_SampleText == null)
                {
                    _SampleText = "";
                }
                dataStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(_SampleText));
            }
            else
            {
                dataStream = new FileStream(FileName,FileMode.Open, FileAccess.Read);
            }
            
            // read in the data            
            try
            {
                // Stays 0 without a header line; otherwise it comes from the header list's
                // LastReadRow. It is subtracted when counting rows against MaxRows and when
                // setting RowIndex.
                int lastHeaderRow = 0; 

                using (StreamReader reader = new StreamReader(dataStream)) 
                {
                    if (reader.EndOfStream)
                    {
                        Exception Ex = new Exception("Error loading text file: file returned an End Of Stream before any reading could occur.");
                        throw Ex;
                    }
                    
                    int lastColumnReadCount = 0;         
                    List<string> columns = new List<string>();
                    if (FileSettings.ColumnHeaders)
                    {
                        string column_line = reader.ReadLine();
                        // The header line is parsed with the same settings as data lines. Column
                        // names come from each header's weColumnName, trimmed.
                        FixedLengthColumnList headers = new FixedLengthColumnList(column_line, FileSettings);

                        lastColumnReadCount = headers.Headers.Count;
                        foreach (FixedLengthHeader ci in headers.Headers)
                        {
                            columns.Add(ci.weColumnName.Trim());
                        }
                        lastHeaderRow = headers.LastReadRow;
                    }

                    List<string[]> newRows = new List<string[]>();

                    // Starts at 1 and is incremented after each kept line, so BatchContinue sees 1
                    // for the first data line.
                    int row_count = 1;
                    int containedRows = row_count;
                    int subtractValue = MaxRows.HasValue && MaxRows.Value > 0 ? 0 : 1; 
                    // With MaxRows 2 and lastHeaderRow 0, row_count values 1 and 2 pass and 3
                    // fails, so two lines are read. A null MaxRows reads to the end of input.
                    while ( !reader.EndOfStream && BatchContinue(row_count-lastHeaderRow, MaxRows) ) 
                    {
                        string newLine = reader.ReadLine();
                        List<string> columnValues = new List<string>();

                        FixedLengthColumnList columnRowList = new FixedLengthColumnList(newLine, FileSettings);
                        Dictionary<string, string> allRows = columnRowList.Rows;

                        // A line yielding no values ends the whole read, so no later line is
                        // reached.
                        if ( columnRowList.Rows.Count == 0 )
                        {
                            break;  
                        }

                        // Values are taken in dictionary enumeration order and placed into columns
                        // by position. That order must match the header order for fields to land
                        // under the right names.
                        foreach (string key in allRows.Keys)
                        {
                            columnValues.Add(allRows[key]);  
                        }
                        
                        if ( columnValues != null )
                        {
                            // Tracks the widest line so enough columns exist when the table is
                            // built.
                            if ( columnRowList.Rows.Count > lastColumnReadCount )
                                lastColumnReadCount = columnRowList.Rows.Count;
                            newRows.Add(columnValues.ToArray()); 
                            containedRows = row_count;

                            row_count++;

                            // Unlike the delimited Load, this Load raises RowRead for each kept
                            // line. The line is already stored, and a handler that clears
                            // ContinueReading ends reading after it.
                            if ( this.RowRead != null )
                            {
                                RowReadEventArgs args = new RowReadEventArgs();
                                args.ContinueReading = true;
                                args.Line =newLine;

                                foreach ( FixedLengthHeader fh in columnRowList.Headers )
                                {
                                    // RowValues gets each header's ColumnName with a null value.
                                    // FieldValues gets the values looked up by weColumnName, in
                                    // header order.
                                    args.RowValues.Add( fh.ColumnName, null );
                                    args.FieldValues.Add( columnRowList.Rows[fh.weColumnName] );  
                                }
                                args.RowIndex = row_count - lastHeaderRow;
                                this.RowRead(new object(), args);
                                if ( !args.ContinueReading )
                                    break; 
                            }

                        }
                    }

                    reader.Close();
                    reader.Dispose();

                    List<DuplicateColumns> duplicates = new List<DuplicateColumns>();

                    Dictionary<string, string> allRows2 = new Dictionary<string, string>();

                    // Headers a, a become columns a and a2, the same scheme as the delimited
                    // importer.
                    foreach (string col in columns)
                    {
                        if ( duplicates.Where(k => k.ColumnName == col).Count() > 0 )
                        {
                            string newColName = "col";
                            // see if we've already seen this column name, if so add count 
                            foreach (DuplicateColumns c in duplicates)
                            {
                                if ( c.ColumnName == col)
                                {
                                    c.Count++;
                                    newColName = c.ColumnName + c.Count.ToString(); 
                                }
                            }
                            allRows2.Add(newColName, null);    
                            dTable.Columns.Add(newColName);
                        }
                        else
                        {
                            dTable.Columns.Add(col);
                            duplicates.Add(new DuplicateColumns(col));
                        }
                    }

                    // Generated names start at the current count with no adjustment. With no
                    // header line and lines of 3 values, the columns are Column0, Column1 and
                    // Column2.
                    int curDataColumnCount = dTable.Columns.Count; 
                    // ColumnCount will be calculate while reading file
                    while (dTable.Columns.Count < lastColumnReadCount)
                    {
                        string n  = "Column" + curDataColumnCount.ToString(); 
                        dTable.Columns.Add(n);
                        curDataColumnCount++; 
                    }

                    // Lines shorter than the column count leave their trailing cells at the column
                    // default.
                    foreach (string[] row_read in newRows)
                    {
                        dTable.Rows.Add(row_read);
                    }
                }
            }
            catch (Exception Ex)
            {
                Exception newEx = new Exception("Error loading text file: " + Ex.Message.ToString());
                throw newEx; 
            }

            if ( dataStream != null )
            {
                dataStream.Close();
                dataStream.Dispose();
                dataStream = null; 
            }

            return dTable;
        }

        public void LoadByLine()
        {           
            
        }        

        // Implements 
        public List<string> ColumnNames
        {
            get
            {
                List<string> ret = new List<string>();

                // Returns an empty list unless the file exists; otherwise the names come from
                // Load(300). That Load raises RowRead, so reading this property triggers handlers
                // for each line it reads.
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
                throw new Exception("FileName name has not been populated, please populate the file name and try again.");
            }
            if ( File.Exists(this._fileName) )
            {
                return true;
            }
            else
            {
                throw new Exception("The file `" + this._fileName + "` was not found or is inaccessible.");  
            }
        }

        /// <summary>
        /// Accepts any IFileSettings and passes it unchanged to FixedLengthColumnList.
        /// </summary>
        public IFileSettings FileSettings { get; set; }
        public string FileName { get { return _fileName; } set { _fileName = value; } }

        public bool ParseByLinesAvailable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when MaxRows is null or row_count is at most MaxRows, and false once
        /// row_count exceeds it.
        /// </summary>
        private bool BatchContinue (int row_count, int? MaxRows)
        {
            bool continue_reading = true; 
            if (MaxRows.HasValue && row_count > MaxRows  )
            {
                continue_reading = false; 
            }
            else if ( MaxRows.HasValue && row_count <= MaxRows)
            {
                continue_reading = true; 
            }

            return continue_reading; 
        }
    }




}
