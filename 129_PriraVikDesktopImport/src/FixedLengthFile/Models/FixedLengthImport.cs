/*
 * Reads fixed-length text into a DataTable by slicing each line at the widths of the configured
 * fields, taking sample text instead when no usable file is named. Load returns rows, optionally
 * capped by MaxRows; LoadRows returns only rows whose chosen column equals a value; LoadByLine
 * passes every line to the RowRead event so a caller can handle lines one at a time. All three use
 * the settings object set through FileSettings, and GetData does the slicing. Column names come
 * from a header line in the file or from the field names, and Load drops rows that fail the
 * settings' filters.
 */
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Desktop.Import.FixedLengthFile.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;


namespace PriraVik.Desktop.Import.FixedLengthFile.Models
{
    public class FixedLengthImport : IFileDataSource
    {
        #region Instance Variables

        /// <summary>
        /// Starts as an empty settings object and is replaced through FileSettings. Its Fields
        /// drive both column creation and line slicing.
        /// </summary>
        private FixedLengthFileSettings _fixedLengthFileSettings;
        private string _fileName;

        #endregion

        #region Properties

        private string _SampleText;
        /// <summary>
        /// Sample text to work with. It is loaded instead of a file when no file name is set
        /// or the file does not exist.
        /// </summary>
        public string TextToLoadInsteadOfFile
        {
            get
            {
                return _SampleText;
            }
            set
            {
                _SampleText = value;
            }
        }
        #endregion

        #region Constructors

        public FixedLengthImport()
        {

            _fixedLengthFileSettings = new FixedLengthFileSettings();
        }

        #endregion

        public bool ParseByLinesAvailable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Reads every line, or stops after MaxRows lines, with no column search.
        /// </summary>
        public DataTable Load(int? MaxRows = null)
        {
            return Load(MaxRows, false, "", "");
        }

        /// <summary>
        /// Has no row cap. Column is matched by name first, then taken as a colN or N index when no
        /// name matches.
        /// </summary>
        public DataTable LoadRows(string value, string Column)
        {
            return Load(null, true, value, Column);
        }

        /// <summary>
        /// Shared worker for Load and LoadRows. The source is the file when FileName names an
        /// existing file, and otherwise TextToLoadInsteadOfFile as UTF-8 bytes; the reader decodes
        /// either source with code page 1252. Any exception is rethrown as a new Exception whose
        /// message starts with "Error loading text file:".
        /// </summary>
        private DataTable Load(int? MaxRows = null, bool searchOnColumn = false, string value = "", string column = "")
        {

            DataTable data = new DataTable();
            Stream fstream;

            try
            {

                // A null, blank or nonexistent path all fall back to the sample text. A null
                // sample becomes empty, which yields columns from the field names and no rows.
                if (FileName == null || FileName.Trim() == "" || File.Exists(FileName) == false)
                {
                    if (_SampleText == null)
                        _SampleText = "";

                    fstream = new MemoryStream(Encoding.UTF8.GetBytes(_SampleText));
                }
                else
                {
                    fstream = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                }
              

                using (StreamReader sr = new StreamReader(fstream, Encoding.GetEncoding(1252)))
                {

                    string[] cols = new string[0];


                    // With ColumnHeaders set and a non-empty source, the first line is consumed
                    // and sliced by the field widths to name the columns; otherwise the field
                    // names are used.
                    if (sr.EndOfStream == false && _fixedLengthFileSettings.ColumnHeaders == true)
                    {
                        string line = sr.ReadLine();

                        //------------------------------------------------
                        // Need to handle situations where the user leaves
                        // field names blank or repeated field names
                        //------------------------------------------------
                        cols = GetData(line);
                        int idx = 1;

                        // Repeated header names get a counter: a second Name becomes Name1 and a
                        // third becomes Name2. Blank names become Unknown1, Unknown2 and so on,
                        // counted separately.
                        foreach (string s in cols)
                        {
                            if (s.Length > 0)
                            {
                                string cName = s;
                                int y = 1;
                                while (data.Columns.Contains(cName))
                                {
                                    cName = s + y.ToString();
                                    y++;
                                }

                                data.Columns.Add(cName);
                            }
                            else
                            {
                                data.Columns.Add("Unknown" + idx.ToString());
                                idx++;

                            }
                        }
                    }
                    else
                    {
                        foreach (FixedLengthField f in _fixedLengthFileSettings.Fields)
                        {
                            data.Columns.Add(f.FieldName);
                        }
                    }

                    // Stays negative until a column is found.
                    int columnIndex = -5;
                    if (searchOnColumn)
                    {
                        if (column != null)
                        {

                            int temp = -2;

                            int idx = 0;
                            // The match ignores case and surrounding spaces. When several columns
                            // match, the last one wins because the loop does not stop.
                            foreach (DataColumn dc in data.Columns)
                            {
                                if (dc.ColumnName.ToUpper().Trim() == column.ToString().Trim().ToUpper())
                                {
                                    columnIndex = idx;
                                }
                                idx++;
                            }

                            // When no name matches, "col3" in any case, or plain "3", is read as a
                            // zero-based index into each line's sliced values. Negative or
                            // unparsable text leaves the index unset.
                            if (columnIndex < 0)
                            {
                                if (column.ToLower().StartsWith("col"))
                                {
                                    string s = column.Substring(3);
                                    if (Int32.TryParse(s, out temp))
                                    {
                                        if (temp > -1)
                                            columnIndex = temp;
                                    }
                                }
                                else if (Int32.TryParse(column, out temp))
                                {
                                    if (temp > -1)
                                        columnIndex = temp;
                                }
                            }
                        }
                    }



                    // RecordCount counts every line read, including lines the search skips and
                    // rows the filters drop.
                    bool Continue = true;
                    int RecordCount = 0;

                    // The loop stops at end of stream, when a RowRead handler sets
                    // ContinueReading to false, or when MaxRows lines have been read.
                    while (!sr.EndOfStream & Continue)
                    {
                        string line = sr.ReadLine();

                        // Vals has exactly one entry per field, and the column count equals the
                        // field count in both header modes, so Rows.Add lines the values up by
                        // position.
                        string[] Vals = GetData(line);

                        if (searchOnColumn)
                        {
                            // Only lines whose search column equals the value, trimmed and
                            // ignoring case, become rows.
                            if (Vals[columnIndex].ToUpper().Trim() == value.Trim().ToUpper())
                            {
                                // The row is added first so ShouldAddRow can read it by column
                                // name, then removed if a filter fails; RowRead still receives it,
                                // detached.
                                DataRow row = data.Rows.Add(Vals);
                                if (_fixedLengthFileSettings.ShouldAddRow(row) == false)
                                    data.Rows.Remove(row);

                                RowReadEventArgs e = new RowReadEventArgs();
                                e.Line = line;
                                e.ContinueReading = true;
                                e.Row = row;

                                if (RowRead != null)
                                {
                                    // The sender is a new object, not this importer; handlers
                                    // steer the loop only through ContinueReading.
                                    RowRead(new Object(), e);
                                }

                                Continue = e.ContinueReading;

                                if (Continue == true)
                                    if (MaxRows != null && MaxRows <= RecordCount + 1)
                                        Continue = false;

                            }
                        }
                        else
                        {
                            // Same add, filter and notify steps as the search branch, applied to
                            // every line.
                            DataRow row = data.Rows.Add(Vals);
                            if (_fixedLengthFileSettings.ShouldAddRow(row) == false)
                                data.Rows.Remove(row);


                            RowReadEventArgs e = new RowReadEventArgs();
                            e.Line = line;
                            e.ContinueReading = true;
                            e.Row = row;

                            if (RowRead != null)
                            {
                                RowRead(new Object(), e);
                            }

                            Continue = e.ContinueReading;

                            // MaxRows counts lines, not kept rows. With MaxRows 3, the test 3 <=
                            // RecordCount + 1 fails at RecordCount 0 and 1 and succeeds at 2, so
                            // reading stops after the third line. MaxRows 0 still reads one line.
                            if (Continue == true)
                                if (MaxRows != null && MaxRows <= RecordCount + 1)
                                    Continue = false;
                        }

                        RecordCount++;
                    }
                }//End of stream reader section                        
                
            }
            catch (Exception ex)
            {
                Exception eError = new Exception("Error loading text file: " + ex.Message.ToString());
                throw eError;
            }

            // Close that stream object!
            if (fstream != null)
            {
                fstream.Close();
                fstream.Dispose();
                fstream = null;
            }

            // The field-name line that SetFile writes at the top of a new file is not data.
            string header = "";
            // Rebuilds that header line: each field name is cut or space-padded to its width, so
            // fields Id (4) and Name (3) give "Id  Nam".
            foreach (FixedLengthField f in _fixedLengthFileSettings.Fields)
            {
                string fieldName = f.FieldName ?? "";
                if (fieldName.Length > f.FieldLength) fieldName = fieldName.Substring(0, f.FieldLength);
                header += fieldName.PadRight(f.FieldLength);
            }
            // The first row is dropped only when its values equal that header sliced the same way,
            // joined with newlines for the comparison. GetData trims both sides, so padding does
            // not matter. Later rows that match are kept.
            if (data.Rows.Count > 0 && string.Join("\n", data.Rows[0].ItemArray) == string.Join("\n", GetData(header)))
                data.Rows.RemoveAt(0);
           
            return data;
        }


        //This method parses all the lines of a fixed length file and passes each line to the RowRead event so the manager can handle each line individually.
        //We do not need to read and index the file because it will be read sequentially.
        public void LoadByLine()
        {
            // Unlike Load, this always opens FileName, with no sample-text fallback. It applies no
            // filters, no row cap and no header-row removal. The local table holds the columns so
            // rows can be created, and it keeps every row added.
            DataTable data = new DataTable();
            try
            {
                using (StreamReader sr = new StreamReader(FileName, Encoding.GetEncoding(1252)))
                {

                    int rowIndex = 0;

                    if (sr.EndOfStream == false && _fixedLengthFileSettings.ColumnHeaders == true)
                    {
                        string line = sr.ReadLine();

                        //------------------------------------------------
                        // Need to handle situations where the user leaves
                        // field names blank or repeated field names
                        //------------------------------------------------
                        string[] cols = GetData(line);
                        int idx = 1;

                        foreach (string s in cols)
                        {
                            if (s.Length > 0)
                            {
                                // A repeated name gets a number added, as in Load.
                                string cName = s;
                                int y = 1;
                                while (data.Columns.Contains(cName))
                                {
                                    cName = s + y.ToString();
                                    y++;
                                }

                                data.Columns.Add(cName);
                            }
                            else
                            {
                                data.Columns.Add("Unknown" + idx.ToString());
                                idx++;

                            }
                        }
                    }
                    else
                    {
                        foreach (FixedLengthField f in _fixedLengthFileSettings.Fields)
                        {
                            data.Columns.Add(f.FieldName);
                        }
                    }

                    bool Continue = true;
                    while (!sr.EndOfStream & Continue)
                    {
                        // Incremented before the read, so the first data line after any header
                        // gets RowIndex 1.
                        rowIndex++;

                        string line = sr.ReadLine();

                        string[] Vals = GetData(line);
                        DataRow row = data.Rows.Add(Vals);

                        RowReadEventArgs e = new RowReadEventArgs();
                        e.Line = line;
                        e.ContinueReading = true;
                        e.Row = row;
                        e.RowIndex = rowIndex;

                        if (RowRead != null)
                        {
                            RowRead(new Object(), e);
                        }

                        // Only ContinueReading can stop the loop early; without a RowRead handler
                        // every line is read.
                        Continue = e.ContinueReading;
                    }

                }//End of stream reader section                        
            }
            catch (Exception ex)
            {
                Exception eError = new Exception("Error loading text file: " + ex.Message.ToString());
                throw eError;
            }
        }

        /// <summary>
        /// Raised once per row. Load raises it for every line read, LoadRows only for matching
        /// lines, and LoadByLine for every line with RowIndex set; Load and LoadRows do not set
        /// RowIndex.
        /// </summary>
        public event EventHandler<RowReadEventArgs> RowRead;

        public IFileSettings FileSettings
        {
            get
            {
                return _fixedLengthFileSettings;
            }
            // Only FixedLengthFileSettings is accepted; any other IFileSettings, or null, throws
            // and leaves the current settings in place.
            set
            {
                if (value is FixedLengthFileSettings)
                    _fixedLengthFileSettings = (FixedLengthFileSettings)value;
                else
                    throw new Exception("File settings must be Fixed Length File Settings");
            }
        }

        /// <summary>
        /// Splits a line into field values using the field lengths of the current settings.
        /// </summary>
        /// <param name="strIn">The line to split.</param>
        /// <returns>The trimmed field values.</returns>
        private string[] GetData(string strIn)
        {
            // Walks the fields in order with a running offset: widths 3 and 5 turn "abcdefgh" into
            // "abc" and "defgh". A short line gives whatever remains. A field that starts past the
            // end of the line, or any field of a null line, comes back empty because the exception
            // is caught and strAdd stays "".
            List<string> Returns = new List<string>();

            int idx = 0;
            foreach (FixedLengthField f in _fixedLengthFileSettings.Fields)
            {
                string strAdd = "";
                try
                {
                    if (idx + f.FieldLength > strIn.Length)
                    {
                        strAdd = strIn.Substring(idx);
                    }
                    else
                    {
                        strAdd = strIn.Substring(idx, f.FieldLength);
                    }
                }
                catch (Exception)
                {
                    //Eat it
                }

                idx += f.FieldLength;
                // Values are trimmed and stripped of CR and LF, and one is added for every field,
                // so the array length always equals the field count.
                Returns.Add(strAdd.Trim().Replace("\n", "").Replace("\r", ""));
            }



            return Returns.ToArray();

        }

        #region IDataSource Members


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

        public List<string> ColumnNames
        {
            // Reading this property always throws NotSupportedException.
            get { throw new NotSupportedException(); }
        }
        #endregion
    }
}
