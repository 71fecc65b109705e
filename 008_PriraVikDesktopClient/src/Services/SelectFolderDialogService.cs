/*
 * Lets the user pick a folder with the Windows Forms folder browser, configured from the
 * OpenFolder request.
 */
using System.Windows.Forms;

namespace PriraVik.Desktop.Client.Services
{
    public class SelectFolderDialogService : PriraVik.Client.Infrastructure.Services.IOpenFolderDialogService
    {
        #region IOpenFolderDialogService Members

        public void GetSelectedFolder(ref PriraVik.Client.Infrastructure.Services.OpenFolder o)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            //set the parameters
            dialog.ShowNewFolderButton = o.CreateFolderAllowed;
            dialog.RootFolder = o.RootFolder;
            dialog.SelectedPath = o.SelectedFolder;
            dialog.Description = o.Title;
            // Only OK writes back; on cancel FolderSelected and SelectedFolder keep the values the
            // caller passed in.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                o.FolderSelected = true;
                o.SelectedFolder = dialog.SelectedPath;
            }
                
        }

        #endregion
    }
}
