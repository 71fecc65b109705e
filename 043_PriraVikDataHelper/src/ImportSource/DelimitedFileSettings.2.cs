/*
 * Holds the options that DelimitedFileImport reads: the field delimiter, an optional qualifier
 * around fields, and whether the first line is a header.
 */
using System;

namespace PriraVik.DataHelper.ImportSource
{
    [Serializable]
    public class DelimitedFileSettings :
        IFileSettings
    {
        #region Variables
        private string _SampleText;
        public string SampleText
        {
            get { return _SampleText; }
            set { _SampleText = value; }
        }
        /// <summary>
        /// Defaults are a header row and an empty qualifier and delimiter. DelimitedFileImport's
        /// own constructor sets a comma and a backtick instead.
        /// </summary>
        private bool _Headers=true;
        private string _Qualifier="";
        private string _Delimiter="";
       
        #endregion

        #region Constructors
        public DelimitedFileSettings()
        {
            _Headers = true;
            _Qualifier = "";
            _Delimiter = "";
            SampleText = "";
        }
        #endregion

        #region Properties
        /// <summary>
        /// Character or set of characters seperating each field.
        /// </summary>
        public string Delimiter
        {
            get
            {
                return _Delimiter;
            }
            set
            {
                // The importer also accepts the word TAB, in any case and with surrounding spaces,
                // and treats it as a tab character.
                _Delimiter = value;
            }
        }
        /// <summary>
        /// Character or set of characters containing each field.
        /// </summary>
        public string Qualifier
        {
            get
            {
                return _Qualifier;
            }
            set
            {
                // Leaving this empty makes DelimitedFileImport look for double or single quotes
                // around fields instead.
                _Qualifier = value;
            }
        }
        /// <summary>
        /// Determines if there are column headers in the first row or not.
        /// </summary>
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
        #endregion
    }
}
