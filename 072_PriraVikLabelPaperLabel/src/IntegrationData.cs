using System.Collections.Generic;

namespace PriraVik.Label.PaperLabel
{
    public class IntegrationData
    {
        public List<IntegrationField> IntegrationFields { get; set; } //store this a separate struct - this is data that will filled into replaced into fields during parsing.  not stored with a profile

        public List<string> LabelFiles { get; set; }

        public List<TableData> TableData { get; set; }

        /// <summary>
        /// All three lists start empty, so a new instance never holds null lists.
        /// </summary>
        public IntegrationData()
        {
            IntegrationFields = new List<IntegrationField>(); 
            LabelFiles = new List<string>();
            TableData = new List<TableData>();
        }
    }
}
