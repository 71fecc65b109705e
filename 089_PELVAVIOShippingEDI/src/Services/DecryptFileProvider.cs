/*
 * Drop provider that reads an encrypted EDI file and decrypts it with a fixed key. The folder drop
 * provider then saves the plain text under a name taken from the original file name, and the
 * target folder opens in the shell on success. Test builds upload parameters from the FOLDER_PATH
 * and FILE_NAME settings and runs the same Upload path. The constructor's container resolves the
 * folder provider and the end-of-day logger and backs the Logger field. A decryption failure is
 * logged and returned as a false status.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Languages.Resources;
using Unity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.EDI.Models;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;

namespace PELVAVIO.Shipping.EDI.Services
{
    public class DecryptFileProvider : IDropProvider
    {
        #region Constants

        /// <summary>
        /// Key passed to SettingsEncryptionHelper.Decrypt; files must have been encrypted with the
        /// same key to decrypt.
        /// </summary>
        internal const string EDI_GUID = "<EDI_ENCRYPTION_KEY>";

        #endregion Constants

        public string Description
            => "Decrypt EDI File";

        public string Name
            => "Save Decrypted File";

        public string UniqueID
            => "Decrypt_File_KT_20191210";

        public IUnityContainer Container { get; set; }
        private Logger logger;

        /// <summary>
        /// Builds a new list on each get; the keys FOLDER_PATH and FILE_NAME are the dictionary
        /// keys Test and Upload read.
        /// </summary>
        public List<DropProviderSetting> SettingsItems
        {
            get
            {
                return new List<DropProviderSetting>()
                {
                    new DropProviderSetting{ DisplayType = EDISettingControlType.Folder, Key = "FOLDER_PATH", Name = TNTEDIProviders.DecryptionFolder, SettingType = typeof(string) },
                    new DropProviderSetting{ DisplayType = EDISettingControlType.FileBox, Key = "FILE_NAME", Name = TNTEDIProviders.FileToDecrypt, SettingType = typeof(string) }
                };
            }
        }

        public DecryptFileProvider(IUnityContainer c)
        {
            this.Container = c;
            logger = new Logger(this.Container);
        }

        /// <summary>
        /// Settings must hold both FOLDER_PATH and FILE_NAME; a missing key throws
        /// KeyNotFoundException, and the initial status is replaced by Upload's result.
        /// </summary>
        public DropProviderUploadStatus Test(Dictionary<string, object> Settings)
        {
            DropProviderUploadStatus status = new DropProviderUploadStatus
            {
                ProviderType = ToString(),
            };

            string path = Paths.SettingsPath + @"PELVAVIO\EDI\";
            EDIUploadParameters parameters = new EDIUploadParameters
            {
                UploadFilePath = Settings["FOLDER_PATH"].ToString(),
                UploadFileName = Settings["FILE_NAME"].ToString(),
            };

            status = Upload(parameters, Settings);

            return status;
        }

        public DropProviderUploadStatus Upload(EDIUploadParameters parameters, Dictionary<string, object> Settings)
        {
            // Resolved as a concrete class, which Unity can build without a registration.
            FileDropProvider saveFileToFolder = Container.Resolve<FileDropProvider>();
            Dictionary<string, object> Settings1 = new Dictionary<string, object>();

            string FileName = parameters.UploadFileName;
            string PORN = Path.GetFileNameWithoutExtension(FileName);

            //retrieving PORN number form file name 
            int intIndex = PORN.LastIndexOf("-");
            // The saved name is the part after the last hyphen: "C:\in\ASN-12345.enc" gives
            // "ASN-12345", hyphen at 3, so "12345"; no hyphen, or one at index 0, keeps the whole
            // name.
            if (intIndex > 0)
                PORN = PORN.Substring(intIndex + 1);

            // The folder provider gets a fresh dictionary holding only the target folder.
            Settings1.Add("FOLDER_PATH", Settings["FOLDER_PATH"].ToString());
            parameters.UploadType = EDIUploadFileType.DecryptFile;
            // UploadFileName is overwritten only after its full path was copied into FileName,
            // which the read below still needs.
            parameters.UploadFileName = PORN;

            // A missing or unreadable file throws out of Upload, since this read is not in a try
            // block.
            string EncryptedData = File.ReadAllText(FileName);
            String DecryptedData = "";
            var result = DecryptData(EncryptedData, out DecryptedData);
            if (!result)
            {
                WriteCloseLog("Decryption failed for file " + FileName, TraceEventType.Error);
                return new DropProviderUploadStatus { ProviderType = this.ToString(), Status = false };
            }

            var encryptedStream = new MemoryStream();
            using (StreamWriter writer = new StreamWriter(encryptedStream))
            {
                writer.Write(DecryptedData);
                writer.Flush();
                // Flushing before seeking writes the text into the stream and leaves its position
                // at the start.
                encryptedStream.Seek(0, SeekOrigin.Begin);
            }
            parameters.EDIStream = encryptedStream;
            var status = saveFileToFolder.Upload(parameters, Settings1);
            // The folder provider's status is relabelled so it reports this provider.
            status.ProviderType = this.ToString();

            string path = Settings["FOLDER_PATH"].ToString();
            // A trailing backslash is added when absent, e.g. "C:\out" becomes "C:\out\".
            path = path.EndsWith("\\") ? path : path + "\\";

            if (status.Status == true)
            {
                //Open the target folder

                ProcessStartInfo processInfo = new ProcessStartInfo()
                {
                    FileName = path,
                    UseShellExecute = true,
                    Verb = "open"
                };

                // UseShellExecute with the "open" verb lets the shell open the folder path; this
                // runs only when saving succeeded.
                Process.Start(processInfo);
            }
            return status;
        }

        /// <summary>
        /// Any exception from Decrypt becomes a false return with decryptedData empty; one leading
        /// dot is removed, so ".abc" gives "abc".
        /// </summary>
        private bool DecryptData(string encyptedData, out string decryptedData)
        {
            decryptedData = "";
            try
            {
                decryptedData = SettingsEncryptionHelper.Decrypt(encyptedData, EDI_GUID);
                decryptedData = decryptedData.StartsWith(".") ? decryptedData.Substring(1) : decryptedData;
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// DebuggerStepThrough makes the debugger step over this method.
        /// </summary>
        [DebuggerStepThrough]
        private void WriteCloseLog(string message, TraceEventType logType = TraceEventType.Information,
            Priority priority = Priority.High, int eventID = 432)
        {
            try
            {
                if (message.Contains("\n"))
                {
                    var strings = message.Split('\n');
                    var i = 0;
                    foreach (var item in strings)
                    {
                        if (i != 0)
                        {
                            // Every line after the first is prefixed by " ".PadLeft(25), which is
                            // 25 spaces, so "a\nb" becomes "a\n" plus 25 spaces plus "b".
                            string s = " ".PadLeft(25) + item;
                            strings[i] = s;
                        }
                        i++;
                    }
                    message = String.Join("\n", strings);
                }
                // The logger is resolved on every call; a failure here or in Log is swallowed by
                // the empty catch.
                var logger = this.Container.Resolve<IEndOfDayLogger>();
                logger.Log(message, logType, priority, eventID);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Overload that passes an exception to the same end-of-day logger, also discarding any
        /// failure.
        /// </summary>
        private void WriteCloseLog(Exception ex)
        {
            try
            {
                var logger = this.Container.Resolve<IEndOfDayLogger>();
                logger.Log(ex);
            }
            catch (Exception)
            {
            }
        }
    }
}
