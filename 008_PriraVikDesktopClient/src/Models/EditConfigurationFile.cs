/*
 * Rewrites the running application's own configuration file in place. EditFile loads it as XML,
 * points the logging configuration source at logging.config under Paths.SettingsPath, extends the
 * assembly probing path with Paths.CoreLibraryPath, and saves it back to the same file. The two
 * Adjust methods only change the shared XmlDocument, so they must run after Load and before Save.
 * Any exception is caught and ignored, and the caller is never told whether the edit happened.
 */
using PriraVik.Client.Infrastructure;
using System;
using System.IO;
using System.Xml;

namespace PriraVik.Desktop.Client.Models
{
    /// <summary>
    /// this core will fix the configuration library path to the master client
    /// </summary>
    public static class EditConfigurationFile
    {
        /// <summary>
        /// this core will fix the logging configuration library path to the master client
        /// </summary>
        private static void AdjustLoggingConfig(XmlDocument XmlDoc)
        {
            var listConfigurationSource = XmlDoc.GetElementsByTagName("enterpriseLibrary.ConfigurationSource");
            foreach (XmlNode node in listConfigurationSource)
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    if (childNode.Name == "sources")
                    {
                        foreach (XmlNode sourceNode in childNode.ChildNodes)
                        {
                            // The test looks for the text anywhere in the element's whole markup,
                            // such as in its name attribute, so any source element whose markup
                            // contains it has its filePath rewritten.
                            if ((sourceNode.OuterXml.Contains("File-based Configuration Source") && sourceNode.Attributes != null))
                            {
                                foreach (XmlAttribute attribute in sourceNode.Attributes)
                                {
                                    if (attribute.Name == "filePath")
                                    {
                                        // The Replace turns each doubled backslash into a single
                                        // one, so a settings path containing doubled backslashes
                                        // still yields a single-backslash file path.
                                        string LoggingPath = (PriraVik.Client.Infrastructure.Paths.SettingsPath + "logging.config").Replace("\\\\", "\\").Trim();
                                        attribute.Value = LoggingPath;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// this core will fix the configuration library path to the master client
        /// </summary>
        private static void AdjustProbingPath(XmlDocument XmlDoc)
        {
            var listConfigurationSource = XmlDoc.GetElementsByTagName("runtime");
            foreach (XmlNode node in listConfigurationSource)
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    if (childNode.Name == "assemblyBinding")
                    {
                        foreach (XmlNode sourceNode in childNode.ChildNodes)
                        {
                            // This is also a substring match on the markup, not a check of the
                            // element name.
                            if ((sourceNode.OuterXml.Contains("probing") && sourceNode.Attributes != null))
                            {
                                foreach (XmlAttribute attribute in sourceNode.Attributes)
                                {
                                    if (attribute.Name == "privatePath")
                                    {
                                        // The exact match keeps repeated runs from appending
                                        // twice, because after one append the value no longer
                                        // equals this string.
                                        if (attribute.Value == @"C:\ProgramData\PriraVik Client\CoreLibrary;")
                                        {
                                            string LoggingPath = (PriraVik.Client.Infrastructure.Paths.CoreLibraryPath + ";").Replace("\\\\", "\\").Trim();
                                            // The core library path is appended after the existing
                                            // entry, keeping the semicolon separators, so both
                                            // folders stay on the probing path.
                                            attribute.Value = attribute.Value + LoggingPath;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// this core will fix the configuration library path to the master client
        /// </summary>
        public static void EditFile()
        {
            try
            {
                XmlDocument doc = new XmlDocument();

                string clientConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                doc.Load(clientConfigurationFile);
                AdjustLoggingConfig(doc);

                AdjustProbingPath(doc);
                // The document is written back over the same file that was loaded.
                doc.Save(clientConfigurationFile);
            }
            catch (Exception)
            {
            }
        }
    }
}
