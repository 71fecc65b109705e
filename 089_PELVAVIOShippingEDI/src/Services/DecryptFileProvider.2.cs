/*
 * Drop provider that turns an encrypted EDI file back into plain text and saves it into a chosen
 * folder. Upload reads the file, decrypts it with SettingsEncryptionHelper under the EDI_GUID key,
 * wraps the text in a memory stream and delegates the write to a FileDropProvider resolved from
 * the container, then opens the folder in the shell on success. Test builds upload parameters from
 * the FOLDER_PATH and FILE_NAME settings and runs the same Upload. A failed decryption is logged
 * through the end-of-day logger and reported as a failed status rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Languages.Resources;
using Unity;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.EDI.Services
{
    public class DecryptFileProvider : IDropProvider
    {
        /// <summary>
        /// Key handed to SettingsEncryptionHelper.Decrypt for every file.
        /// </summary>
        internal const string EDI_GUID = "<EDI_DECRYPTION_KEY>";
        Models.Logger logger;

        public string Description
        {
            get
            {
                return "Decrypt EDI File";
            }
        }

        public string Name
        {
            get
            {
                return "Save Decrypted File";
            }
        }

        public string UniqueID
        {
            get
            {
                return "Decrypt_File_KT_20191210";
            }
        }

        public IUnityContainer Container { get; set; }

        /// <summary>
        /// Built fresh on each read; the two keys are the ones Test and Upload read from their
        /// Settings dictionary, which is indexed directly, so a missing key throws.
        /// </summary>
        public List<DropProviderSetting> SettingsItems
        {
            get
            {
                var settings = new List<DropProviderSetting>();

                settings.Add(new DropProviderSetting
                {
                    DisplayType = EDISettingControlType.FolderLocation,
                    Key = "FOLDER_PATH",
                    Name = TNTEDIProviders.DecryptionFolder,
                    SettingType = typeof(string)
                });

                settings.Add(new DropProviderSetting
                {
                    DisplayType = EDISettingControlType.FileNameLocation,
                    Key = "FILE_NAME",
                    Name = TNTEDIProviders.FileToDecrypt,
                    SettingType = typeof(string)
                });
                return settings;
            }
        }

        public DecryptFileProvider(IUnityContainer c)
        {
            Container = c;
            // The Models.Logger is created once per provider instance from the same container.
            logger = new Models.Logger(Container);
        }

        public DropProviderUploadStatus Test(Dictionary<string, object> Settings)
        {
            var status = new DropProviderUploadStatus() { ProviderType = this.ToString() };

            var logicModulePath = PriraVik.Client.Infrastructure.Paths.SettingsPath + @"PELVAVIO\EDI\";

            // FILE_NAME ends up as the path File.ReadAllText reads in Upload, so a bare name
            // resolves against the current directory.
            var p = new EDIUploadParameters() { UploadFilePath = Settings["FOLDER_PATH"].ToString(), UploadFileName = Settings["FILE_NAME"].ToString() };

            status = Upload(p, Settings);

            return status;
        }

        public DropProviderUploadStatus Upload(EDIUploadParameters parameters, Dictionary<string, object> Settings)
        {
            FileDropProvider fdp = Container.Resolve<FileDropProvider>();

            var parameters1 = new Dictionary<string, object>();

            var orgFileName = parameters.UploadFileName;
            // The output name is the part after the last dash of the input name without extension:
            // "C:\in\ABC-123-order.edi" gives "order"; with no dash, or only a dash at position 0,
            // the whole name is kept.
            var decryptedFileName = Path.GetFileNameWithoutExtension(orgFileName);
            var idx = decryptedFileName.LastIndexOf("-");
            if (idx > 0)
                decryptedFileName = decryptedFileName.Substring(idx + 1);

            // FileDropProvider receives only the target folder as its settings.
            parameters1.Add("FOLDER_PATH", Settings["FOLDER_PATH"].ToString());

            // The caller's parameters object is changed in place, so after the call it carries the
            // stripped name and the content stream.
            parameters.UploadType = EDIUploadFileType.ContentProvider;
            parameters.UploadFileName = decryptedFileName;

            var encyptedData = File.ReadAllText(orgFileName);
            string decryptedData = "";
            var b = DecryptData(encyptedData, out decryptedData);
            // On failure nothing is written and a status with Status false is returned.
            if (!b)
            {
                WriteCloseLog("Decryption failed for file " + orgFileName, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                return new DropProviderUploadStatus { ProviderType = this.ToString(), Status = false };
            }
               
            var strm = new MemoryStream();

            // StreamWriter buffers its output, so Flush must run before the stream is rewound; the
            // text is written with the writer's default UTF-8 encoding.
            using (StreamWriter writer = new StreamWriter(strm))
            {
                writer.Write(decryptedData);
                    writer.Flush();
                    strm.Seek(0, SeekOrigin.Begin);
            }
            parameters.EDIStream = strm;

            var result = fdp.Upload(parameters, parameters1);

            result.ProviderType = this.ToString();

            var folder = Settings["FOLDER_PATH"].ToString();
            // Ensures a trailing backslash, so "C:\out" becomes "C:\out\" before the shell opens
            // it.
            folder = folder.EndsWith(@"\") ? folder : folder + @"\";
            // Only a successful write opens the folder with the shell's default handler.
            if (result.Status)
            {
                Process.Start(new ProcessStartInfo()
                {
                    FileName = folder,
                    UseShellExecute = true,
                    Verb = "open"
                });
            }
            return result;
        }

        /// <summary>
        /// Returns false instead of throwing on any decryption error, leaving decryptedData empty;
        /// on success a single leading dot is stripped, so ".ABC" becomes "ABC".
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
        /// Continuation lines of a multi-line message are indented by 25 spaces, so "a\nb" logs as
        /// "a", a newline, 25 spaces and "b"; any error while resolving the logger or writing is
        /// swallowed.
        /// </summary>
        [DebuggerStepThrough]
        private void WriteCloseLog(string message, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType logType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information, PriraVik.Client.Infrastructure.Adapters.Logging.Priority priority = PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Medium, int eventID = 432)
        {
            try
            {
                if (message.Contains("\n"))
                {
                    string[] words = message.Split('\n');

                    var indx = 0;
                    foreach (string w in words)
                    {
                        if (indx != 0)
                        {
                            var s = " ".PadLeft(25) + w;
                            words[indx] = s;
                        }
                        indx++;
                    }
                    message = string.Join("\n", words);
                }

                IEndOfDayLogger endlog = Container.Resolve<IEndOfDayLogger>();
                endlog.Log(message, logType, priority, eventID);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Logs an exception to the end-of-day logger, resolved on each call, and ignores failures
        /// of the logging itself.
        /// </summary>
        private void WriteCloseLog(Exception ex)
        {
            try
            {
                IEndOfDayLogger endlog = Container.Resolve<IEndOfDayLogger>();
                endlog.Log(ex);
            }
            catch (Exception)
            {
            }

        }

    }
}
