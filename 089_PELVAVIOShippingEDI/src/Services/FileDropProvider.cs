using System;
using System.Collections.Generic;
using System.IO;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PriraVik.Languages.Resources;
using Unity;

namespace PELVAVIO.Shipping.EDI.Services
{
    /// <summary>
    /// Drop provider that copies the EDI file into a folder (a local or network path) chosen in the
    /// EDI drop configuration.
    /// </summary>
    public class FileDropProvider : IDropProvider
    {
        public FileDropProvider(IUnityContainer c)
        {
            Container = c;
        }

        public IUnityContainer Container { get; set; }

        public string Description { get { return "Copy the EDI file to a folder"; } }

        public string Name { get { return "Folder Drop Provider"; } }

        public string UniqueID { get { return "Folder-Drop-Provider"; } }

        public List<DropProviderSetting> SettingsItems
        {
            get
            {
                return new List<DropProviderSetting>
                {
                    new DropProviderSetting { DisplayType = EDISettingControlType.FolderBrowser, Key = EDIConstants.KEY_FOLDER_PATH, Name = "Folder", SettingType = typeof(string) }
                };
            }
        }

        public DropProviderUploadStatus Upload(EDIUploadParameters parm, Dictionary<string, object> Settings)
        {
            DropProviderUploadStatus status = new DropProviderUploadStatus() { ProviderType = this.ToString(), FileName = parm.UploadFileName, AccountNumber = parm.AccountNumber, Country = parm.CountryCode };
            try
            {
                string target = Path.Combine(GetFolder(Settings), parm.UploadFileName);
                if (parm.UploadType == EDIUploadFileType.Stream)
                {
                    File.WriteAllBytes(target, parm.EDIStream.ToArray());
                }
                else
                {
                    File.Copy(parm.UploadFilePath, target, true);
                }
                status.Status = true;
                status.Message = "Uploaded";
            }
            catch (Exception ex)
            {
                status.Status = false;
                status.Message = TNTEDIProviders.EdiFailed + Environment.NewLine + ex.Message;
            }
            return status;
        }

        public DropProviderUploadStatus Test(Dictionary<string, object> Settings)
        {
            DropProviderUploadStatus status = new DropProviderUploadStatus() { ProviderType = this.ToString() };
            try
            {
                // The folder passes when a file can be written to it and removed again.
                string probe = Path.Combine(GetFolder(Settings), Guid.NewGuid().ToString("N") + ".tmp");
                File.WriteAllText(probe, "");
                File.Delete(probe);
                status.Status = true;
                status.Message = "Folder is writable";
            }
            catch (Exception ex)
            {
                status.Status = false;
                status.Message = TNTEDIProviders.EdiFailed + Environment.NewLine + ex.Message;
            }
            return status;
        }

        private static string GetFolder(Dictionary<string, object> Settings)
        {
            object folder;
            if (!Settings.TryGetValue(EDIConstants.KEY_FOLDER_PATH, out folder) || string.IsNullOrWhiteSpace(folder as string) || !Directory.Exists((string)folder))
            {
                throw new DirectoryNotFoundException("EDI drop folder not found: " + folder);
            }
            return (string)folder;
        }
    }
}
