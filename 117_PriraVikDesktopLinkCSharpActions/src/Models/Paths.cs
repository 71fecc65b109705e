/*
 * Supplies file locations for compiled script output under the client settings path. Reading
 * AssemblyOutputFolder creates the folder if it is missing, so BuiltScriptPath always points into
 * an existing directory. TryDeleteFile removes a file without letting exceptions escape.
 */
using System;
using System.IO;

namespace PriraVik.Desktop.Link.CSharpActions.Models
{
    public static class Paths
    {
        public static string AssemblyOutputFolder
        {
            get
            {
                // The trailing backslash lets file names be appended directly, as BuiltScriptPath
                // does.
                var folder = PriraVik.Client.Infrastructure.Paths.SettingsPath + "\\TempAssemblies\\Link\\";
                if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// Returns true when there is nothing left to delete: an empty name, a missing file, or a
        /// successful delete. It returns false only when the delete throws.
        /// </summary>
        public static bool TryDeleteFile(string file)
        {
            if (String.IsNullOrEmpty(file)) return true;
            try
            {
                if (File.Exists(file)) File.Delete(file);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string BuiltScriptPath
        {
            get { return AssemblyOutputFolder + "BuiltScripts.XML"; }
        }
    }
}
