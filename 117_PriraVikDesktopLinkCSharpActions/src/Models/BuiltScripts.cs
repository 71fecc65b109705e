using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Link.CSharpActions.Models
{
    /// <summary>
    /// One compiled script DLL: the script it was built from, its file and class, and when.
    /// </summary>
    public class BuiltScript
    {
        public string UniqueID { get; set; }
        public string FilePath { get; set; }
        public string ClassName { get; set; }
        public DateTime BuildDate { get; set; }
    }

    /// <summary>
    /// The list of compiled script DLLs, kept as XML in Paths.BuiltScriptPath so a later start
    /// can reuse a DLL instead of compiling its script again.
    /// </summary>
    public class BuiltScripts : List<BuiltScript>
    {
        /// <summary>
        /// When the list was last saved; DateTime.MinValue when there is none.
        /// </summary>
        public static DateTime LastUpdateTime
        {
            get { return File.Exists(Paths.BuiltScriptPath) ? File.GetLastWriteTime(Paths.BuiltScriptPath) : DateTime.MinValue; }
        }

        public static void DeleteSavedBuildList()
        {
            Paths.TryDeleteFile(Paths.BuiltScriptPath);
        }

        /// <summary>
        /// Replaces the entries with the saved list; an unreadable list counts as empty.
        /// </summary>
        public void Load()
        {
            Clear();
            if (!File.Exists(Paths.BuiltScriptPath)) return;
            try
            {
                using (FileStream stream = File.OpenRead(Paths.BuiltScriptPath))
                {
                    AddRange((List<BuiltScript>)new XmlSerializer(typeof(List<BuiltScript>)).Deserialize(stream));
                }
            }
            catch (Exception)
            {
                Clear();
            }
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Paths.BuiltScriptPath));
            using (FileStream stream = File.Create(Paths.BuiltScriptPath))
            {
                new XmlSerializer(typeof(List<BuiltScript>)).Serialize(stream, new List<BuiltScript>(this));
            }
        }
    }
}
