/*
 * Stores whether the module shows on the menu as the presence of an ini file in the settings
 * folder. The getter checks whether the file exists, and the setter creates or deletes it.
 */
using System;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.File.Translator.Models
{
    public static class ShowFlag
    {

        private static string File = Paths.SettingsPath + @"\ShowFileTranslator.ini";

        public static Boolean ShowOnMenu
        {
            get
            {
                if (System.IO.File.Exists(File)) return true;
                return false;
            }
            set
            {
                if (value)
                {
                    if (!System.IO.File.Exists(File)) System.IO.File.WriteAllText(File, "Yes");
                    // Permissions are adjusted even when the file already existed.
                    FileIOSecurity.AdjustReadWriteFile(File);
                }
                else
                {
                    // Errors from Delete are ignored. If the delete fails, the file remains and
                    // the getter still returns true.
                    if (System.IO.File.Exists(File)) try { System.IO.File.Delete(File); } catch(Exception) { }
                }
            }
        }


    }
}
