/*
 * Opens the Microsoft.Win32 open-file dialog from an OpenFile request and writes the outcome back
 * into that same object: FileSelected turns true and SelectedFileName holds the chosen paths only
 * when the user accepts.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Client.Services
{
    public class OpenFileDialogService : PriraVik.Client.Infrastructure.Services.IOpenFileDialogService
    {
        #region IOpenFileDialogService Members

        /// <summary>
        /// Implemented explicitly, so it is reachable only through the interface.
        /// </summary>
        void PriraVik.Client.Infrastructure.Services.IOpenFileDialogService.OpenFileDialog(ref PriraVik.Client.Infrastructure.Services.OpenFile ofe)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Title = ofe.Title;
            dlg.Filter = ofe.Filter;
            if (ofe.SelectedFileName != null) 
            {
                if (ofe.SelectedFileName.Count > 0)
                    dlg.FileName = ofe.SelectedFileName[0];
            }

            ofe.FileSelected = false;
            // Doubled backslashes are collapsed first; StartingPath must not be null, and a folder
            // that does not exist falls back to C:\.
            dlg.InitialDirectory = ofe.StartingPath.Replace("\\\\", "\\");
            if (!System.IO.Directory.Exists(dlg.InitialDirectory)) dlg.InitialDirectory = "C:\\";
            Nullable<bool> result = dlg.ShowDialog();
            if (result.HasValue == true && result.Value == true)
            {
                ofe.SelectedFileName = new List<string>();
                foreach (string s in dlg.FileNames)
                    ofe.SelectedFileName.Add(s);
                ofe.FileSelected = true;
            }
        }

        #endregion
    }
}
