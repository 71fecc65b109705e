/*
 * Contract for holding a file name, folder name and proceed flag, with Clear.
 */
namespace PriraVik.Desktop.Link.ActionEvents.IO.Services
{
    public interface IProcessIOFileService
    {
        string FileName { get; set; }

        string FolderName { get; set; }

        bool Proceed { get; set; }

        void Clear();
    }
}
