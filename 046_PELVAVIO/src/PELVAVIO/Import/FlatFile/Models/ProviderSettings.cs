/*
 * Holds a source's schema file, drop folder and input file type for XML storage; new instances
 * start with empty paths and UTF-8.
 */
using System;

namespace PELVAVIO.Import.FlatFile.Models
{
    [Serializable]
    public class ProviderSettings
    {
        public string SchemaFile { get; set; }
        public string DropFolder { get; set; }
        public string InputFileType { get; set; }

        public ProviderSettings()
        {
            SchemaFile = "";
            DropFolder = "";
            InputFileType = Constants.UTF8;
        }
    }
}
