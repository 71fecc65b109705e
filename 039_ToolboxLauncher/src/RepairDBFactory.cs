/*
 * Repairs the running runtime's machine-wide configuration file. When the file has more than one
 * DbProviderFactories element, every copy without child nodes is removed. The file is saved only
 * after a removal, once the original has been copied beside it with a .bak suffix. Every failure,
 * including a missing file, is reported through the out string, which stays empty on success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows;
using System.Xml;

namespace ToolboxLauncher
{
    public static class RepairDBFactory
    {
        [FileIOPermission(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
        public static void RepairDbFactory(out string error)
        {
            try
            {
                error = "";
                string configFile = RuntimeEnvironment.SystemConfigurationFile;
                if (!new FileInfo(configFile).Exists)
                {
                    error = "File not found!";
                    return;
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(configFile);

                XmlNodeList providers = doc.GetElementsByTagName("DbProviderFactories");
                if (providers.Count != 1)
                {
                    string.Format("{0} copies", providers.Count.ToString());
                }
                bool changesMade = false;
                // With a single element, or several that all have children, nothing is removed and
                // the file is not written.
                if (providers.Count > 1)
                {
                    List<XmlNode> removeList = new List<XmlNode>();
                    foreach (XmlNode node in providers)
                        if (!node.HasChildNodes) removeList.Add(node);
                    foreach (XmlNode remNode in removeList)
                    {
                        remNode.ParentNode.RemoveChild(remNode);
                        changesMade = true;
                    }
                }

                if (changesMade)
                {
                    // Example: machine.config is backed up as machine.config.bak in the same
                    // folder, overwriting any earlier backup.
                    string FilePath = Path.Combine(new FileInfo(configFile).DirectoryName, new FileInfo(configFile).Name + ".bak");
                    File.Copy(configFile, FilePath, true);

                    doc.Save(configFile);
                }
            }
            catch (Exception e1)
            {
                error = e1.Message;
            }
        }
    }
}
