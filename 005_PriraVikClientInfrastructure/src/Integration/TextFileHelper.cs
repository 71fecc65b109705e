using PriraVik.DataHelper.ImportSource;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace PriraVik.Client.Infrastructure.Integration
{
    /// <summary>
    /// Scans a delimited text file and returns every row whose index column equals the search
    /// value, ignoring case and surrounding spaces.
    /// </summary>
    public class TextFileHelper
    {
        public const string TAB = "\t";

        public string Qualifier { get; set; }
        public string Delimiter { get; set; }
        public Boolean ColumnHeaders { get; set; }
        public string IndexName { get; set; }
        public string FileName { get; set; }
        public Boolean ReturnAfterFirstFind { get; set; }

        public DataTable GetRows(string seachValue)
        {
            DataTable table = new DataTable("Results");
            DataTable table2 = new DataTable();
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(this.FileName);
                if (reader.EndOfStream)
                {
                    Exception exception = new Exception("Error loading text file: file returned an End Of Stream before any reading could occur.");
                    throw exception;
                }
                // "TAB" in any case, padded with spaces, is accepted as a name for the tab
                // character.
                if (this.Delimiter.ToUpper().Trim() == "TAB") this.Delimiter = "\t";
                int num = 0;
                List<string> list = new List<string>();
                if (this.ColumnHeaders == true)
                {
                    string rowData = reader.ReadLine();

                    // Only one leading and one trailing qualifier are stripped, so the split on
                    // qualifier+delimiter+qualifier splits only between fields. For "a","b" this
                    // gives a and b. Qualifier must not be null, and a line shorter than the
                    // qualifier makes Substring throw.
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
                    // Header names are trimmed and upper-cased, so IndexName matching is
                    // case-insensitive.
                    string[] strArray = rowData.Split(new string[] { this.Qualifier + this.Delimiter + this.Qualifier }, StringSplitOptions.None);
                    num = strArray.Length;
                    foreach (string str3 in strArray)
                    {
                        list.Add(str3.Trim().ToUpper());
                    }
                }
                List<string[]> list2 = new List<string[]>();
                // With headers, IndexName is a column name. Without headers it must parse as a
                // zero-based column number. A negative result aborts.
                int @int = -1;
                if (this.ColumnHeaders == true)
                {
                    @int = list.IndexOf(this.IndexName.ToUpper().Trim());
                }
                else
                {
                    //not autoindex so indexname should be a int value always
                    int data = -1;
                    if (this.IndexName != null)
                    {
                        if (int.TryParse(this.IndexName, out data))
                        {
                            @int = data;
                        }
                    }
                }
                if (@int < 0) throw new Exception("Invalid column index for comparing.  Ensure the column name or index is correct.");
                int num3 = 0;
                bool flag = true;
                while (!reader.EndOfStream && flag)
                {
                    List<string> list5;
                    string str5 = reader.ReadLine();
                    if (this.Qualifier != "" && str5.Length < this.Qualifier.Length) continue;

                    
                    list5 = new List<string>();
                    
                    if (this.Qualifier != "")
                    {
                        int qlen = this.Qualifier.Length;

                        if (str5.Substring(0, qlen) == this.Qualifier)
                        {
                            str5 = str5.Substring(qlen);
                            if (str5.Length < qlen) continue;
                        }

                        int strStart = str5.Length - qlen;
                        string End = str5.Substring(strStart);
                        if (End == this.Qualifier)
                        {
                            str5 = str5.Substring(0, strStart);
                        }
                    
                    }

                    string[] strArray2 = str5.Split(new string[] { this.Qualifier + this.Delimiter + this.Qualifier }, StringSplitOptions.None);

                    // Tracks the widest row, so there are enough columns for every matched row.
                    if (strArray2.Length > num)
                    {
                        num = strArray2.Length;
                    }

                    foreach (string str7 in strArray2){
                    
                        string str8 = str7;
                        if (this.Qualifier.Length > 0)
                        {
                            // Removes any leftover qualifier characters inside a field after the
                            // split.
                            str8 = str8.Replace(this.Qualifier, "");
                        }
                        str8 = str8.Trim();
                        list5.Add(str8);
                    }

                    // Rows too short to have the index column are skipped rather than failing.
                    if (list5.Count > @int)
                    {
                        
                        string str9 = list5[@int];
                        if (str9.ToUpper().Trim() == seachValue.Trim().ToUpper())
                        {
                            list2.Add(list5.ToArray());
                            // Stops reading after the first match when asked; the count only
                            // covers the rows kept.
                            if (this.ReturnAfterFirstFind == true) flag = false;
                            num3++;
                        }
                    }
                    
                }
                reader.Close();
                reader.Dispose();
                List<DuplicateColumns> list4 = new List<DuplicateColumns>();


                foreach (string str6 in list)
                {
                    // A repeated header gets its per-name count as a suffix. Two NAME headers
                    // become NAME and NAME2, because DataTable rejects duplicate column names.
                    if (list4.Count(k => (k.ColumnName == str6)) > 0)
                    {
                        string str7 = "col";
                        foreach (DuplicateColumns column in list4)
                        {
                            if (column.ColumnName == str6)
                            {
                                column.Count++;
                                str7 = column.ColumnName + column.Count.ToString();
                            }
                        }
                        table2.Columns.Add(str7);
                    }
                    else
                    {
                        table2.Columns.Add(str6);
                        list4.Add(new DuplicateColumns(str6));
                    }
                }
                int num4 = table2.Columns.Count;
                // Extra columns for rows wider than the header are numbered from the current
                // column count, starting at 1 when there are no headers.
                if (num4 == 0) num4 = 1;
                while (table2.Columns.Count < num)
                {
                    table2.Columns.Add("Column" + num4.ToString());
                    num4++;
                }
                foreach (string[] strArray3 in list2)
                {
                    table2.Rows.Add(strArray3);
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the invalid-index one above, is rethrown with a common
                // prefix. The original exception is not attached.
                if (reader != null) reader.Dispose();
                Exception exception = new Exception("Error loading text file: " + ex.Message.ToString());
                throw exception;
            }

            return table2;
        }
    }
}
