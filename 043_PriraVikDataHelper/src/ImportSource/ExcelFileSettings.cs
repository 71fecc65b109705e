/*
 * Holds the worksheet name, workbook format and header choice used by ExcelFileImport and
 * ExcelHelper. The defaults are no header row, the 2007-and-later format and an empty sheet name.
 * An import needs WorkSheetName set first. Any Version other than xls9x_2003 selects the ACE
 * provider.
 */
using System;

namespace PriraVik.DataHelper.ImportSource
{
    [Serializable]
    public class ExcelFileSettings : IFileSettings 
    {
        private bool _Headers;
        private ExcelVersion _Version;
        private string _WorkSheetName;
        public string WorkSheetName
        {
            get
            {
                return _WorkSheetName; 
            }
            set
            {
                _WorkSheetName = value; 
            }
        }

        public ExcelVersion Version
        {
            get
            {
                return _Version; 
            }
            set
            {
                _Version = value; 
            }
        }

        public bool ColumnHeaders
        {
            get 
            { 
                return _Headers; 
            }
            set 
            { 
                _Headers = value; 
            }
        }
        
        public ExcelFileSettings () 
        {
            ColumnHeaders = false; 
            Version = ExcelVersion.xls_2007Plus;  
            WorkSheetName = ""; 
        }
    }
}
