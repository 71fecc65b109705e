/*
 * Holds the header choice and the ordered FixedLengthField definitions for fixed-width files.
 * ColumnHeaders defaults to false and Fields to an empty list. The list is handed out by
 * reference, so adding to it changes these settings.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.DataHelper.ImportSource
{
    [Serializable]
    public class FixedLengthFileSettings : IFileSettings
    {
        private bool _colunnHeaders;
        private List<FixedLengthField> _fields;
        public List<FixedLengthField> Fields  
        { 
            get
            {
                return _fields;
            }
            set
            {
                _fields = value; 
            }
        }

        public bool ColumnHeaders
        {
            get 
            { 
                return _colunnHeaders; 
            }
            set 
            { 
                _colunnHeaders = value; 
            }
        }


        public FixedLengthFileSettings()
        {
            _colunnHeaders = false; 
            _fields = new List<FixedLengthField>(); 
        }

    }
}
