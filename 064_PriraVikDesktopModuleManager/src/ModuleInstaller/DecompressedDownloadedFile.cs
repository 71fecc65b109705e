/*
 * Holds the outcome of unpacking one downloaded file: the folder it was extracted to, the download
 * record, the modules found, and an error flag with its message.
 */
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Modules;
using System.Collections.Generic;
using Module = PriraVik.Client.Infrastructure.Modules.Module;

namespace PriraVik.Desktop.ModuleManager.ModuleInstaller
{
    public class DecompressedDownloadedFile
    {
        public string DecompressionPath { get; set; }
        public DownloadFile File { get; set; }
        public List<Module> Modules { get; set; }
        public bool Error { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Starts with empty strings, an empty module list and a new DownloadFile, so readers can
        /// use each member without null checks.
        /// </summary>
        public DecompressedDownloadedFile()
        {
            DecompressionPath = "";
            File = new DownloadFile();
            Error = false;
            Message = "";
            Modules = new List<Module>();
        }
    }
}
