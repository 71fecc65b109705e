/*
 * Opens the Microsoft.Win32 save-file dialog from a SaveFile request, preset with its title,
 * filter, file name and starting folder, and on acceptance writes the chosen path back and sets
 * FileSelected.
 */
using System;

namespace PriraVik.Desktop.Client.Services
{
    public class SaveFileDialogService : PriraVik.Client.Infrastructure.Services.ISaveFileDialogService
    {
        #region ISaveFileDialogService Members

        public void SaveFileDialog(ref PriraVik.Client.Infrastructure.Services.SaveFile ofe)
        {
           Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Title = ofe.Title;
            dlg.Filter = ofe.Filter;
            dlg.FileName =  ofe.SelectedFileName ;

            // Reset before showing, so cancelling leaves it false.
            ofe.FileSelected = false;
            dlg.InitialDirectory = ofe.StartingPath;
            Nullable<bool> result = dlg.ShowDialog();
            if (result.HasValue == true && result.Value == true)
            {
                ofe.SelectedFileName = dlg.FileName;
                ofe.FileSelected = true;
            }
        }

        #endregion
    }
}
