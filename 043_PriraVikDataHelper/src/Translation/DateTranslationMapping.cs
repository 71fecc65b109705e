/*
 * Input and output date formats for the date-format step; the input format starts empty and the
 * output format defaults to MM/dd/yyyy.
 */
using System;

namespace PriraVik.DataHelper.Translation
{
    [Serializable]
    public class DateTranslationMapping
    {
        public string InputFormat { get; set; }
        public string OutputFormat { get; set; }

        public DateTranslationMapping()
        {
            InputFormat = "";
            OutputFormat = "MM/dd/yyyy";
        }
    }
}
