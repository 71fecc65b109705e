/*
 * A saved export definition: display name, default file name, the type and assembly names of the
 * exported objects, and the ExportFileSettings. It round-trips through XmlSerializer, either as a
 * string via GetXML and LoadXML or as a file via SaveFile and LoadFile. Template files are named
 * by combining a type name, the template name and a fixed suffix.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace PriraVik.DataHelper.ExportSource
{
    [Serializable]
    public class ExportTemplate
    {
        /// <summary>
        /// Name for the Export template tab on the GUI
        /// </summary>
        public const string TemplateName = "ExportTemplate";

        public const string FileEnding = "_ExportTemplate.XML";

        public string DefaultFileName { get; set; }

        /// <summary>
        /// Name of template, as displayed on GUI
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Type of object to expport, see class Type definition example PriraVik.DataHelper.Parcel.Types.PckImportItem
        /// </summary>
        public string ExportDataTypeString { get; set; }

        /// <summary>
        /// Assembly name, see class Type definition example PriraVik.DataHelper.Parcel.Types.PckImportItem, Parcel
        /// </summary>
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

        /// <summary>
        /// For type A.B.Item and name ' Daily ', the result is A.B.Item_Daily_ExportTemplate.XML;
        /// the Name parameter hides the property of the same name.
        /// </summary>
        public string GetFormattedFileName(string Name, Type objectType)
        {
            string ret =  objectType.ToString() + "_" + Name.Trim() + FileEnding;
            return ret;
        }

        /// <summary>
        /// Reverses GetFormattedFileName: A.B.Item_Daily_ExportTemplate.XML with type A.B.Item
        /// gives Daily. Replace removes every occurrence of both strings, and any directory part in
        /// fileName is left in place.
        /// </summary>
        public string GetNameFromFormattedFileName(string fileName, Type objectType)
        {
            string ret = fileName.Replace(FileEnding, "");
            ret = ret.Replace(objectType.ToString() + "_", "");

            return ret.Trim();
        }



        public void SaveFile(string fileName)
        {
            //alwayscheck if file exsits before saving
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            File.WriteAllText(fileName, GetXML());

            // Runs after the write so that it acts on the newly created file.
            FileSecurity.AdjustReadWriteFile(fileName);
        }

        /// <summary>
        /// Loads raw XML file name
        /// </summary>
        /// <param name="fileName"></param>
        public void LoadFile(string fileName)
        {
            string xml = File.ReadAllText(fileName);
            LoadXML(xml);
        }

        public string GetXML()
        {
            string ret = "";

            XmlSerializer serializer = new XmlSerializer(typeof(ExportTemplate));

            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, this);

                // The stream sits at its end after serializing; rewinding lets the reader return
                // the whole document.
                stream.Position = 0;

                using (StreamReader reader = new StreamReader(stream))
                {
                    ret = reader.ReadToEnd();
                }
            }

            return ret;
        }

        public void LoadXML(string xml)
        {
            XmlSerializer deserializer = new XmlSerializer(typeof(ExportTemplate));

            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // Input with a DTD is rejected, and no external resources are fetched while reading.
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;

            using (StringReader reader = new StringReader(xml))
            using (XmlReader xmlReader = XmlReader.Create(reader, readerSettings))
            {
                // The serializer builds a separate instance, so its values are copied onto this
                // one; Settings is taken by reference, not cloned.
                ExportTemplate template = (ExportTemplate)deserializer.Deserialize(xmlReader);
                DefaultFileName = template.DefaultFileName;
                ExportDataTypeAssembly = template.ExportDataTypeAssembly;
                ExportDataTypeString = template.ExportDataTypeString;
                Name = template.Name;
                Settings = template.Settings;
            }



        }

    }
}
