using PriraVik.Client.Infrastructure.DataSource;
using ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace PriraVik.Desktop.Import.TextFile.Models
{
    /// <summary>
    /// This class is used to perform data load tasks on a delimited file
    /// It can read a text file or a piece of sample text
    /// The text type can be identified as ANSI or UTF-8
    /// Also, the text can be searched durring the import based on a match on a column
    /// </summary>
    public class DelimitedFileImport : IFileDataSource
    {
        // String value - has the file name of the file to load
        private string _fileName = "";

        // FileSetings - file settings, holds the settings to the file for importing
        private TextFile _FileSettings = null;

        // String value, holds the text of the sample test given
        private string _SampleText = "";

        // String value, holds the filetype value for the file or piece of sample text
        // For sample text, it can be either "ANSI" or "UTF-8".
        private string _FileType = "";

        #region Properties

        /// <summary>
        /// String property
        /// this is immediately filled in upon 
        /// control creation with sample text
        /// Defaults to empty string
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

        /// <summary>
        /// String property
        /// <para>This is used when working with sample text</para>
        /// <para>It is either set to "ANSI" or "UTF-8"</para>
        /// </summary>
        public string FileType
        {
            get
            {
                return _FileType;
            }
            set
            {
                _FileType = value;
            }
        } // End property FileType

        #endregion

        /// <summary>
        /// Constructor for delimited file import
        /// </summary>
        public DelimitedFileImport() 
        {
            //empty to start
            _fileName = "";
            _SampleText = "";

            //allocate for never null
            _FileSettings = new TextFile();
        }

        #region Load
        
        /// <summary>
        /// Load with a MaxRow paramter
        /// </summary>
        public DataTable Load(int? MaxRows = null)
        {
            // MaxRows null means no limit. No column filter is applied.
            return Load(MaxRows, false, "", "");
        }

        /// <summary>
        /// Load rows based on a match on a column
        /// </summary>
        public DataTable LoadRows(string value, string column)
        {
            // The argument order is reversed here: LoadRows takes value first, while Load takes
            // column first. There is no row cap.
            return Load(null, true, column, value);
        } // End private function LoadRows

        /// <summary>
        /// Private load function that allows loading all rows or rows based on a match on a column
        /// </summary>
        private DataTable Load(int? MaxRows = null, bool searchOnColumn = false, string column = "", string value = "")
        {

            // Holds the data table being created
            DataTable dt = new DataTable();

            // Holds the stream for reading with
            Stream stream = null;

            // Reads FileName when it is non-blank and exists. Otherwise it reads
            // TextToLoadInsteadOfFile as UTF-8 bytes, and a null sample becomes empty. Any failure
            // is logged and rethrown by the catch below.
            try
            {
                // Index of the search column, negative when not found
                int col_index = -5;

                // First check to see if the txt file is present
                if (FileName != null && FileName.Trim() != "" &&
                   File.Exists(FileName))
                {
                    // If there, open the file stream against it
                    stream = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                }
                else
                {
                    // No file, check to see if sample text is given
                    if (_SampleText == null) _SampleText = "";

                    //Load up the sample text
                    stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(_SampleText));

                }


                // Define encoding type being used and created the stream reader
                System.Text.Encoding enc = System.Text.Encoding.UTF8;

                //ANSI files are converted to a UTF-8 encoded stream for proper parsing
                if (_FileSettings.FileType == Constants.ANSI && stream is FileStream)
                {
                    // Decided by the settings' FileType, not by this class's FileType property.
                    // After conversion the reader below always decodes as UTF-8.
                    stream = stream.ConvertANSIStreamToUTF8();
                }

                using (StreamReader sr = new StreamReader(stream, enc))
                {
                    //If the file is empty and there is no data
                    //throw an exception
                    if (sr.EndOfStream)
                    {
                        // Empty input is an error, not an empty table. The catch below rewraps
                        // this exception too.
                        Exception ex = new Exception("Error loading text file: file returned an End Of Stream before any reading could occur.");
                        throw ex;
                    }

                    string delimiter = _FileSettings.Delimiter;
                    // "TAB" in any case becomes a real tab, since TextFile stores a tab delimiter
                    // as "TAB". Any other value is used literally.
                    if (delimiter.ToUpper().Trim() == "TAB") delimiter = "\t";

                    string qualifier = _FileSettings.Qualifier;


                    //Count of the number of columns in column header
                    int ColumnHeaderCount = 0;

                    List<string> col = new List<string>();

                    #region if column header, grab the first line column header information and add fields
                    //We are using column headers, grab the first row, 
                    //populate the column names
                    if (_FileSettings.ColumnHeaders)
                    {
                        //if using column header
                        string firstline = sr.ReadLine();

                        //Split the line of values on the delimiter
                        string[] splitcols;
                        // With a qualifier, Clean runs first, so a delimiter inside qualified text
                        // becomes a space instead of splitting. With qualifier ' and a comma,
                        // 'a,b',c gives two names: "a b" and "c".
                        if (_FileSettings.Qualifier == "")
                            splitcols = firstline.Split(new[] { delimiter }, StringSplitOptions.None);
                        else
                        {
                            //Parse the line to manage delimiters and qualifiers 
                            string FilteredRow = FileClean.Clean(firstline, qualifier, delimiter);

                            //Create a String array from the row
                            splitcols = FilteredRow.Split(new[] { delimiter }, StringSplitOptions.None);

                        }//End else

                        // Column count from the header
                        ColumnHeaderCount = splitcols.Length;

                        foreach (var x in splitcols)
                        {
                            // Header names are trimmed. With a qualifier set, leftover qualifier
                            // characters become spaces before trimming.
                            if (_FileSettings.Qualifier == "")
                                col.Add(x.Trim());//if no qualifier, just trim for the extra text found on a line
                            else
                                //replace all qualifiers and delimiters with a blank space
                                col.Add(x.Replace(_FileSettings.Qualifier, " ").Replace(_FileSettings.Delimiter, " ").Trim());
                        }
                    }
                    #endregion

                    #region if searching on columns, find the index of the column name
                    // The match ignores case and surrounding spaces. If several headers match, the
                    // last one wins, because the loop keeps overwriting col_index.
                    if (searchOnColumn)
                    {
                        // A null column leaves col_index negative, so a filtered load returns no
                        // rows.
                        if (column != null)
                        {
                            //Search through columns to find a match
                            int cnt = 0;
                            foreach (string s in col)
                            {
                                if (s.ToUpper().Trim() == column.Trim().ToUpper())
                                {
                                    //column found
                                    col_index = cnt;
                                }
                                cnt++;
                            }

                            // col_index is negative if not found
                            if (col_index < 0)
                            {
                                // Could not find the column, check 
                                // to see if value "Col" has been sent in
                                if (column.ToLower().StartsWith("col"))
                                {
                                    // "ColN" in any case is a zero-based index: "Col0" is the
                                    // first field. "Column1" does not parse, because Substring(3)
                                    // is "umn1". A bare "col" does not parse either.
                                    string strnum = column.Substring(3);
                                    int num = -2;
                                    if (Int32.TryParse(strnum, out num))
                                    {
                                        //found the column, set the column index to it
                                        if (num > -1) col_index = num;
                                    }
                                }
                                else
                                {
                                    //Check if numeric and not negative
                                    int num = -2;
                                    // A plain non-negative number is also taken as a zero-based
                                    // index. Indexes wider than a row are handled per row below.
                                    if (Int32.TryParse(column, out num))
                                    {
                                        if (num > -1) col_index = num;
                                    }
                                }
                            }

                        }
                    }
                    #endregion

                    #region Read the data
                    // Create list to store and hold the data to be read
                    List<string[]> data = new List<string[]>();

                    // keeps the number or rows read in
                    int rows = 0;

                    // bool value for the loop
                    bool keepreading = true;

                    // While NOT end of stream and keep reading value is TRUE,
                    // read until end of file
                    while (sr.EndOfStream == false & keepreading)
                    {
                        // Read the current line in the file
                        string line = sr.ReadLine();

                        // check line for null and blank has some data
                        if (line != null && line.Trim() != "")
                        {
                            // Create a list of the values read in
                            List<string> temp = new List<string>();

                            // Split the string on the delimiter
                            string[] entries;
                            // An empty qualifier makes delimiter + qualifier just the delimiter.
                            // Every qualifier character left in a field is then removed and the
                            // field trimmed. Blank or whitespace-only lines are skipped earlier,
                            // and the widest row raises ColumnHeaderCount so every row fits.
                            if (_FileSettings.Qualifier == "")
                                entries = line.Split(new[] { delimiter + qualifier }, StringSplitOptions.None);
                            else
                            {
                                //Parse the line to manage delimiters and qualifiers and delimiters within quotes
                                string FilteredRow = FileClean.Clean(line, qualifier, delimiter);

                                //Create a String array from the row
                                entries = FilteredRow.Split(new[] { delimiter }, StringSplitOptions.None);
                            }

                            // Some files can have a varied number of columns
                            // We want to keep track of the maximum number in case this file returns that number
                            if (entries.Length > ColumnHeaderCount)
                            {
                                // New max value for column count
                                ColumnHeaderCount = entries.Length;
                            }

                            // Loop through each entry read in
                            foreach (var x in entries)
                            {
                                // local string
                                string temp2 = x;

                                // Need to strip off qualifier if it has not been removed
                                if (_FileSettings.Qualifier.Length > 0)
                                {
                                    // Remove qualifier and trim off whitespace
                                    temp2 = temp2.Replace(_FileSettings.Qualifier, "");
                                }

                                // trim value
                                temp2 = temp2.Trim();

                                // Add to list
                                temp.Add(temp2);
                            }

                            // Every non-blank line counts toward MaxRows, matched or not. So
                            // MaxRows limits lines read, not rows returned.
                            if (temp == null)
                            {
                                //nothing to add
                            }
                            else
                            {
                                // Check to see if we are searching on columns
                                // If so then we only add the data to the data set
                                // if it is found in the search column
                                if (searchOnColumn)
                                {
                                    //Do we have the search column index
                                    if (col_index < 0)
                                    {
                                        //do nothing because the column has not been found
                                    }
                                    else
                                    {
                                        // Rows too short to contain the search column are skipped
                                        // rather than failing. The value comparison ignores case
                                        // and surrounding spaces.
                                        if (col_index < temp.Count)
                                        {
                                            //we are searching a value on a column and found the col index
                                            if (temp[col_index].ToUpper().Trim() == value.ToUpper().Trim())
                                            {
                                                data.Add(temp.ToArray());
                                            }
                                        } //else
                                    } //else 

                                }
                                else
                                {
                                    //add all rows to the data set
                                    data.Add(temp.ToArray());

                                } // End else

                                // Track rows loaded in
                                rows++;

                                // Check if we have a max row field and if we are over it.  If we are over it
                                // then we stop reading rows
                                if (MaxRows != null && rows >= MaxRows)
                                    keepreading = false;
                            } // End if temp is null
                        } //End if

                    } // End while

                    // Close the stream reader
                    sr.Close();
                    sr.Dispose();
                    #endregion

                    #region Add Columns to the Data Table

                    //Check for duplicate columns
                    List<DuplicateColumns> dupecols = new List<DuplicateColumns>();

                    // Repeated header names get the occurrence number appended. Headers A, A, A
                    // become columns A, A2, A3.
                    foreach (string s in col)
                    {
                        if (dupecols.Count(k => k.ColumnName == s) > 0)
                        {
                            //duplicate column found, lets name it
                            string sCol = "col";
                            // dupecols holds one entry per distinct name, so only that entry's
                            // counter is increased.
                            foreach (DuplicateColumns k in dupecols)
                            {
                                if (k.ColumnName == s)
                                {
                                    //increment the count
                                    k.Count = k.Count + 1;
                                    sCol = k.ColumnName + k.Count.ToString();
                                }
                            }

                            //Add column to the data table
                            dt.Columns.Add(sCol);
                        }
                        else
                        {
                            //Column not used yet, lets add it to the data table
                            dt.Columns.Add(s);

                            dupecols.Add(new DuplicateColumns(s));

                        } //End else

                    } //End foreach

                    // Check to see if the counts match, if not, need to add 
                    // additional fields
                    int cnt2 = dt.Columns.Count;
                    // Padding names continue from the current column count. With no header, cnt2
                    // starts at 1, giving Column1, Column2 and so on. With two headers and
                    // four-field rows, the extra columns are Column2 and Column3. Rows shorter
                    // than the table leave the remaining cells null.
                    if (cnt2 == 0) cnt2 = 1;
                    while (dt.Columns.Count < ColumnHeaderCount)
                    {
                        // Add fields until columns are matched
                        dt.Columns.Add("Column" + cnt2.ToString());
                        cnt2++;
                    }
                    #endregion

                    #region Populate the Rows in the Data Table

                    // Loop through data list
                    foreach (string[] row in data)
                    {
                        // Add row
                        dt.Rows.Add(row);
                    } // End loop

                    #endregion

                } // End StreamReader


            }
            catch (Exception ex)
            {
                // Callers always get a plain Exception whose message starts with this prefix. The
                // original exception type is not kept.
                string s = "Error loading text file: " + ex.Message.ToString();

                //Log
                Logging.ToLog("Load - " + s);

                Exception eout = new Exception(s);
                throw eout;

            } // End Try/Catch

            // Only reached on success.
            if (stream != null)
            {
                stream.Close();
                stream.Dispose();
                stream = null;
            }

            //return all the data loaded in the data table
            return dt;

        } // End Load

        #endregion

        #region LoadByLine
        /// <summary>
        /// Reads FileName only, never the sample text. It raises RowRead once per line with a
        /// one-row DataTable built for that line. The handler stops reading by setting
        /// ContinueReading to false.
        /// </summary>
        public void LoadByLine()
        {

            //Keeps track of the rows read id creating a row
            int rowId = 0;

            // Define encoding type being used and created the stream reader
            System.Text.Encoding enc = System.Text.Encoding.UTF8;

            //Change the Encoding type is the TextFile Encoding type is set to ANSI
            System.Text.Encoding enc_ANSI = System.Text.Encoding.GetEncoding(1252);

            // ANSI is read directly as code page 1252 here. Load instead converts the stream to
            // UTF-8.
            if (_FileSettings.FileType == Constants.ANSI)
            {
                enc = enc_ANSI;
            }

            // A missing file or a null FileName throws from StreamReader. There is no try/catch in
            // this method.
            using (StreamReader sr = new StreamReader(FileName, enc))
            {
                //If the file is empty and there is no data
                //throw an exception
                if (sr.EndOfStream)
                {
                    string s3 = "Error loading text file: file returned an End Of Stream before any reading could occur.";

                    //Log
                    Logging.ToLog("LoadByLine - " + s3);

                    Exception ex = new Exception(s3);
                    throw ex;
                }


                string delimiter = _FileSettings.Delimiter;
                if (delimiter.ToUpper().Trim() == "TAB") delimiter = "\t";

                //Set up Pattern for splitting the row on delimiters outside of quotes
                string qualifier = _FileSettings.Qualifier;
                // Splits on a delimiter only when an even number of qualifiers follow it to the
                // end of the line, that is, outside qualified text. With a comma and ", the line
                // a,"b,c",d gives a, "b,c", d. The qualifier is inserted unescaped, so it is
                // read as regex syntax. The pattern is only used when a qualifier is set.
                string Pattern = System.Text.RegularExpressions.Regex.Escape(delimiter) + "(?=(?:[^" + qualifier + "]*" + qualifier + "[^" + qualifier + "]*" + qualifier + ")*[^" + qualifier + "]*$)";


                //Count of the number of columns in column header
                int ColumnHeaderCount = 0;

                List<string> col = new List<string>();

                // Unlike Load, header names are not trimmed. The delimiter replaced by a space is
                // the stored setting, not the converted one.
                if (_FileSettings.ColumnHeaders)
                {
                    //if using column header
                    string firstline = sr.ReadLine();
                    Logging.ToLog("LoadByLine Raw Header: " + firstline);

                    //Split the line of values on the delimiter
                    string[] splitcols;
                    if (_FileSettings.Qualifier == "")
                        splitcols = firstline.Split(new[] { delimiter }, StringSplitOptions.None);
                    else
                        splitcols = System.Text.RegularExpressions.Regex.Split(firstline, Pattern);

                    // Column count from the header
                    ColumnHeaderCount = splitcols.Length;

                    foreach (var x in splitcols)
                    {
                        if (_FileSettings.Qualifier == "")
                            col.Add(x);//if no qualifier, add the value as read
                        else
                            //remove all qualifiers and replace delimiters with a blank space
                            col.Add(x.Replace(_FileSettings.Qualifier, "").Replace(_FileSettings.Delimiter, " "));
                    }
                }



                bool keepreading = true;

                // Unlike Load, blank lines are not skipped: an empty line yields one empty field.
                // rowId counts data lines from 1, not counting the header.
                while (sr.EndOfStream == false & keepreading)
                {
                    var line = sr.ReadLine(); //delimited

                    var data = new List<string>();

                    rowId++;

                    Logging.ToLog("LoadByLine - Data: " + line);

                    string[] entries;

                    if (_FileSettings.Qualifier == "")
                    {//Split the line of values on the delimiter
                        entries = line.Split(new[] { delimiter + qualifier }, StringSplitOptions.None);
                    }
                    else
                    {
                        // Data fields keep their qualifier characters and are not trimmed here.
                        entries = System.Text.RegularExpressions.Regex.Split(line, Pattern);
                    }

                    // Add columns
                    DataTable dtTemp = new DataTable();

                    //BUILD COLUMN NAMES
                    if (col.Count() < 1) //col is empty when no header is found
                    {
                        // Without a header, names come from the first data line's field count.
                        // They stay in col for all later lines.
                        for (int i = 0; i < entries.Count(); i++)
                        {
                            col.Add("Column" + (i + 1));// Add generic header
                        }
                    }

                    //Check for duplicate columns
                    List<DuplicateColumns> dupecols = new List<DuplicateColumns>();

                    // The duplicate check and the column set are rebuilt for every line, using the
                    // same rules as Load.
                    foreach (string s in col)
                    {
                        if (dupecols.Count(k => k.ColumnName == s) > 0)
                        {
                            //duplicate column found, lets name it
                            string sCol = "col";
                            foreach (DuplicateColumns k in dupecols)
                            {
                                if (k.ColumnName == s)
                                {
                                    //increment the count
                                    k.Count = k.Count + 1;
                                    sCol = k.ColumnName + k.Count.ToString();
                                }
                            }

                            //Add column to the data table
                            dtTemp.Columns.Add(sCol);
                        }
                        else
                        {
                            //Column not used yet, lets add it to the data table
                            dtTemp.Columns.Add(s);

                            dupecols.Add(new DuplicateColumns(s));

                        } //End else

                    } //End foreach

                    // Check to see if the counts match, if not, need to add 
                    // additional fields
                    int cnt2 = dtTemp.Columns.Count;
                    if (cnt2 == 0) cnt2 = 1;
                    while (dtTemp.Columns.Count < ColumnHeaderCount)
                    {
                        // Add fields until columns are matched
                        dtTemp.Columns.Add("Column" + cnt2.ToString());
                        cnt2++;
                    }

                    //HANDLE THE CASE WHERE THE NUMBER OF ENTRIES IS GREATER THAN THE NUMBER OF COLUMNS
                    while (dtTemp.Columns.Count < entries.Length)
                        dtTemp.Columns.Add("ColumnTemp_" + Guid.NewGuid().ToString().Replace("-", "").Replace("_", "").Trim());//Innocuous column

                    // Extra fields beyond the named columns get random ColumnTemp_ columns so the
                    // row fits. The cast passes the array as the row's values.
                    dtTemp.Rows.Add((Object[])entries);

                    //Build RowRead Event Args
                    RowReadEventArgs rer = new RowReadEventArgs();

                    rer.Line = line;
                    rer.ContinueReading = true;//Set initial data
                    rer.Row = dtTemp.Rows[0];
                    rer.RowIndex = rowId;

                    if (RowRead != null)
                    {
                        // The sender is a new object, not this instance.
                        RowRead(new object(), rer);
                    }

                    keepreading = rer.ContinueReading;
                } //end while not end of stream



                sr.Close();
                sr.Dispose();

            } // End StreamReader
        } // End LoadByLine
        #endregion

        public List<string> ColumnNames
        {
            get
            {
                //return a list of the column names from the file
                List<string> cols = new List<string>();
                if (_fileName != null && File.Exists(_fileName))
                {
                    using (StreamReader sr = new StreamReader(FileName))
                    {
                        if (!sr.EndOfStream)
                        {
                            // Loads at most 300 non-blank lines, so padding columns reflect only
                            // the widest of those lines. The result is empty when the file is
                            // missing or empty.
                            DataTable dt = Load(300);
                            foreach (DataColumn dc in dt.Columns)
                            {
                                cols.Add(dc.ColumnName);
                            }
                        }
                    }
                }

                return cols;
            }
        }


        /// <summary>
        /// Never returns false. A blank name or a missing file throws instead.
        /// </summary>
        public bool FileFound()
        {
            if (_fileName == null || _fileName == "") throw new Exception("File name has not been populated, please populate the file name and try again.");

            if (File.Exists(_fileName))
                return true;
            else
                throw new Exception("The file `" + _fileName + "` was not found or is inaccessible.");
        }

        public event EventHandler<RowReadEventArgs> RowRead;


        public IFileSettings FileSettings
        {
            get { return _FileSettings; }
            set
            {
                // Only a TextFile is accepted; anything else, including null, throws. The
                // settings' FileType is copied into this class's FileType.
                if (value is TextFile)
                {
                    _FileSettings = (TextFile)value;
                    _FileType = _FileSettings.FileType;
                }
                else throw new Exception("File settings must be delimited file settings.");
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
            get { return true; }
        }
    }
}
