/*
 * Reads fixed-length text into a DataTable, cutting each line into fields whose lengths come from
 * FixedLengthFileSettings; the input is a file or a string supplied in its place. Column names
 * come from a header line cut the same way or, without a header, from the fields' names. Load
 * returns the whole table, optionally capped by a row count. LoadRows keeps only the lines whose
 * given column matches a value. LoadByLine streams a file and exposes rows only through RowRead,
 * and a RowRead handler can stop any of these reads by clearing ContinueReading.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;

namespace PriraVik.DataHelper.ImportSource
{
    public class FixedLengthImport : PriraVik.DataHelper.ImportSource.IFileDataSource
    {
        /// <summary>
        /// Starts as default settings and can only be replaced, through FileSettings, by another
        /// FixedLengthFileSettings.
        /// </summary>
        private FixedLengthFileSettings _fixedLengthFileSettings;
        private string _fileName;
        private string _SampleText;

        /// <summary>
        /// Used as the input whenever FileName is null, blank or names no existing file.
        /// </summary>
        public string TextToLoadInsteadOfFile { get { return _SampleText; } set { _SampleText = value; } }

        public FixedLengthImport()
        {
            _fixedLengthFileSettings = new FixedLengthFileSettings();
        }
        public bool ParseByLinesAvailable
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Reads every line, or stops after MaxRows lines when a cap is given.
        /// </summary>
        public DataTable Load(int? MaxRows = null) { return Load(MaxRows, false, "", ""); }
        /// <summary>
        /// Returns only the lines whose field in Column equals value, compared trimmed and ignoring
        /// case; no row cap applies.
        /// </summary>
        public DataTable LoadRows(string value, string Column) { return Load(null,true, value, Column); }
        private DataTable Load(int? MaxRows = null, bool searchOnColumn = false, string value = "", string column = "")
        {
            DataTable dataTable = new DataTable();
            Stream fileStream;

            try
            {
                if (FileName == null || FileName.Trim() == "" || !File.Exists(FileName))
                {
                    if (_SampleText == null) _SampleText = "";
                    
                    // With no readable file, the sample text is read as UTF-8 bytes. A null sample
                    // counts as empty, which gives a table with the field-name columns but no
                    // rows.
                    byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(_SampleText);
                    fileStream = new MemoryStream(byteArray);                   
                }
                else 
                {                    
                    fileStream = new FileStream(FileName, FileMode.Open, FileAccess.Read);                    
                }
                using (StreamReader sr = new StreamReader(fileStream))
                {
                    // A header is read only when the input has at least one line; an empty input
                    // falls back to the field names even when ColumnHeaders is set.
                    if (!sr.EndOfStream && _fixedLengthFileSettings.ColumnHeaders)
                    {
                        string header = sr.ReadLine();
                        string[] colNames = GetData(header);
                        int colCount = 1;
                        foreach(string colName in colNames)
                        {
                            // Empty header cells become Unknown1, Unknown2 and so on. A repeated
                            // name gets the first free suffix, so Name, Name, Name become Name,
                            // Name1, Name2.
                            if(colName.Length > 0)
                            {
                                string ColName4 = colName;
                                int index = 1;
                                while(dataTable.Columns.Contains(ColName4))
                                {
                                    ColName4 = colName + index.ToString();
                                    index++;
                                }
                                dataTable.Columns.Add(ColName4);
                            }
                            else
                            {
                                dataTable.Columns.Add("Unknown" + colCount.ToString());
                                colCount++;
                            }
                        }
                    }
                    else
                    {
                        foreach(FixedLengthField col in _fixedLengthFileSettings.Fields)
                        {
                            dataTable.Columns.Add(col.FieldName);
                        }
                    }
                    // columntosearch is a 0-based field position, and a column name match is tried
                    // first, ignoring case and surrounding spaces.
                    int columntosearch = -5;
                    if(searchOnColumn && column != null)
                    {
                        int colnum = -2;
                        int index = 0;
                        foreach(DataColumn col in dataTable.Columns)
                        {
                            // The loop does not stop at a match, so if two names match, the later
                            // position is used.
                            if(col.ColumnName.ToUpper().Trim() == column.ToString().Trim().ToUpper())
                            {
                                columntosearch = index;
                            }
                            index++;
                        }
                        // Without a name match, Column may give the position itself, as a bare
                        // number such as 2 or after a col prefix as in col2; both mean the third
                        // field.
                        if(columntosearch < 0)
                        {
                            if(column.ToLower().StartsWith("col"))
                            {
                                
                                if(int.TryParse(column.Substring(3), out colnum) && colnum > -1)
                                {
                                    columntosearch = colnum;
                                }
                            }
                            else
                            {
                                if(int.TryParse(column, out colnum) && colnum > -1)
                                {
                                    columntosearch = colnum;
                                }
                            }
                        }
                    }
                    bool continueRead = true;
                    int readRow = 0;
                    while(!sr.EndOfStream & continueRead)
                    {
                        string row = sr.ReadLine();
                        string[] rowData = GetData(row);
                        if(searchOnColumn)
                        {
                            // Lines that do not match are still read and counted in readRow, but
                            // they are not added to the table or reported.
                            if(rowData[columntosearch].ToUpper().Trim() == value.Trim().ToUpper())
                            {
                                DataRow dr = dataTable.Rows.Add(rowData);
                                RowReadEventArgs rea = new RowReadEventArgs();
                                rea.Line = row;
                                rea.ContinueReading = true;
                                rea.Row = dr;
                                if(RowRead != null) RowRead(new Object(), rea);
                                continueRead = rea.ContinueReading;
                                if(continueRead && MaxRows.HasValue && MaxRows.Value <= readRow + 1) continueRead = false;
                            }
                        }
                        else
                        {
                            DataRow dr = dataTable.Rows.Add(rowData);
                            // RowIndex is not set on this path, so handlers see 0.
                            RowReadEventArgs rea = new RowReadEventArgs();
                            rea.Line = row;
                            rea.ContinueReading = true;
                            rea.Row = dr;
                            if(RowRead != null) RowRead(new Object(), rea);
                            continueRead = rea.ContinueReading;
                            // A handler's request to stop wins. Otherwise MaxRows ends the loop
                            // once readRow + 1 reaches it, so MaxRows 3 stops after the third
                            // line, and 0 or less stops after the first.
                            if(continueRead && MaxRows.HasValue && MaxRows.Value <= readRow + 1) continueRead = false;
                        }
                        readRow++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception that carries only the original
                // message text, so callers cannot catch by the original exception type.
                throw new Exception("Error loading text file: " + ex.Message.ToString());
            }

            // Reached only when loading succeeded, since the catch always rethrows.
            if (fileStream != null)
            {
                fileStream.Close();
                fileStream.Dispose();
                fileStream = null;
            }
            return dataTable;
        }

        /// <summary>
        /// Streams FileName only, with no sample-text fallback. Each row goes into a local table
        /// that is discarded afterwards, so rows reach callers only through RowRead; RowIndex here
        /// counts data lines from 1.
        /// </summary>
        public void LoadByLine()
        {
            DataTable dataTable = new DataTable();
           
            try
            {
                using (StreamReader sr = new StreamReader(FileName))
                {
                    int line = 0;
                    if (!sr.EndOfStream && _fixedLengthFileSettings.ColumnHeaders)
                    {
                        string header = sr.ReadLine();
                        string[] colNames = GetData(header);
                        int colCount = 1;
                        foreach(string colName in colNames)
                        {
                            if(colName.Length > 0)
                            {
                                // Duplicate header names get a numeric suffix, as in Load.
                                string ColName4 = colName;
                                int index = 1;
                                while(dataTable.Columns.Contains(ColName4))
                                {
                                    ColName4 = colName + index.ToString();
                                    index++;
                                }
                                dataTable.Columns.Add(ColName4);
                            }
                            else
                            {
                                dataTable.Columns.Add("Unknown" + colCount.ToString());
                                colCount++;
                            }
                        }
                    }
                    else
                    {
                        foreach(FixedLengthField col in _fixedLengthFileSettings.Fields)
                        {
                            dataTable.Columns.Add(col.FieldName);
                        }
                    }
                    bool continueRead = true;
                    while(!sr.EndOfStream & continueRead)
                    {
                        // line is increased before the read, so the first data line gets RowIndex
                        // 1.
                        line++;
                        string row = sr.ReadLine();
                        string[] rowData = GetData(row);
                        DataRow dr = dataTable.Rows.Add(rowData);
                        RowReadEventArgs rea = new RowReadEventArgs();
                        rea.Line = row;
                        rea.ContinueReading = true;
                        rea.Row = dr;
                        rea.RowIndex = line;
                        if(RowRead != null) RowRead(new Object(), rea);
                        continueRead = rea.ContinueReading;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error loading text file: " + ex.Message.ToString());
            }
        }

        public event EventHandler<RowReadEventArgs> RowRead;

        /// <summary>
        /// Accepts only FixedLengthFileSettings; any other settings type, or null, throws.
        /// </summary>
        public IFileSettings FileSettings
        {
            get
            {
                return _fixedLengthFileSettings;
            }
            set
            {
                if (value is FixedLengthFileSettings)
                {
                    _fixedLengthFileSettings = (FixedLengthFileSettings)value;
                }
                else
                {
                    throw new Exception("File settings must be Fixed Length File Settings");
                }
            }
        }
        /// <summary>
        /// Cuts one line into one string per configured field, in field order, advancing by each
        /// field's length. With lengths 3 and 5, ABCDEFG gives ABC and DEFG, because a field that
        /// runs past the end takes the rest of the line.
        /// </summary>
        private string[] GetData(string strIn)
        {
            List<string> retList = new List<string>();
            int position = 0;
            foreach(FixedLengthField col in _fixedLengthFileSettings.Fields)
            {
                string thisField = "";
                try
                {
                    // A field that starts exactly at the end of the line gets empty text. One that
                    // starts beyond the end makes Substring throw, which is caught, so that field
                    // is empty too.
                    if(position + col.FieldLength > strIn.Length)
                    {
                        thisField = strIn.Substring(position);
                    }
                    else
                    {
                        thisField = strIn.Substring(position,col.FieldLength);
                    }
                }
                catch(Exception)
                {
                }
                position += col.FieldLength;
                // Each field is trimmed and stripped of any CR and LF, and the array always has as
                // many entries as there are fields.
                retList.Add(thisField.Trim().Replace("\n", "").Replace("\r", ""));
            }
            return retList.ToArray();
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
    }
}
