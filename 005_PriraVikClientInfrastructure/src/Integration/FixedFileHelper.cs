/*
 * Searches a fixed-width text file for lines whose chosen column equals a search value and returns
 * them as a DataTable. Every line, header included, is cut into fields by the ordered widths in
 * Fields. Column names come from a header line when ColumnHeaders is set, or from the field names
 * otherwise. IndexName picks the search column by header name, by field name, or by a zero-based
 * position written as "colN" or as a bare number. Any failure during the read is rethrown as a new
 * exception whose message begins "Error loading text file: ".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data;
namespace PriraVik.Client.Infrastructure.Integration {
    public class FixedFileHelper {
        public List<FixedField> Fields { get; set; }
        public String FileName { get; set; }
        public Boolean ColumnHeaders { get; set; }
        public String IndexName { get; set; }
        public FixedFileHelper() {
            Fields = new List<FixedField>();
            FileName = "";
            IndexName = "";
            ColumnHeaders = false;
        }
        /// <summary>
        /// Matching ignores case and surrounding spaces on both the cell and searchValue; each
        /// matching line becomes one row, and an empty table comes back when none match.
        /// </summary>
        public DataTable GetRows(String searchValue) {
            DataTable dataSource = new DataTable();
            String indx = IndexName.Trim();
            if (IndexName == null || IndexName == "") throw new Exception("IndexName was not set so the search column could not be found");
            try {
                using (StreamReader sr = new StreamReader(FileName)) {
                    var columns = new string[] { };
                    if (!sr.EndOfStream & ColumnHeaders) {
                        String hdrLine = sr.ReadLine();
                        columns = GetData(hdrLine);
                        int u = 1;
                        foreach (String s in columns) {
                            if (s.Length > 0) {
                                var curColumnName = s;
                                int index = 1;
                                // A name already in the table gets a counter appended until it no
                                // longer matches an existing column.
                                while (dataSource.Columns.Contains(curColumnName)) {
                                    curColumnName = s + index;
                                    index++;
                                }
                                dataSource.Columns.Add(curColumnName);
                            }
                            else {
                                // Blank header cells get numbered names, so two blank headers
                                // become Unknown1 and Unknown2.
                                dataSource.Columns.Add("Unknown" + u);
                                u++;
                            }
                        }
                    }
                    else {
                        foreach (FixedField fhdr in Fields) {
                            dataSource.Columns.Add(fhdr.Name);
                        }
                    }
                    // Negative start values mark the search column as not yet found.
                    int indexCol = -5;
                    int indexCol2 = -2;
                    int colum = 0;
                    foreach (String colName in columns) {
                        // Header text is compared before duplicates are renamed, and a later match
                        // overwrites an earlier one, so the last header with that name wins.
                        if (colName.ToUpper().Trim() == indx.ToString().Trim().ToUpper()) {
                            indexCol = colum;
                        }
                        colum++;
                    }
                    // Field names are used only when no header line was read.
                    if (columns == null || columns.Length == 0) {
                        int u = 0;
                        foreach (FixedField fhdr in Fields) {
                            if (fhdr.Name.ToUpper() == indx.ToString().Trim().ToUpper()) {
                                indexCol = u;
                            }
                            u++;
                        }
                    }
                    if (indexCol < 0) {
                        // A name such as "col3" or "3" selects the fourth field; if nothing
                        // resolves, indexCol stays negative and the first data line fails on the
                        // lookup, which surfaces as the wrapped error.
                        if (indx.ToLower().StartsWith("col")) {
                            String indxNum = indx.Substring(3);
                            if (Int32.TryParse(indxNum, out indexCol2)) {
                                if (indexCol2 > -1) indexCol = indexCol2;
                            }
                        }
                        else {
                            if (Int32.TryParse(indx, out indexCol2)) {
                                if (indexCol2 > -1) indexCol = indexCol2;
                            }
                        }
                    }
                    var count = true;
                    int rowCnt = 0;
                    while (!sr.EndOfStream & count) {
                        String strDLine = sr.ReadLine();
                        String[] newLine = GetData(strDLine);
                        if (newLine[indexCol].ToUpper().Trim() == searchValue.Trim().ToUpper()) {
                            // The string array becomes the row values, one per field, matching the
                            // column count built above.
                            dataSource.Rows.Add(newLine);
                        }
                        rowCnt++;
                    }
                }
            }
            catch(Exception ex) {
                Exception retEx = new Exception("Error loading text file: " + ex.Message.ToString());
                throw retEx;
            }
            return dataSource;
        }

        /// <summary>
        /// Slices the line into consecutive fields, each starting where the widths before it add
        /// up. A field that runs past the end takes whatever remains, and one starting beyond the
        /// end stays empty: with widths 3, 4, 5 and line "ABCDE" the values are "ABC", "DE" and "".
        /// Each value is trimmed and stripped of line breaks.
        /// </summary>
        private String[] GetData(String strIn) {
            List<String> newLine = new List<String>();
            int totalLen = 0;
            foreach (FixedField fld in Fields) {
                String add = "";
                try {
                    if ((totalLen + fld.Length) > strIn.Length) {
                        add = strIn.Substring(totalLen);
                    }
                    else {
                        add = strIn.Substring(totalLen, fld.Length);
                    }
                }
                catch(Exception) { }
                totalLen += fld.Length;
                newLine.Add(add.Trim().Replace("\n", "").Replace("\r", ""));
            }
            return newLine.ToArray();
        }
    }
}
