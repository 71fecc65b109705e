/*
 * Holds a file name, a folder name and a proceed flag. The constructor calls Clear, so a new
 * instance starts with empty names and Proceed set to true.
 */
using System.Windows;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Services
{
    public class ProcessIOFileService :IProcessIOFileService
    {
        #region Properties

        public string FileName{get;set;}
        public string FolderName{get;set;}
        public bool Proceed {get;set;}

        #endregion
        public ProcessIOFileService()
        {
            Clear();
        }
        public void Clear()
        {
            FileName = "";
            FolderName = "";
            Proceed = true;
        }
    }
}
