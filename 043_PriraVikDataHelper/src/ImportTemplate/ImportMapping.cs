using System;
using PriraVik.DataHelper.Translation;
using PriraVik.DataHelper;

namespace PriraVik.DataHelper.ImportTemplate
{
    /// <summary>
    /// Provide the full mapping of path to a particular type and how to handle it once it is there.
    /// </summary>
    [Serializable]
    public class ImportMapping
    {
        public string UniqueMappingID { get; set; }
        /// <summary>
        /// Generic assignment whatever the destination is. Could be xls column, db column, group of values, etc.
        /// </summary>
        public string DestinationPath { get; set; }

        /// <summary>
        /// Optional human readable name for this mapping.  
        /// </summary>
        public string DestinationDescription { get; set; }

        /// <summary>
        /// The type for the latest ending destination.  Like if the destination is mapped to "Order.Count", the destination type should be "Int32"
        /// </summary>
        public string DestinationTypeString { get; set; }

        /// <summary>
        /// Source information, like the translation method, etc
        /// </summary>
        public TranslationMapping Source { get; set; }



        public ImportMapping()
        {
            DestinationPath = "";
            DestinationDescription = "";
            Source = new TranslationMapping();
            DestinationTypeString = (typeof(String)).ToString();
            // A GUID plus a creation timestamp, e.g. "<guid>_20240101_130501_12345"; the GUID
            // alone makes the ID unique.
            UniqueMappingID = Guid.NewGuid().ToString() + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fffff");
        }


    }
}
