using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.Link.CSharpActions.Actions;
using PriraVik.Integration.DataProvider.BackupRestore;
using Microsoft.Practices.Prism.Events;
using Unity;
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace PriraVik.Desktop.Link.CSharpActions.Backup
{
    /// <summary>
    /// Backup and Restore a C# Script action
    /// </summary>
    public class CSharpScriptBackup : ICSharpScriptBackup
    {
        const string linkChildMappingEnd = "_LinkCSharpScript.FDB";
        private ILogger _logger;
        private IUnityContainer _Container;
        IEventAggregator _EventAggregator;

        public CSharpScriptBackup(ILogger logger, IUnityContainer container, IEventAggregator eventAggregator)
        {
            _Container = container;
            _logger = logger;
            _EventAggregator = eventAggregator;
        }

        /// <summary>
        /// Backs up a ScriptActionSettings to a file chosen by the user
        /// </summary>
        /// <param name="bk">The <seealso cref="ScriptActionSettings"/> object</param>
        public void Backup(ScriptActionSettings bk)
        {
            Backup(bk, "");
        }

        /// <summary>
        /// Builds a backup file from a ScriptActionSettings
        /// </summary>
        /// <param name="item">The item to backup</param>
        /// <param name="fileName">The full file name of the backup location</param>
        public void Backup(ScriptActionSettings item, String fileName)
        {
            if(String.IsNullOrEmpty(fileName))
            {
                // Default name is the class name stripped to letters and digits, plus the last
                // segment of the event type name; for example "My.Class" with "A.B.GenericScript"
                // gives "MyClass_GenericScript.fdb".
                fileName = Regex.Replace(item.ClassName, "[^0-9a-zA-Z]+", "") + "_" + item.EventImplementationFullTypeName.Substring(item.EventImplementationFullTypeName.LastIndexOf(".") + 1) + ".fdb";
                // A cancelled save dialog returns an empty string, which then fails the .fdb check
                // below and throws.
                fileName = GetFileName(fileName);
            }
            if (!fileName.ToLower().EndsWith(".fdb")) throw new Exception("A C# Script backup file names must end with .fdb");
            var fn = fileName;
            fn = Path.GetFileNameWithoutExtension(fn);
            // The date and suffix are added to the chosen name; for example C:\x\a.fdb becomes
            // C:\x\a_20240101_LinkCSharpScript.FDB, the suffix Restore requires.
            fn = Path.GetDirectoryName(fileName) + "\\" + fn + "_" + DateTime.Now.ToString("yyyyMMdd") + linkChildMappingEnd;

            GenericSerializer.Serialize(item, fn);
        }


        /// <summary>
        /// Restores a backup file chosen by the user to a ScriptActionSettings
        /// </summary>
        /// <returns cref="ScriptActionSettings">The restored ScriptActionSettings</returns>
        public ScriptActionSettings Restore()
        {
            return Restore("");
        }

        /// <summary>
        /// Restores a backup file to a ScriptActionSettings
        /// </summary>
        /// <param name="fileName">The name and location of the file to restore</param>
        /// <returns cref="ScriptActionSettings">The restored ScriptActionSettings</returns>
        public ScriptActionSettings Restore(String fileName)
        {
            // Deletes the built scripts list before reading the backup file, so this happens even
            // when the restore then fails.
            Models.Paths.TryDeleteFile(Models.Paths.BuiltScriptPath);
            if (String.IsNullOrEmpty(fileName))
            {
                fileName = OpenFile();
            }
            // The match ignores case; a cancelled dialog gives an empty name and so throws.
            if (fileName.ToLower().EndsWith(linkChildMappingEnd.ToLower()))
            {
                var reMapping = GenericSerializer.Deserialize<ScriptActionSettings>(fileName);

                return reMapping;
            }
            else
                throw new Exception("C# Script backup file names must end `_LinkCSharpScript.FDB`");
        }

        /// <summary>
        /// Select the file using a file dialog window
        /// </summary>
        /// <returns cref="String">The selected file name</returns>
        String OpenFile()
        {


            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Multiselect = false;
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            // Display OpenFileDialog by calling ShowDialog method 
            Nullable<bool> result = dlg.ShowDialog();

            if (result == true)
            {
                return dlg.FileName;

            }
            return "";
        }

        /// <summary>
        /// Open file save dialog
        /// </summary>
        /// <returns cref="String">The file save location</returns>
        String GetFileName(String fileName)
        {


            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            // The filter only offers the .fdb extension, which the Backup check requires.
            dlg.Filter = "Link C# Script (*.fdb)|*.fdb";
            dlg.FileName = fileName;
            dlg.AddExtension = true;
            Nullable<bool> result = dlg.ShowDialog();

            if (result == true)
            {
                return dlg.FileName;

            }
            return "";
        }
    }
}
