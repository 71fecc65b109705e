/*
 * Options for delimited output, defaulting to a comma delimiter and a single-quote qualifier
 * around each value.
 */
using System;

namespace PriraVik.DataHelper.ExportSource
{
    [Serializable]
    public class DelimitedFileSettings
    {
        public string Delimiter { get; set; }
      
        public string Qualifier { get; set; }


        public DelimitedFileSettings()
        {
            Delimiter = ",";
               Qualifier = "'";
                
        }
    }
}
