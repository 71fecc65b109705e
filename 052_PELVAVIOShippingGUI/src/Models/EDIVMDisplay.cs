/*
 * Stores one on/off setting as whether a marker file exists under the settings folder; the getter
 * only checks File.Exists and never reads the text.
 */
using System;
using System.IO;
using PriraVik.Client.Infrastructure;
namespace PELVAVIO.Shipping.GUI.Models
{
    public static class EDIVMDisplay
    {
        static string path = Paths.SettingsPath + "\\TNTEDIConsoleVisible.cfg";
        public static bool IsVisible
        {
            get
            {
                if (File.Exists(path))
                    return true;
                else
                    return false;

            }
            set
            {
                // Deleting first and writing only for true means false leaves no file. Any
                // exception is swallowed, so a failure leaves whatever state the file system
                // holds.
                try
                {
                    File.Delete(path);
                    if (value == true)
                        File.WriteAllText(path,"Enabled: "+DateTime.Now.ToString());
                }
                catch (Exception) { }
            }
        }
      
            
    }
}
