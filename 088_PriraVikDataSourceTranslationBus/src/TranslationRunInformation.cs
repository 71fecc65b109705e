/*
 * Carries the parameters for one translation run: the stored translation's ID, the input and
 * output file paths, append-date and completion-notice flags, and extra keyed values.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.DataSourceTranslation.BusinessObjects
{
    public class TranslationRunInformation
    {
        public int DatabaseID  { get; set; }
        public bool NotifyComplete  { get; set; }
        public string InputFile { get; set; }
        public string OutputFile { get; set; }
        public bool AppendDate { get; set; }

        public Dictionary<string, Object> AdditionalKeys { get; set; }

        public TranslationRunInformation()
        {
            // Uses a plain int starting at -1, unlike the nullable TranslationItem.DatabaseID.
            DatabaseID = -1;
            NotifyComplete = false;
            InputFile = "";
            OutputFile = "";
            AppendDate = false;
            AdditionalKeys = new Dictionary<string, object>();
        }
    }
}
