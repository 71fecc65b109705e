/*
 * Loads an XML file into a DataSet, and can first pass the file through an XSLT stylesheet. With
 * no stylesheet path the file is read straight into the DataSet. With one, the compiled transform
 * writes into an in-memory stream, and that stream is read back. Every stage is logged through the
 * shared SQL log with the module name as a prefix. Errors are logged and swallowed, so callers get
 * the DataSet back even when loading fails, possibly with no tables.
 */
using PriraVik.Client.Infrastructure.ImportExportProviders;
using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace PriraVik.Desktop.ImportExport.XMLFile.Models
{
    public class Helper
    {
        DataSet schemaDataSet = new DataSet();
        public DataSet XMLToTable(String XMLFile, String SchemaFileName = "")
        {
            ToLog(String.Format("Helper.XMLToTable - XMLFile= {0}, Schema = {1}", XMLFile, SchemaFileName));
            DataSet unFormattedInputDataSet = new DataSet();

            try
            {
                // A null or empty path skips the transform. LoadFile trims the path before
                // calling, so a path of only spaces also ends up here.
                if (String.IsNullOrEmpty(SchemaFileName))
                {
                    unFormattedInputDataSet.ReadXml(XMLFile);
                    ToLog($"{XMLFile} loaded without transformation.");
                }
                else
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(XMLFile);
                    ToLog($"{XMLFile} read");
                    XsltSettings settings = new XsltSettings();
                    // Lets the stylesheet call document() to read other XML files. Script stays
                    // off, as in a fresh XsltSettings.
                    settings.EnableDocumentFunction = true;
                    XslCompiledTransform XSLT_Processor = new XslCompiledTransform();
                    XSLT_Processor.Load(SchemaFileName, settings, null);
                    ToLog($"Schema {SchemaFileName} read");

                    using (MemoryStream formattedInputStream = new MemoryStream())
                    {
                        XmlWriterSettings outputSettings = new XmlWriterSettings { Indent = true, IndentChars = "\t" };
                        XmlWriter writer = XmlWriter.Create(formattedInputStream, outputSettings);
                        XSLT_Processor.Transform(new XPathDocument(XMLFile), writer);
                        ToLog("XML Transformed");
                        // Rewinds the stream so that ReadXml starts at the beginning of the
                        // transform output and not at the end.
                        formattedInputStream.Position = 0;
                        unFormattedInputDataSet.ReadXml(formattedInputStream);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure in loading, compiling or transforming ends up here, and the DataSet
                // is returned as it stands.
                ToLog("Error converting XML to Table." + e.Message);
            }

            // Logs one line per table, such as "Table Item Records = 3", and nothing when no
            // tables were read.
            foreach (DataTable table in unFormattedInputDataSet.Tables)
            {
                ToLog("Table " + table.TableName + " Records = " + table.Rows.Count.ToString());
            }

            return unFormattedInputDataSet;
        }
        /// <summary>
        /// Prefixes each message with the module name, giving for example "XML File Provider: XML
        /// Transformed".
        /// </summary>
        public static void ToLog(string message)
        {
            LogSQL.LogCommand(Models.ModuleName.Name + ": " + message);
        }
    }
}
