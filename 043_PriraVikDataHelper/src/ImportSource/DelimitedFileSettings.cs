/*
 * Holds the delimiter, qualifier and header flag for delimited text. The defaults are a header
 * line with an empty delimiter and qualifier; DelimitedFileImport replaces them with comma and
 * backtick in its own constructor. The importer reads a Delimiter of TAB, in any letter case, as a
 * tab character.
 */
using System;

namespace PriraVik.DataHelper.ImportSource
{
    [Serializable]
    public class DelimitedFileSettings : IFileSettings 
    {        
        private bool _Headers = true;
        private string _Qualifier = "";
        private string _Delimiter = "";
        private string _SampleText; // used to provide a sample for outside discovery, not ever intended to be saved or serialized
        public string SampleText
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

        public DelimitedFileSettings ()
        {
            _Headers = true;
            _Qualifier = "";
            _Delimiter = "";
            SampleText = "";
        }

        public string Delimiter 
        { 
            get 
            { 
                return _Delimiter; 
            }
            set 
            { 
                _Delimiter = value; 
            }
        }

        /// <summary>
        /// With an empty qualifier, the importer skips its qualifier stripping and splits on the
        /// delimiter alone.
        /// </summary>
        public string Qualifier 
        { 
            get 
            { 
                return _Qualifier; 
            } 
            set 
            { 
                _Qualifier = value; 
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
    }
}
