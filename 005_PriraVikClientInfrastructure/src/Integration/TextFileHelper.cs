/*
 * Reads a delimited text file and returns a DataTable holding only the rows whose chosen column
 * equals a search value. Header mode reads column names from the first line and finds the index
 * column by name. Otherwise IndexName must hold a zero-based column number. Fields may be wrapped
 * in a qualifier string, and the delimiter setting accepts TAB as a word. All settings must be
 * filled in before GetRows is called, because Qualifier and Delimiter are used without null
 * checks.
 */
using PriraVik.DataHelper.ImportSource;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace PriraVik.Client.Infrastructure.Integration
{
    public class TextFileHelper
    {
        public const string TAB = "\t";

        public string Qualifier { get; set; }
        public string Delimiter { get; set; }
        public Boolean ColumnHeaders { get; set; }
        public string IndexName { get; set; }
        public string FileName { get; set; }
        public Boolean ReturnAfterFirstFind { get; set; }

        /// <summary>
        /// Reads the whole file line by line unless ReturnAfterFirstFind stops it at the first
        /// match; any failure is rethrown with its message prefixed by "Error loading text file: ".
        /// </summary>
        public DataTable GetRows(string seachValue)
        {
            DataTable table = new DataTable("Results");
            DataTable resultTable = new DataTable();
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(this.FileName);
                if (reader.EndOfStream)
                {
                    throw new Exception("Error loading text file: file returned an End Of Stream before any reading could occur.");
                }
                // Changes the property itself, so later calls see the tab character instead of the
                // word.
                if (this.Delimiter.ToUpper().Trim() == "TAB") this.Delimiter = "\t";
                int columnCount = 0;
                List<string> headers = new List<string>();
                if (this.ColumnHeaders == true)
                {
                    string rowData = reader.ReadLine();

                    // A leading and a trailing qualifier are stripped so that splitting on
                    // qualifier+delimiter+qualifier leaves clean names.
                    if (this.Qualifier != "")
                    {
                        int qlen = this.Qualifier.Length;

                        if (rowData.Substring(0, qlen) == this.Qualifier)
                        {
                            rowData = rowData.Substring(qlen);
                        }

                        int strStart = rowData.Length - qlen;
                        string End = rowData.Substring(strStart);
                        if (End == this.Qualifier)
                        {
                            rowData = rowData.Substring(0, strStart);
                        }
                    }
                    // With qualifier " and delimiter , the line "a","b" becomes a","b after
                    // stripping and splits on "," into a and b.
                    string[] headerFields = rowData.Split(new string[] { this.Qualifier + this.Delimiter + this.Qualifier }, StringSplitOptions.None);
                    columnCount = headerFields.Length;
                    foreach (string header in headerFields)
                    {
                        headers.Add(header.Trim().ToUpper());
                    }
                }
                List<string[]> matchedRows = new List<string[]>();
                // Header lookup is by name, trimmed and compared in upper case; without headers
                // the position is parsed from IndexName, and a missing or non-numeric value stays
                // -1.
                int indexColumn = -1;
                if (this.ColumnHeaders == true)
                {
                    indexColumn = headers.IndexOf(this.IndexName.ToUpper().Trim());
                }
                else
                {
                    //not autoindex so indexname should be a int value always
                    int data = -1;
                    if (this.IndexName != null)
                    {
                        if (int.TryParse(this.IndexName, out data))
                        {
                            indexColumn = data;
                        }
                    }
                }
                // Checked before reading any data row, so a bad index name fails at once.
                if (indexColumn < 0) throw new Exception("Invalid column index for comparing.  Ensure the column name or index is correct.");
                int matchCount = 0;
                bool keepReading = true;
                while (!reader.EndOfStream && keepReading)
                {
                    List<string> fields;
                    string line = reader.ReadLine();
                    // With a qualifier set, lines too short to hold one are skipped instead of
                    // being split.
                    if (this.Qualifier != "" && line.Length < this.Qualifier.Length) continue;

                    
                    fields = new List<string>();
                    
                    if (this.Qualifier != "")
                    {
                        int qlen = this.Qualifier.Length;

                        if (line.Substring(0, qlen) == this.Qualifier)
                        {
                            line = line.Substring(qlen);
                            if (line.Length < qlen) continue;
                        }

                        int strStart = line.Length - qlen;
                        string End = line.Substring(strStart);
                        if (End == this.Qualifier)
                        {
                            line = line.Substring(0, strStart);
                        }
                    
                    }

                    // Same split as the header line; a line with no qualifier-delimiter-qualifier
                    // sequence becomes one field.
                    string[] lineFields = line.Split(new string[] { this.Qualifier + this.Delimiter + this.Qualifier }, StringSplitOptions.None);

                    // The widest row seen sets how many columns the table needs, even if it was
                    // not a match.
                    if (lineFields.Length > columnCount)
                    {
                        columnCount = lineFields.Length;
                    }

                    foreach (string field in lineFields){
                    
                        string fieldValue = field;
                        // Any qualifier characters left inside a field are removed along with
                        // surrounding spaces.
                        if (this.Qualifier.Length > 0)
                        {
                            fieldValue = fieldValue.Replace(this.Qualifier, "");
                        }
                        fieldValue = fieldValue.Trim();
                        fields.Add(fieldValue);
                    }

                    // Rows too short to reach the index column are skipped, not treated as errors.
                    if (fields.Count > indexColumn)
                    {
                        
                        string indexValue = fields[indexColumn];
                        // The comparison ignores case and surrounding spaces on both sides.
                        if (indexValue.ToUpper().Trim() == seachValue.Trim().ToUpper())
                        {
                            matchedRows.Add(fields.ToArray());
                            if (this.ReturnAfterFirstFind == true) keepReading = false;
                            matchCount++;
                        }
                    }
                    
                }
                reader.Close();
                reader.Dispose();
                List<DuplicateColumns> headerCounts = new List<DuplicateColumns>();


                // A repeated header name gets a count appended from its DuplicateColumns entry,
                // which is bumped on each repeat, so every column name is distinct.
                foreach (string header in headers)
                {
                    if (headerCounts.Count(k => (k.ColumnName == header)) > 0)
                    {
                        string columnName = "col";
                        foreach (DuplicateColumns column in headerCounts)
                        {
                            if (column.ColumnName == header)
                            {
                                column.Count++;
                                columnName = column.ColumnName + column.Count.ToString();
                            }
                        }
                        resultTable.Columns.Add(columnName);
                    }
                    else
                    {
                        resultTable.Columns.Add(header);
                        headerCounts.Add(new DuplicateColumns(header));
                    }
                }
                // Padding columns continue the count from the existing columns: with two headers
                // and four-field rows, Column2 and Column3 are added; with no headers and three
                // fields, Column1 to Column3.
                int columnNumber = resultTable.Columns.Count;
                if (columnNumber == 0) columnNumber = 1;
                while (resultTable.Columns.Count < columnCount)
                {
                    resultTable.Columns.Add("Column" + columnNumber.ToString());
                    columnNumber++;
                }
                foreach (string[] row in matchedRows)
                {
                    resultTable.Rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                // The reader is closed here only if the failure happened before the normal close
                // above.
                if (reader != null) reader.Dispose();
                throw new Exception("Error loading text file: " + ex.Message.ToString());
            }

            return resultTable;
        }
    }
}
