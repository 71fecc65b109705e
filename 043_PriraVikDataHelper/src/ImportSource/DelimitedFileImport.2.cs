/*
 * Reads delimited text, from a file or from a fallback string, into a DataTable of string columns.
 * Load and LoadRows read it all at once; LoadByLine delivers one row per event. Load reads an
 * optional header line and splits each data line with ParseLine, which calls CleanExtraQualifiers
 * for quoted fields when no qualifier is set. It then names the columns, renaming repeated headers
 * through DuplicateColumns and adding generated names for rows wider than the header. The settings
 * object is shared state: Load may rewrite its Delimiter, and both paths read it at every call, so
 * set FileSettings and FileName before loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Security;
using System.Windows;
using System.IO;


namespace PriraVik.DataHelper.ImportSource
{

    public class DelimitedFileImport : IFileDataSource
    {

        #region Variables
        private string _fileName;
        private DelimitedFileSettings _FileSettings;
        private string _SampleText;
        #endregion

        public event EventHandler<RowReadEventArgs> RowRead;

        /// <summary>
        /// Load reads this only when FileName is blank or names no existing file. LoadByLine and
        /// ColumnNames always use the file.
        /// </summary>
        public string TextToLoadInsteadOfFile
        {
            get { return _SampleText; }
            set { _SampleText = value; }
        }

        #region Constructors
        public DelimitedFileImport()
        {
            _fileName = "";
            _SampleText = "";
            // Defaults to a comma delimiter, a backtick qualifier and a header row. With a
            // qualifier set, lines are split on qualifier+delimiter+qualifier, here on "`,`".
            _FileSettings = new DelimitedFileSettings() { ColumnHeaders = true, Delimiter = ",", Qualifier = "`" };
        }
        #endregion

        #region Public Methods
        public DataTable Load(int? MaxRows = null)
        {
            return Load(MaxRows, false);
        }
        /// <summary>
        /// The argument order differs: value comes first here, but column comes first in the
        /// private Load.
        /// </summary>
        public DataTable LoadRows(string value, string column)
        {
            return Load(null, true, column, value);
        }
        private DataTable Load(int? MaxRows = null, bool searchOnColumn = false, string column = "", string value = "")
        {
            DataTable dt = new DataTable();
            // A negative value means no search column was resolved, and then no row passes the
            // search filter.
            var lngColumn = -5;
            Stream stream;
            try
            {
                // With no usable file, the fallback text is read instead. A null fallback becomes
                // empty, which then trips the end-of-stream check below.
                if (FileName == null || FileName.Trim() == "" || File.Exists(FileName) == false)
                {
                    if (_SampleText == null)
                    {
                        _SampleText = "";
                    }
                    stream = new MemoryStream(Encoding.UTF8.GetBytes(_SampleText));
                }
                else
                {
                    stream = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                }
                using (StreamReader sr = new StreamReader(stream))
                {
                    #region Check if valid
                    if (sr.EndOfStream)
                    {
                        throw new Exception("Error loading text file: file returned an End Of Stream before any reading could occur.");
                    }
                    // Rewrites the shared settings object, so after the first Load its Delimiter
                    // holds a real tab character instead of TAB.
                    if (_FileSettings.Delimiter.ToUpper().Trim() == "TAB")
                    {
                        _FileSettings.Delimiter = "\t";
                    }
                    #endregion

                    int MaxCount = 0;
                    List<string> ColumnNames = new List<string>();

                    #region Read Columns in from first row
                    #region Read columns from stream
                    if (_FileSettings.ColumnHeaders) // Read from stream
                    {
                        var line = sr.ReadLine();
                        // Strips one qualifier from each end of the header line so that the split
                        // leaves bare names. For example, "`Id`,`Name`" becomes "Id`,`Name", which
                        // splits on "`,`" into Id and Name. A header line shorter than the
                        // qualifier throws here.
                        if (_FileSettings.Qualifier != "")
                        {
                            var textLength = _FileSettings.Qualifier.Length;
                            if (line.Substring(0, textLength) == _FileSettings.Qualifier)
                            {
                                line = line.Substring(textLength);
                            }
                            var length = line.Length - textLength;
                            if (line.Substring(length) == _FileSettings.Qualifier)
                            {
                                line = line.Substring(0, length);
                            }
                        }
                        var l = ParseLine(line, _FileSettings.Qualifier, _FileSettings.Delimiter);
                        // MaxCount starts at the header width and grows to the widest data row. It
                        // decides how many columns the table gets.
                        MaxCount = (int)l.Length;
                        foreach (var a in l)
                        {
                            ColumnNames.Add(a.Trim());
                        }
                       
                    }
                    #endregion
                    #region Search for string
                    // The search column is found by a case-insensitive header match; the last
                    // match wins because the loop does not stop. Failing that, "colN" or a bare
                    // "N" is taken as a zero-based field index, so "col2" picks the third field.
                    // Without headers, only the index forms can match.
                    if (searchOnColumn && column != null)
                    {
                        var i = -2;
                        var iCol = 0;
                        foreach (var name in ColumnNames)
                        {
                            if (name.ToUpper().Trim() == column.Trim().ToUpper())
                            {
                                lngColumn = iCol;
                            }
                            iCol++;
                        }
                        if (lngColumn < 0)
                        {
                            if (column.ToLower().StartsWith("col"))
                            {
                                if (int.TryParse(column.Substring(3), out i))
                                {
                                    if (i > -1)
                                    {
                                        lngColumn = i;
                                    }
                                }
                            }
                            else
                            {
                                if (int.TryParse(column, out i))
                                {
                                    if (i > -1)
                                    {
                                        lngColumn = i;
                                    }
                                }
                            }

                        }
                    }
                    #endregion
                    #endregion

                    #region Read rows
                    List<string[]> lstRows = new List<string[]>();
                    var iRow = 0;
                    var readMore = true;
                    while (!sr.EndOfStream && readMore)
                    {
                        var line = sr.ReadLine();
                        var rowArray = new List<string>();


                        // A blank line yields no fields. Outside a search it becomes a row whose
                        // values are all null, and it still counts toward MaxRows.
                        var stuff = ParseLine(line, _FileSettings.Qualifier, _FileSettings.Delimiter);
                        if (stuff.Length > MaxCount)
                        {
                            MaxCount = stuff.Length;
                        }
                        foreach (var s in stuff)
                        {
                            var str = s;
                            if (_FileSettings.Qualifier.Length > 0)
                            {

                                // Every qualifier occurrence is removed, not just the outer ones,
                                // because data lines are not trimmed before splitting. For
                                // example, "`1`,`Bob`" splits into "`1" and "Bob`", which clean to
                                // 1 and Bob. A qualifier inside a value is removed as well.
                                str = str.Replace(_FileSettings.Qualifier,"");
                            }
                            str = str.Trim();
                 
                            rowArray.Add(str);
                        }
                        if (rowArray != null)
                        {
                            if (searchOnColumn)
                            {
                                // Matching trims both sides and ignores case. Rows too short to
                                // have the search column are skipped.
                                if (lngColumn >= 0 && lngColumn < rowArray.Count && rowArray[lngColumn].ToUpper().Trim()==value.ToUpper().Trim())
                                {
                                    lstRows.Add(rowArray.ToArray());
                                }
                            }
                            else
                            {
                                lstRows.Add(rowArray.ToArray());
                            }
                            // iRow counts lines read, not rows kept, and is checked only after a
                            // line is taken. So a MaxRows of 0 or 1 both return one row.
                            iRow++;
                            if (MaxRows != null)
                            {
                                if (iRow >= MaxRows)
                                {
                                    readMore = false;
                                }
                            }
                        }
                    }
                    sr.Close();
                    sr.Dispose();
                    #endregion

                    #region Add Columns to DataTable
                    // Repeated header names get their occurrence number appended: Id, Id, Id
                    // become Id, Id2, Id3.
                    List<DuplicateColumns> lstDC = new List<DuplicateColumns>();
                    foreach (var col in ColumnNames)
                    {
                        if (lstDC.Where(k => k.ColumnName == col).Count() > 0)
                        {
                            var colName = "col";
                            foreach (var c in lstDC)
                            {
                                if (c.ColumnName == col)
                                {
                                    c.Count = c.Count + 1;
                                    colName = c.ColumnName + c.Count.ToString();
                                }
                            }
                            dt.Columns.Add(colName);
                        }
                        else
                        {
                            dt.Columns.Add(col);
                            lstDC.Add(new DuplicateColumns(col));
                        }
                    }

                    // Columns beyond the header are numbered from the header count onward. With
                    // two headers and a four-field row they are Column2 and Column3; with no
                    // headers they start at Column1.
                    var i2 = dt.Columns.Count;
                    if (i2 == 0)
                    {
                        i2 = 1;
                    }
                    while (dt.Columns.Count < MaxCount)
                    {
                        dt.Columns.Add("Column" + i2.ToString());
                        i2++;
                    }
                    #endregion

                    #region Add rows to DataTable
                    // Each string array fills columns from the left, and shorter rows leave the
                    // remaining cells null.
                    foreach (var row in lstRows)
                    {
                        dt.Rows.Add(row);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the end-of-stream check above, surfaces as a plain
                // Exception that carries only the inner message.
                throw new Exception("Error loading text file: " + ex.Message.ToString() );

            }
            if (stream != null)
            {

                stream.Close();
                stream.Dispose();
                stream = null;
            }
            return dt;
        }
        /// <summary>
        /// Streams the file and raises RowRead once per data line, each time with a one-row
        /// DataTable; a handler stops the read by setting ContinueReading to false. It opens
        /// FileName directly, with no fallback text and no wrapping of errors. Lines are split with
        /// a plain split on qualifier+delimiter+qualifier instead of ParseLine, so header names are
        /// not trimmed and quoted fields without a qualifier are not cleaned.
        /// </summary>
        public void LoadByLine()
        {
            var iCount = 0;
            var sr = new StreamReader(FileName);
            
                #region Check if valid
            if (sr.EndOfStream)
            {
                throw new Exception("Error loading text file: file returned an End Of Stream before any reading could occur.");
            }
            // Uses a local copy, so unlike Load this path leaves the TAB keyword in the settings
            // unchanged.
            var delimiter = _FileSettings.Delimiter;
            if (delimiter.ToUpper().Trim() == "TAB")
            {
                delimiter = "\t";
            }
            #endregion

            var MaxCount = 0;
            var ColumnNames = new List<string>();

            #region Read Columns in from first row
            #region Read columns from stream
            if (_FileSettings.ColumnHeaders) // Read from stream
            {
                var line = sr.ReadLine();
                if (_FileSettings.Qualifier != "")
                {
                    var textLength = _FileSettings.Qualifier.Length;
                    if (line.Substring(0, textLength) == _FileSettings.Qualifier)
                    {
                        line = line.Substring(textLength);
                    }
                    var length = line.Length - textLength;
                    if (line.Substring(length) == _FileSettings.Qualifier)
                    {
                        line = line.Substring(0, length);
                    }
                }
                var columns = line.Split( new string[] { _FileSettings.Qualifier + delimiter + _FileSettings.Qualifier}, StringSplitOptions.None);

                MaxCount = columns.Length;
                foreach (var a in columns)
                {
                    ColumnNames.Add(a);
                }
            }
            #endregion
            
            #endregion

            #region Read rows
            var readMore = true;
            while (!sr.EndOfStream && readMore)
            {
                var line = sr.ReadLine();
                
                // RowIndex is 1-based over data lines; the header line is not counted.
                iCount++;
                // Unlike Load, this strips the outer qualifiers from each data line before
                // splitting, so no per-field cleanup is needed. A non-empty line shorter than the
                // qualifier throws.
                if (_FileSettings.Qualifier != "" && line.Length > 0)
                {
                    var textLength = _FileSettings.Qualifier.Length;
                    if (line.Substring(0, textLength) == _FileSettings.Qualifier)
                    {
                        line = line.Substring(textLength);
                    }
                    var length = line.Length - textLength;
                    if (line.Substring(length) == _FileSettings.Qualifier)
                    {
                        line = line.Substring(0, length);
                    }
                }

                var stuff = line.Split(new string[] { _FileSettings.Qualifier + delimiter + _FileSettings.Qualifier }, StringSplitOptions.None);
                // A new table is made for each line, so each event's row belongs to its own table
                // and the columns are rebuilt every time.
                var dt = new DataTable();
                // Without headers, the names come from the field count of the first data line and
                // are kept for all later lines.
                if (ColumnNames.Count < 1)
                {
                    for (var x = 0; x < stuff.Count(); x++)
                    {
                        ColumnNames.Add("Column" + (x + 1).ToString());
                    }
                }
                #region Add Columns to DataTable
                // lstDC is rebuilt for each line, so duplicate headers get the same suffixes every
                // time.
                List<DuplicateColumns> lstDC = new List<DuplicateColumns>();
                foreach (var col in ColumnNames)
                {
                    if (lstDC.Where(k => k.ColumnName == col).Count() > 0)
                    {
                        var colName = "col";
                        foreach (var c in lstDC)
                        {
                            if (c.ColumnName == col)
                            {
                                c.Count = c.Count + 1;
                                colName = c.ColumnName + c.Count.ToString();
                            }
                        }
                        dt.Columns.Add(colName);
                    }
                    else
                    {
                        dt.Columns.Add(col);
                        lstDC.Add(new DuplicateColumns(col));
                    }
                }

                var i2 = dt.Columns.Count;
                if (i2 == 0)
                {
                    i2 = 1;
                }
                while (dt.Columns.Count < MaxCount)
                {
                    dt.Columns.Add("Column" + i2.ToString());
                    i2++;
                }
                // Fields beyond every known column get random names that differ on each line, so
                // they can only be read by position.
                while (dt.Columns.Count < stuff.Length)
                {
                    dt.Columns.Add("ColumnTemp_" + Guid.NewGuid().ToString().Replace("-", "").Replace("_", "").Trim());
                }

                #endregion

                dt.Rows.Add(stuff);

                var e = new RowReadEventArgs();
                e.Line = line;
                e.ContinueReading = true;
                e.Row = dt.Rows[0];
                e.RowIndex = iCount;
                if (RowRead != null)
                {
                    // The sender is a new object, not this importer.
                    RowRead(new object(), e);
                }
                // With no handler attached, ContinueReading stays true and the whole file is read.
                readMore = e.ContinueReading;
            }
            sr.Close();
            sr.Dispose();
            #endregion
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Reads up to 300 lines through Load so that extra columns from wider rows, generated
        /// names and duplicate renames all appear. Returns an empty list when no file exists, even
        /// if fallback text is set.
        /// </summary>
        public List<string> ColumnNames
        {
            get
            {
                List<string> output = new List<string>();
                if (_fileName != null && File.Exists(_fileName))
                {
                    using (StreamReader sr = new StreamReader(FileName))
                    {
                        if (!sr.EndOfStream)
                        {
                            foreach (DataColumn c in Load(300).Columns)
                            {
                                output.Add(c.ColumnName);
                            }
                        }
                    }
                }
                return output;
            }
        }
        #endregion

        #region Inherit Implementation
        /// <summary>
        /// Never returns false: a blank name and a missing file both throw.
        /// </summary>
        public bool FileFound()
        {
            if (_fileName == null || _fileName == "")
            {
                throw new Exception("File name has not been populated, please populate the file name and try again.");
            }
            else
            {
                if (File.Exists(_fileName))
                {
                    return true;
                }
                else
                {
                    throw new Exception("The file `" + _fileName + "` was not found or is inaccessible.");
                }
            }

        }
        #region IFileDataSource Members

        /// <summary>
        /// Only DelimitedFileSettings is accepted. The object itself is stored, so the caller sees
        /// any change that Load makes to it.
        /// </summary>
        public IFileSettings FileSettings
        {
            get
            {
                return _FileSettings;
            }
            set
            {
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
        /// Determines if the Parse By Line event is available
        /// </summary>
        public bool ParseByLinesAvailable
        {
            get
            {
                return true;
            }
        }
        #endregion
        #endregion
        
        /// <summary>
        /// Toggles an open flag at each fakeQualifier and drops the qualifier character itself.
        /// Delimiters inside an open pair become spaces, so the later split keeps the field whole:
        /// a,"b,c",d becomes a,b c,d. An unmatched quote turns every later delimiter into a space,
        /// merging the rest of the line into one field.
        /// </summary>
        private string CleanExtraQualifiers(string input, char fakeQualifier, char delimiter)
        {
            if (input == null)
            {
                input = "";
            }
            StringBuilder output = new StringBuilder();
            var BooOpen = false;

            foreach (char c in input.ToCharArray())
            {
                
                 if (c == fakeQualifier && BooOpen == false)
                {
                    BooOpen = true;
                }
                else if (c == fakeQualifier && BooOpen != false)
                {
                    BooOpen = false;
                }
                else if (c == delimiter && BooOpen != false)
                {
                    output.Append(" ");
                }
                else
                {
                    output.Append(c);
                }

            }
            
            return output.ToString();
        }
        private string[] ParseLine(string line, string textQualifier, string delimiter)
        {

            // Blank or whitespace-only lines give an empty array rather than one empty field.
            if (line == null || line.Trim() == "")
            {
                return new string[] { };
            }
            if (textQualifier == null)
            {
                textQualifier = "";
            }
            if (delimiter == null)
            {
                delimiter = "";
            }
            // Quote handling runs only with no qualifier and a one-character delimiter. It also
            // needs the delimiter to be directly followed by a double quote, or failing that by a
            // single quote; double quotes win when both appear.
            if (textQualifier == "")
            {
                char[] delimArray = ",".ToCharArray();
                if (delimiter.Length == 1)
                {
                    var repchar = '^';
                    delimArray = delimiter.ToArray<char>();
                    string repstr = delimiter + "\"";
                    string repstr2=delimiter + "'";
                    if (line.Contains(repstr))
                    {
                        repchar = '"';
                        line = CleanExtraQualifiers(line, repchar, delimArray.ElementAt(0));
                    }else if (line.Contains(repstr2))
                    {
                        repchar = '\'';
                        line = CleanExtraQualifiers(line, repchar, delimArray.ElementAt(0));
                    }
                }
            }
            // With no qualifier this splits on the delimiter alone. With a qualifier it splits on
            // qualifier+delimiter+qualifier, leaving the outer qualifiers on the first and last
            // fields for the caller to remove.
            var output=line.Split(new string[] { textQualifier + delimiter + textQualifier}, StringSplitOptions.None);
            return output;
        }
    }


}
