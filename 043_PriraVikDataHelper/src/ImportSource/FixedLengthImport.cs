/*
 * Reads fixed-width text into a DataTable by cutting each line into the widths listed in the
 * settings' Fields. The source is FileName, or TextToLoadInsteadOfFile when that file is missing.
 * When ColumnHeaders is set, the first line is cut the same way to name the columns; otherwise the
 * field names are used. Load returns all rows or the first MaxRows, LoadRows keeps only rows whose
 * value in one column matches, and LoadByLine keeps nothing and hands each row to RowRead
 * handlers. Each read raises RowRead after adding a row, and a handler stops the read by clearing
 * ContinueReading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;

namespace PriraVik.DataHelper.ImportSource
{
    public class FixedLengthImport : IFileDataSource
    {
        /// <summary>
        /// Replaced through FileSettings; the constructor starts it with a default object so
        /// GetData and the column setup have settings before any are assigned.
        /// </summary>
        FixedLengthFileSettings _fixedLengthFileSettings;
        string _fileName  ;
        string _SampleText;
        /// <summary>
        /// Text parsed in place of a file when FileName is null, blank or names no existing file;
        /// null is treated as empty text.
        /// </summary>
        public string TextToLoadInsteadOfFile
        {
            get { return _SampleText; }
            set { _SampleText = value; }
        } //end prop

        public FixedLengthImport() 
        {
            _fixedLengthFileSettings = new FixedLengthFileSettings();
        } 

        /// <summary>
        /// Returns true, meaning LoadByLine can be used with this source.
        /// </summary>
        public bool ParseByLinesAvailable
        {
            get { return true; }
        }
        /// <summary>
        /// Reads every data line, or stops once MaxRows rows have been read; the work is done by
        /// the private overload.
        /// </summary>
        public DataTable Load(int? MaxRows = null)
        {
            return Load(MaxRows, false, "", "");
        }

        /// <summary>
        /// Keeps rows whose value in Column equals value after trimming, ignoring case. Column is a
        /// header name, a number, or "col" followed by a number, with numbers counted from zero.
        /// </summary>
        public DataTable LoadRows(string value, string Column)
        {
            return Load(null, true, value, Column);
        }

        /// <summary>
        /// Shared reader for Load and LoadRows. It opens the source, builds the columns, then adds
        /// rows until the stream ends, a RowRead handler clears ContinueReading, or MaxRows is
        /// reached. Any failure is rethrown as a new Exception that carries only the original
        /// message.
        /// </summary>
        private DataTable Load(int? MaxRows = null, bool searchOnColumn = false, string value = "", string column = "")
        {
            DataTable dtLocal = new DataTable();
            System.IO.Stream fs=null;


            
            try
            {
                if (FileName == null || FileName.Trim() == "" || File.Exists(FileName) == false)
                {
                    if (_SampleText == null) _SampleText = "";
                    // ASCIIEncoding.UTF8 is the UTF-8 encoding, so the sample text becomes UTF-8
                    // bytes that the StreamReader reads back.
                    fs = new MemoryStream(ASCIIEncoding.UTF8.GetBytes(_SampleText));
                }
                else
                {
                    fs = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                }
                using (StreamReader sr = new StreamReader(fs))
                {
                    string[] data = new string[0];
                    // With headers on, the first line only names the columns and is not returned
                    // as a row; an empty source falls to the field-name branch instead.
                    if (sr.EndOfStream == false && _fixedLengthFileSettings.ColumnHeaders == true)
                    {
                        string line = sr.ReadLine();
                        data = GetData(line);
                        int modify = 1;
                        foreach (string s in data)
                        {
                            if (s.Length > 0)
                            {
                                string sOriginal = s;
                                int iNum = 1;
                                // Repeated header names get a counting suffix, so Name, Name, Name
                                // become Name, Name1, Name2.
                                while (dtLocal.Columns.Contains(sOriginal))
                                {
                                    sOriginal = s + iNum.ToString();
                                    iNum++;
                                } //end while
                                dtLocal.Columns.Add(sOriginal);
                            }
                            else
                            {
                                // Blank header cells are named Unknown1, Unknown2 and so on, in
                                // order.
                                dtLocal.Columns.Add("Unknown" + modify.ToString());
                                modify++;
                            }
                        } //end for
                    }
                    else
                    {
                        // Without a header row, each FixedLengthField supplies one column in
                        // settings order, matching the slices GetData returns.
                        foreach (FixedLengthField col in _fixedLengthFileSettings.Fields)
                        {
                            dtLocal.Columns.Add(col.FieldName);
                        } //end for
                    } //end if has headers

                    // Stays negative unless a column is found below.
                    int columnIndex = -5;
                    if (searchOnColumn == true && column != null)
                    {
                        int iNumeric = -2;
                        int iON = 0;
                        // Name matching trims and ignores case, and the loop does not break, so
                        // when two columns match, the later one is used.
                        foreach (DataColumn dc in dtLocal.Columns)
                        {
                            //first try 
                            if (dc.ColumnName.ToUpper().Trim() == column.ToString().Trim().ToUpper())
                            {
                                columnIndex = iON;
                            }
                            iON++;
                        }

                        // Used when no name matched: "col3" and "3" both pick index 3, while a
                        // negative or non-numeric suffix leaves the index unset.
                        if (columnIndex < 0)
                        {
                            if (column.ToLower().StartsWith("col") == true)
                            {
                                string test = column.Substring(3);
                                if (int.TryParse(test, out iNumeric) == true && iNumeric > -1)
                                {
                                    columnIndex = iNumeric;
                                }
                            }
                            else if (int.TryParse(column, out iNumeric) == true && iNumeric > -1)
                            {
                                columnIndex = iNumeric;
                            }
                        }
                    }

                    bool continueReading = true;
                    // Counts data lines read, starting at 0, which is why MaxRows is compared with
                    // iCounter + 1.
                    int iCounter = 0;
                    while (sr.EndOfStream == false && continueReading != false)
                    {
                        string line = sr.ReadLine();
                        data = GetData(line);

                        if (searchOnColumn == false)
                        {
                            // Rows.Add takes the string array as the row's values in column order.
                            DataRow dr = dtLocal.Rows.Add(data);
                            //check for event to end reading
                            RowReadEventArgs te = new RowReadEventArgs();
                            te.Line = line;
                            te.ContinueReading = true;
                            te.Row = dr;
                            // The sender is a new object, not this reader, and the row is already
                            // in the table when handlers see it.
                            if (RowRead != null){RowRead(new object(), te);}
                            continueReading = te.ContinueReading;


                            //Check count of rows
                            if (continueReading == true && MaxRows.HasValue == true && MaxRows.Value <= iCounter + 1)
                            {
                                continueReading = false;
                            }
                        }
                        else
                        {
                            //search on value at column
                            if (data[columnIndex].ToUpper().Trim() == value.Trim().ToUpper())
                            {
                                // A matching line is added and announced as in Load, but here
                                // MaxRows is compared with the number of lines read, matched or
                                // not, because iCounter rises on every line.
                                DataRow dr = dtLocal.Rows.Add(data);
                                //check for event to end reading
                                RowReadEventArgs te = new RowReadEventArgs();
                                te.Line = line;
                                te.ContinueReading = true;
                                te.Row = dr;
                                if (RowRead != null) { RowRead(new object(), te); }
                                continueReading = te.ContinueReading;


                                //Check count of rows
                                if (continueReading == true && MaxRows.HasValue == true && MaxRows.Value <= iCounter + 1)
                                {
                                    continueReading = false;
                                }
                            }


                        }//end if
                        iCounter++;
                    } //end while
                }//end using
            } //end try
            catch (Exception ex)
            {
                Exception ee = new Exception("Error loading text file: " + ex.Message.ToString());
                throw ee;
            } //end try catch

            if (fs != null)
            {
                fs.Close();
                fs.Dispose();
                fs = null;
            }
            return dtLocal;
        } //end method

        /// <summary>
        /// Streams FileName without keeping rows: each row is built into a local table and passed
        /// to RowRead with a RowIndex counted from 1, which Load leaves at 0. Unlike Load, it reads
        /// only a real file, with no sample-text fallback and no row limit.
        /// </summary>
        public void LoadByLine()
        {
            DataTable dtLocal = new DataTable();


            try
            {
                using (StreamReader sr = new StreamReader(FileName))
                {
                    int iCounter = 0;
                    if (sr.EndOfStream == false && _fixedLengthFileSettings.ColumnHeaders == true)
                    {
                        string line = sr.ReadLine();
                        string[] data = GetData(line);
                        int modify = 1;
                        foreach (string s in data)
                        {
                            if (s.Length > 0)
                            {
                                string sOriginal = s;
                                int iNum = 1;
                                while (dtLocal.Columns.Contains(sOriginal))
                                {
                                    sOriginal = s + iNum.ToString();
                                    iNum++;
                                } //end while
                                dtLocal.Columns.Add(sOriginal);
                            }
                            else
                            {
                                dtLocal.Columns.Add("Unknown" + modify.ToString());
                                modify++;
                            }
                        } //end for
                    }
                    else
                    {
                        foreach (FixedLengthField col in _fixedLengthFileSettings.Fields)
                        {
                            dtLocal.Columns.Add(col.FieldName);
                        } //end for
                    } //end if has headers

                    bool continueReading = true;
                    while (sr.EndOfStream == false && continueReading != false)
                    {
                        iCounter++;
                        string line = sr.ReadLine();
                        string[] data = GetData(line);
                        DataRow dr = dtLocal.Rows.Add(data);
                        //check for event to end reading
                        RowReadEventArgs te = new RowReadEventArgs();
                        te.Line = line;
                        te.ContinueReading = true;
                        te.Row = dr;
                        te.RowIndex = iCounter;
                        if (RowRead != null) { RowRead(new object(), te); }
                        continueReading = te.ContinueReading;
                    } //end while
                }//end using
            } //end try
            catch (Exception ex)
            {
                Exception ee = new Exception("Error loading text file: " + ex.Message.ToString());
                throw ee;
            } //end try catch
        } //end method

        public event System.EventHandler<RowReadEventArgs> RowRead;

        /// <summary>
        /// The column names that Load gives for the current file and settings, read from its first
        /// 300 lines as the other file sources do; empty when the file does not exist.
        /// </summary>
        public List<string> ColumnNames
        {
            get
            {
                List<string> ret = new List<string>();
                if (_fileName != null && File.Exists(_fileName))
                {
                    // Load(300) reads the header and up to 300 rows, and raises RowRead for each
                    // of those rows as any other load does.
                    foreach (DataColumn dc in Load(300).Columns)
                    {
                        ret.Add(dc.ColumnName);
                    }
                }
                return ret;
            }
        }

        public IFileSettings FileSettings
        {
            get {return _fixedLengthFileSettings ;}
            // Only FixedLengthFileSettings is accepted; any other type, or null, throws.
            set {if (value is FixedLengthFileSettings ) {_fixedLengthFileSettings = (FixedLengthFileSettings )value;} else {throw new Exception("File settings must be Fixed Length File Settings") ;} }
        }

        /// <summary>
        /// Cuts a line into one trimmed value per field, moving startAt forward by each
        /// FieldLength. With widths 3 and 5 and the line ABCDEFG, the values are ABC and DEFG,
        /// because a field that runs past the end takes whatever is left.
        /// </summary>
        private string[] GetData(string strIn)
        {
            List<string> lsRow = new List<string>();

            int startAt = 0;            
            foreach (FixedLengthField fl in _fixedLengthFileSettings.Fields)
            {
                string sValData = "";
                // A field that starts past the end of the line makes Substring throw; the catch
                // leaves that value empty, so the array still has one entry per field.
                try
                {
                    if (startAt + fl.FieldLength > strIn.Length)
                    {
                        sValData = strIn.Substring(startAt);
                    }
                    else
                    {
                        sValData = strIn.Substring(startAt, fl.FieldLength);
                    }
                }
                catch (Exception)
                {
                }
                startAt += fl.FieldLength;
                // Carriage returns and line feeds are removed as well as outer spaces.
                lsRow.Add(sValData.Trim().Replace("\n","").Replace("\r",""));
            } //end for

            return lsRow.ToArray();            
        } //end method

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
    } //end class
} //end namespace
