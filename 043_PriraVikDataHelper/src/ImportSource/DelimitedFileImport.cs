/*
 * Parses delimited text into a DataTable of string columns. The text comes from FileName when it
 * names an existing file, and otherwise from TextToLoadInsteadOfFile. Load and LoadRows share one
 * private parser: it reads an optional header line, splits each later line on
 * qualifier+delimiter+qualifier, strips qualifiers and trims fields. It then keeps every row, or
 * only the rows whose chosen column matches a value. Repeated header names get numeric suffixes,
 * and extra ColumnN columns cover rows wider than the header. LoadByLine reads the file line by
 * line, raising RowRead with a one-row table per line. ColumnNames runs a capped Load.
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
    public class DelimitedFileImport : IFileDataSource 
    {
        /// <summary>
        /// Load falls back to TextToLoadInsteadOfFile when this is blank or names no existing file.
        /// LoadByLine and ColumnNames use only the file.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// Shared by every load. Load rewrites its Delimiter from TAB to a real tab character in
        /// place, so the change persists and shows through FileSettings.
        /// </summary>
        private DelimitedFileSettings _FileSettings;
        /// <summary>
        /// In this class it is raised only by LoadByLine, once per data line.
        /// </summary>
        public event EventHandler<RowReadEventArgs> RowRead;

        /// <summary>
        /// Read as UTF-8 text when no existing file is named. Load turns null into an empty string,
        /// which then fails with the end-of-stream error.
        /// </summary>
        public string TextToLoadInsteadOfFile
        {
            get { return _SampleText; }
            set { _SampleText = value; }
        }

        /// <summary>
        /// Sets a header line, a comma delimiter and a backtick qualifier. These replace the empty
        /// delimiter and qualifier that DelimitedFileSettings starts with.
        /// </summary>
        public DelimitedFileImport()
        {            
            _fileName = "";
            _SampleText = "";
            _FileSettings = new DelimitedFileSettings() 
            { 
                ColumnHeaders = true, 
                Delimiter = ",",
                Qualifier = "`"
            };            
        }
        
        /// <summary>
        /// Keeps every data line, stopping early once MaxRows data lines have been read when
        /// MaxRows has a value.
        /// </summary>
        public DataTable Load(int? MaxRows = null)
        {
            return Load(MaxRows, false, "", "");
        }

        /// <summary>
        /// The arguments are value first, then column. Only rows whose field in that column matches
        /// value, ignoring case and surrounding spaces, are returned, with no row cap.
        /// </summary>
        public DataTable LoadRows(string value, string column)
        {
            return Load(null, true, column, value);
        }

        private string _SampleText;

        /// <summary>
        /// The single parser behind Load and LoadRows. It opens the source, splits the header,
        /// resolves the search column, then splits each data line. Only after reading everything
        /// does it build the columns and copy the kept rows in. Any exception inside is rethrown as
        /// a plain Exception whose message is prefixed with "Error loading text file: ".
        /// </summary>
        private DataTable Load(int? MaxRows = null, bool searchOnColumn=false, string column="", string value="" )
        {
            DataTable dTable = new DataTable();
            // Stays -1 unless the search column is resolved below. While it is -1, LoadRows keeps
            // no rows at all.
            int searchColumnIndex = -1; 

            Stream dataStream;
            
            // read in the data            
            try
            {
                // A blank, missing or nonexistent path silently selects the in-memory text instead
                // of failing.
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

                // Disposing the reader also closes dataStream.
                using (StreamReader reader = new StreamReader(dataStream)) 
                {
                    // An empty source is treated as an error rather than giving an empty table.
                    if (reader.EndOfStream)
                    {
                        Exception Ex = new Exception("Error loading text file: file returned an End Of Stream before any reading could occur.");
                        throw Ex;
                    }

                    // The comparison is made after upper-casing and trimming, so tab or " Tab "
                    // also selects a tab character.
                    if (_FileSettings.Delimiter.ToUpper().Trim() == "TAB")
                    {
                        _FileSettings.Delimiter = "\t";
                    }

                    int ColumnCount = 0;         
                    List<string> columns = new List<string>();
                    // Without a header line, nothing is consumed here, columns stays empty and
                    // ColumnCount starts at 0. Every column then gets a generated ColumnN name.
                    if (_FileSettings.ColumnHeaders)
                    {
                        string column_line = reader.ReadLine();

                        // Only one qualifier at each end of the line is removed; the split below
                        // consumes the inner ones. With qualifier ` and delimiter , the line
                        // `a`,`b` becomes a`,`b, which splits on `,` into a and b.
                        if (_FileSettings.Qualifier != "")
                        {
                            int len = _FileSettings.Qualifier.Length;
                            // A line shorter than the qualifier, such as an empty header line,
                            // makes Substring throw, and the load ends with the wrapped error.
                            if (column_line.Substring(0, len) == _FileSettings.Qualifier)
                                column_line = column_line.Substring(len);
                            int last_idx = column_line.Length - len;
                            string lastCharStr = column_line.Substring(last_idx);
                            if (lastCharStr == _FileSettings.Qualifier)
                                column_line = column_line.Substring(0, last_idx);
                        }

                        // Header names are trimmed only. Unlike data fields, they keep any
                        // qualifier characters left inside them.
                        string[] column_items = column_line.Split(new string[] { _FileSettings.Qualifier + _FileSettings.Delimiter + _FileSettings.Qualifier }, StringSplitOptions.None);
                        ColumnCount = column_items.Length;
                        foreach (string ci in column_items)
                        {
                            columns.Add(ci.Trim());
                        }
                    }

                    // The column is resolved in order. First comes a header match ignoring case
                    // and surrounding spaces; the last matching header wins because the loop never
                    // stops early. Next, "colN" is read as zero-based index N, and then a bare
                    // number is read as the index.
                    if (searchOnColumn && column != null)
                    {
                        int colIndexTryParseSuccess = -2;
                        int colCount = 0; 
                        foreach (string c in columns)
                        {
                            if ( c.ToUpper().Trim() == column.Trim().ToUpper() )
                            {
                                searchColumnIndex = colCount; 
                            }
                            colCount++; 
                        }

                        if ( searchColumnIndex < 0 )
                        {
                            // col2 and 2 both select the third field. A name like Column3 that is
                            // not a header parses as "umn3", fails, and leaves the index at -1.
                            if ( column.ToLower().StartsWith("col") )
                            {
                                var colIndexChars=column.Substring(3);
                                bool indr_success = int.TryParse(colIndexChars, out colIndexTryParseSuccess);

                                if ( indr_success && colIndexTryParseSuccess > -1 )
                                {
                                    searchColumnIndex = colIndexTryParseSuccess;
                                }
                            }
                            else
                            {
                                bool indr_success = int.TryParse(column, out colIndexTryParseSuccess);
                                if ( indr_success && colIndexTryParseSuccess > -1 )
                                {
                                    searchColumnIndex = colIndexTryParseSuccess;
                                }
                            }
                        }
                    }

                    // Kept rows are held as arrays until every line is read, because a later line
                    // may be wider than any earlier one and need more columns.
                    List<string[]> newRows = new List<string[]>();

                    int row_count = 0;
                    bool continue_reading = true; 
                    
                    // Reading ends at end of input or once MaxRows lines have been counted.
                    while ( !reader.EndOfStream && continue_reading != false ) 
                    {
                        string newLine = reader.ReadLine();
                        List<string> items = new List<string>();
                        // pull out all delimited values from a row 
                        if ( _FileSettings.Qualifier != "" && newLine.Length > 0 )
                        {
                            int len = _FileSettings.Qualifier.Length;
                            // Empty lines skip this block and later become a row with one empty
                            // field.
                            if (newLine.Substring(0,len) == _FileSettings.Qualifier )
                                newLine = newLine.Substring(len);
                            int last_idx = newLine.Length - len;
                            string lastCharStr = newLine.Substring(last_idx);
                            if (lastCharStr == _FileSettings.Qualifier )
                                newLine = newLine.Substring(0,last_idx);

                            // Inserts an empty qualified field between adjacent delimiters so the
                            // split still yields an empty field. With ` and , the text a`,,`c
                            // becomes a`,``,`c, which splits into a, an empty string and c. The
                            // step repeats because a run like ,,, still holds ,, after one pass.
                            while ( newLine.Contains( _FileSettings.Delimiter + _FileSettings.Delimiter) )
                            {
                                newLine = newLine.Replace(_FileSettings.Delimiter + _FileSettings.Delimiter, _FileSettings.Delimiter + _FileSettings.Qualifier + _FileSettings.Qualifier + _FileSettings.Delimiter);
                            }
                        }
                        string[] row_items = newLine.Split(new string[]{_FileSettings.Qualifier + _FileSettings.Delimiter + _FileSettings.Qualifier },StringSplitOptions.None );
                        // ColumnCount tracks the widest line seen, including lines a search does
                        // not keep.
                        if ( row_items.Length > ColumnCount )
                            ColumnCount = row_items.Length;  
                        foreach ( string i in row_items )
                        {
                            string i_trimmed = i; 
                            if ( _FileSettings.Qualifier.Length > 0 )
                            {
                                // Removes every remaining qualifier occurrence anywhere in the
                                // field, not just at its ends, before trimming.
                                i_trimmed = i_trimmed.Replace(_FileSettings.Qualifier,"");                                   
                            }
                            i_trimmed = i_trimmed.Trim();
                            items.Add( i_trimmed );
                        }
                        if ( items != null )
                        {
                            if (searchOnColumn)
                            {
                                // Lines with fewer fields than the search index are skipped rather
                                // than causing an error.
                                if (searchColumnIndex >= 0 && searchColumnIndex < items.Count)
                                {
                                    // Both sides are trimmed and upper-cased. value must be
                                    // non-null once a column is resolved.
                                    if (items[searchColumnIndex].ToUpper().Trim() == value.ToUpper().Trim())
                                    {
                                        newRows.Add(items.ToArray());
                                    }
                                }
                            }
                            else
                            {
                                newRows.Add(items.ToArray()); 
                            }
                            // Every data line read is counted, kept or not, so MaxRows limits
                            // lines read, not rows returned.
                            row_count++;
                            if ( MaxRows.HasValue && row_count >= MaxRows ) 
                            {
                                continue_reading = false; 
                            }
                        }
                    }

                    reader.Close();
                    reader.Dispose();

                    List<DuplicateColumns> duplicates = new List<DuplicateColumns>();

                    // Repeated header names get a numeric suffix: headers id, id, id become
                    // columns id, id2, id3. The first occurrence records Count 1, and each repeat
                    // increments it before building its name.
                    foreach (string col in columns)
                    {
                        if ( duplicates.Count(k => k.ColumnName == col ) > 0 )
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
                            dTable.Columns.Add(newColName);
                        }
                        else
                        {
                            dTable.Columns.Add(col);
                            duplicates.Add(new DuplicateColumns(col));
                        }
                    }

                    // Generated names continue from the current column count, using 1 when there
                    // are no headers. With no header line and a widest row of 3 fields, the
                    // columns are Column1, Column2 and Column3.
                    int curDataColumnCount = dTable.Columns.Count; 
                    if (curDataColumnCount == 0)
                    {
                        curDataColumnCount = 1;
                    }
                    // ColumnCount will be calculate while reading file
                    while (dTable.Columns.Count < ColumnCount)
                    {
                        string n  = "Column" + curDataColumnCount.ToString(); 
                        dTable.Columns.Add(n);
                        curDataColumnCount++; 
                    }

                    // Rows shorter than the column count leave their trailing cells at the column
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


        /// <summary>
        /// Streams FileName line by line and ignores TextToLoadInsteadOfFile. Each data line
        /// becomes a fresh one-row DataTable passed to RowRead, and the handler can stop reading by
        /// clearing ContinueReading. Fields are split on the same separator as Load, but they are
        /// not trimmed and inner qualifiers are not removed. Adjacent delimiters are not expanded
        /// into empty fields.
        /// </summary>
        public void LoadByLine()
        {
            int rowIdx = 0; 
            // A blank or missing FileName makes this constructor throw directly, without the
            // wrapped message Load uses.
            StreamReader reader = new StreamReader(FileName);
            if (reader.EndOfStream)
            {
                Exception Ex = new Exception("Error loading text file: file returned an End Of Stream before any reading could occur.");
                throw Ex;
            }
            // read delimeter 
            string _Delimiter = _FileSettings.Delimiter;
            // The tab substitution uses a local copy, so here the settings object is left
            // unchanged.
            if (_Delimiter.ToUpper().Trim() == "TAB")
            {
                _Delimiter = "\t";
            }
            // read data out of the reader  
            int _ColumnCount = 0;
            List<string> columns = new List<string>();
            // has column names 
            if (_FileSettings.ColumnHeaders)
            {
                string column_line = reader.ReadLine();

                if (_FileSettings.Qualifier != "")
                {
                    int len = _FileSettings.Qualifier.Length;
                    if (column_line.Substring(0, len) == _FileSettings.Qualifier)
                        column_line = column_line.Substring(len);
                    int last_idx = column_line.Length - len;
                    string lastCharStr = column_line.Substring(last_idx);
                    if (lastCharStr == _FileSettings.Qualifier)
                        column_line = column_line.Substring(0, last_idx);
                }

                string[] column_items = column_line.Split(new string[] { _FileSettings.Qualifier + _Delimiter + _FileSettings.Qualifier }, StringSplitOptions.None);
                _ColumnCount = column_items.Length;
                foreach (string ci in column_items)
                {
                    // Header names are kept untrimmed here.
                    columns.Add(ci);
                }
            }
            bool continue_reading = true; 
            while (!reader.EndOfStream && continue_reading != false)
            {
                string newLine = reader.ReadLine();
                List<string> items = new List<string>();
                // Counts from 1, so the first data line after the header is reported as RowIndex
                // 1.
                rowIdx++;
                // pull out all delimited values from a row 
                if (_FileSettings.Qualifier != "" && newLine.Length > 0)
                {
                    int len = _FileSettings.Qualifier.Length;
                    if (newLine.Substring(0, len) == _FileSettings.Qualifier)
                        newLine = newLine.Substring(len);
                    int last_idx = newLine.Length - len;
                    string lastCharStr = newLine.Substring(last_idx);
                    if (lastCharStr == _FileSettings.Qualifier)
                        newLine = newLine.Substring(0, last_idx);
                }

                string[] row_items = newLine.Split(new string[] { _FileSettings.Qualifier + _Delimiter + _FileSettings.Qualifier }, StringSplitOptions.None);

                // Each line gets its own table, so the row handed to the handler shares no table
                // with other lines.
                DataTable dTable = new DataTable(); 

                // Without a header line, the first data line's field count fixes the names Column1
                // to ColumnN. columns persists across iterations, so every later line reuses those
                // names.
                if ( columns.Count < 1 )
                {
                    for (int c=0;c<row_items.Count(); c++ )
                    {
                        columns.Add("Column" + (c+1).ToString() );
                    }
                }

                // The duplicate list is rebuilt for every line, so each line gets identical column
                // names.
                List<DuplicateColumns> duplicates = new List<DuplicateColumns>();
                foreach (string column in columns)
                {
                    if ( duplicates.Count(k => k.ColumnName == column) > 0 )
                    {
                        string newColName = "col";
                        // see if we've already seen this column name, if so add count 
                        foreach (DuplicateColumns c in duplicates)
                        {
                            if ( c.ColumnName == column )
                            {
                                c.Count++;  
                                newColName = c.ColumnName + c.Count.ToString(); 
                            }
                        }
                        dTable.Columns.Add(newColName);
                    }
                    else
                    {
                        dTable.Columns.Add(column);
                        duplicates.Add(new DuplicateColumns(column)); 
                    }
                }
                int cc1 = dTable.Columns.Count; 
                if (cc1 == 0)
                {
                    cc1 = 1;
                }
                // ColumnCount will be calculated while reading FileSettings                
                while (dTable.Columns.Count < _ColumnCount)
                {
                    string n = "Column" + cc1.ToString(); 
                    dTable.Columns.Add(n);
                    cc1++; 
                }

                // Lines wider than the named columns get extra columns with GUID-based names, so
                // Rows.Add never receives more values than there are columns.
                while (dTable.Columns.Count < row_items.Length)
                {
                    dTable.Columns.Add("ColumnTemp_" + Guid.NewGuid().ToString().Replace("-", "").Replace("_", "").Trim());
                }
                dTable.Rows.Add(row_items);

                RowReadEventArgs args = new RowReadEventArgs();
                // Line holds the text after the outer qualifiers were stripped, not the raw input
                // line.
                args.Line = newLine;
                args.ContinueReading = true; 
                args.Row = dTable.Rows[0]; // add row at index [0] 
                args.RowIndex = rowIdx; 

                if ( this.RowRead != null )
                {
                    // The sender is a new plain object, not this importer.
                    RowRead(new object(), args);                     
                }

                // With no handler, or a handler that leaves ContinueReading true, reading
                // continues to the end of the file.
                continue_reading = args.ContinueReading;  
            }

            reader.Close();
            reader.Dispose();
        }        

        // Implements 
        public List<string> ColumnNames
        {
            // Returns an empty list when no existing file is named, even if
            // TextToLoadInsteadOfFile holds text. Otherwise it runs Load(300), so the names are
            // the final renamed ones and include columns added for wider rows within the first 300
            // data lines.
            get
            {
                List<string> ret = new List<string>();

                if (_fileName != null && File.Exists(_fileName))
                {
                    // This reader only checks that the file is not empty. Load opens its own read
                    // stream on the same file while this one is still open.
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
        /// Never returns false: a blank name or a missing file throws instead, giving the caller a
        /// reason rather than a flag.
        /// </summary>
        public bool FileFound()
        {
            if (this._fileName == null || this._fileName == "")
            {
                throw new Exception("File name has not been populated, please populate the file name and try again.");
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

        public IFileSettings FileSettings 
        { 
            get 
            {
                return _FileSettings;  
            }
            set 
            {
                // Only DelimitedFileSettings is accepted, and it is stored by reference. Load's
                // TAB rewrite therefore changes the caller's object.
                if (value is DelimitedFileSettings)
                {
                    _FileSettings = (DelimitedFileSettings)value;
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

        /// <summary>
        /// True here because this class implements LoadByLine.
        /// </summary>
        public bool ParseByLinesAvailable
        {
            get
            {
                return true;
            }
        }
    }




}
