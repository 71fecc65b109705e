/*
 * Shows a folder dialog; OpenFolder is passed by ref, so the call may replace it.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface IOpenFolderDialogService
    {
        void GetSelectedFolder(ref OpenFolder ofd);
    }
}
