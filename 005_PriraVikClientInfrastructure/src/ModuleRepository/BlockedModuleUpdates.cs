/*
 * Persists the list of modules whose updates are blocked, stored at Paths.BlockedModuleUpdatesPath
 * as Base64 text of UTF-8 XML. Add and DeleteBlockedItem each read the whole list through
 * GetBlocked, change it in memory and write all of it back through SaveBlockedItems.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    /// <summary>
    /// The parameterless constructor gives XmlSerializer an instance to fill; both fields default
    /// to empty strings.
    /// </summary>
    [Serializable]
    public class BlockedInstallItem
    {
        public string ModuleID { get; set; }
        public string ModuleName { get; set; }

        public BlockedInstallItem()
        {
            this.ModuleID = "";
            this.ModuleName = "";
        }
    }



    public static class BlockedModuleUpdates
    {
        public static void Add(string ID, string Name)
        {
            List<BlockedInstallItem> lst = GetBlocked();
            // Removing by ID before adding means that blocking a module again replaces its name
            // rather than adding a second entry.
            lst.RemoveAll((BlockedInstallItem k) => k.ModuleID == ID);
            lst.Add(new BlockedInstallItem { ModuleID = ID, ModuleName = Name });
            SaveBlockedItems(lst);
        }

        public static void DeleteBlockedItem(string id)
        {
            List<BlockedInstallItem> lst = GetBlocked();
            lst.RemoveAll((BlockedInstallItem k) => k.ModuleID == id);
            SaveBlockedItems(lst);
        }

        public static List<BlockedInstallItem> GetBlocked()
        {
            List<BlockedInstallItem> lst = new List<BlockedInstallItem>();
            // No file means nothing is blocked and an empty list is returned; text that is not
            // valid Base64 throws from Convert.FromBase64String.
            if (File.Exists(Paths.BlockedModuleUpdatesPath))
            {
                string s = File.ReadAllText(Paths.BlockedModuleUpdatesPath);
                byte[] plainTextBytes = Convert.FromBase64String(s);
                string text = System.Text.Encoding.UTF8.GetString(plainTextBytes);
                using (StringReader rd = new StringReader(text))
                {
                    XmlSerializer x = new XmlSerializer(lst.GetType());
                    lst = (List<BlockedInstallItem>)x.Deserialize(rd);
                }
            }
            return lst;
        }
        public static void SaveBlockedItems(List<BlockedInstallItem> p)
        {

            // The old file is deleted before serializing, so if a later step throws, no file is
            // left and GetBlocked reads back an empty list.
            if (File.Exists(Paths.BlockedModuleUpdatesPath)) File.Delete(Paths.BlockedModuleUpdatesPath);
            StringBuilder sb = new StringBuilder();
            using (StringWriter w = new StringWriter(sb))
            {
                XmlSerializer x = new XmlSerializer(p.GetType());
                x.Serialize(w, p);
            }
            if (sb.Length > 0)
            {
                //encode all blocks so they can't be edited by hand
                byte[] msgBytes = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
                string txt = System.Convert.ToBase64String(msgBytes);
                   
                File.WriteAllText(Paths.BlockedModuleUpdatesPath, txt);
                // File permissions are adjusted only after the new text has been written.
                FileIOSecurity.AdjustReadWriteFile(Paths.BlockedModuleUpdatesPath);
            }
        }
    }
}
