/*
 * Serializable settings for one XML source: a stylesheet path and an XML file path.
 */
using System;
using System.Xml.Serialization;

namespace PriraVik.Desktop.ImportExport.XMLFile.Models
{
    [Serializable()]
    public class ProviderSettings
    {
        public ProviderSettings()
        {
            // Empty defaults keep both paths non-null, so callers can Trim them without first
            // checking for null.
            SchemaFile = "";
            XMLFile = "";
        }

        public string SchemaFile { get; set; }
        public string XMLFile { get; set; }
    }
}
