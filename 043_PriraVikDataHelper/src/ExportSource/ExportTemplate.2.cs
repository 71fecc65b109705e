/*
 * Saves and loads a named export setup as XML with XmlSerializer, and builds the file names such
 * templates use. A template pairs ExportFileSettings with a display name, a default output file
 * name, and text naming the exported data type and its assembly. Loading replaces this instance's
 * properties with the values read from the XML instead of returning a new object.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace PriraVik.DataHelper.ExportSource
{
    [Serializable]
    public class ExportTemplate
    {
        public const string TemplateName = "ExportTemplate";
        public const string FileEnding = "_ExportTemplate.XML";
        public string DefaultFileName { get; set; }
        public string Name { get; set; }
        public string ExportDataTypeString { get; set; }
        public string ExportDataTypeAssembly { get; set; }
        public ExportFileSettings Settings { get; set; }
        public ExportTemplate()
        {
            Name = "";
            DefaultFileName = "";            
            ExportDataTypeString = "";
            ExportDataTypeAssembly = "";
            Settings = new ExportFileSettings();
        }
        public string GetFormattedFileName(string Name, Type objectType)
        {
            // Uses the Name argument, not the property: type My.Order with the name " Weekly "
            // gives My.Order_Weekly_ExportTemplate.XML.
            return objectType.ToString() + "_" + Name.Trim() + FileEnding;
        }
        public string GetNameFromFormattedFileName(string fileName, Type objectType)
        {
            // Reverses that format by deleting the suffix and the type prefix, so the name above
            // comes back as Weekly. String.Replace removes every occurrence of either text.
            return fileName.Replace(FileEnding, "").Replace(objectType.ToString() + "_", "").Trim();
        }
        public void SaveFile(string fileName)
        {
            if (File.Exists(fileName)) File.Delete(fileName);
            File.WriteAllText(fileName, GetXML());
            FileSecurity.AdjustReadWriteFile(fileName);
        }
        public void LoadFile(string fileName)
        {
            string xml = File.ReadAllText(fileName);
            LoadXML(xml);
        }
        public string GetXML()
        {
            string str = "";
            XmlSerializer xmlSer = new XmlSerializer(typeof(ExportTemplate));
            using (MemoryStream ms = new MemoryStream())
            {
                xmlSer.Serialize(ms, this);
                // The stream is rewound after serializing, so ReadToEnd returns the whole
                // document.
                ms.Position = 0;
                using (StreamReader sr = new StreamReader(ms))
                {
                    str = sr.ReadToEnd();
                }
            }
            return str;
        }
        public void LoadXML(string xml)
        {
            XmlSerializer xmlSer = new XmlSerializer(typeof(ExportTemplate));
            using (StringReader sr = new StringReader(xml))
            {
                // Deserializes into a temporary template and copies its five properties across, so
                // any references already held to this object see the loaded values.
                ExportTemplate et = (ExportTemplate)xmlSer.Deserialize(sr);
                DefaultFileName = et.DefaultFileName;
                ExportDataTypeAssembly = et.ExportDataTypeAssembly;
                ExportDataTypeString = et.ExportDataTypeString;
                Name = et.Name;
                Settings = et.Settings;
            }
        }
    }
}
