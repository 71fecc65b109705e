/*
 * Holds the delimiter and qualifier text for delimited export, defaulting to a comma and a single
 * quote.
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
