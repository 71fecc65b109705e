/*
 * Copies a local folder tree to an FTP server using FtpWebRequest and WebClient, and publishes a
 * progress message through Prism's event aggregator at each step. Upload stores the credentials
 * first, because every helper reads them. It then creates the remote folder, sends that folder's
 * files and recurses into each subfolder. Each file is checked with SIZE, deleted if it is already
 * there, then sent with STOR, so remote copies are replaced. Most request failures become status
 * messages instead of exceptions.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Desktop.RepositoryBuilder.Events;

namespace PriraVik.Desktop.RepositoryBuilder.Models
{
    public class UploadCatalog : IFTPUpload
    {
        IEventAggregator _EventAggregator;  //Provides access to Prism event aggregator (to publish and subscribe to events).
        IUnityContainer _Container;         //Provides access to the Unity container.
        ILogger _Logger;                    //Provides access to the Logger.

        /// <summary>
        /// Only stores the injected services. The credentials stay unset until Upload runs, so the
        /// private helpers work only when called from Upload.
        /// </summary>
        public UploadCatalog(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
        }
        /// <summary>
        /// Uploads the files to FTP path.
        /// </summary>
        public void Upload(string ftpFolder, string path, string FTPUser, SecureString FTPPass)
        {
            // Must be set before any request is built, because FileExists, DeleteFile, UploadFile
            // and CreateFolder all read it. Each recursive call sets it again to the same values.
            this.credentials = new NetworkCredential(FTPUser, FTPPass);

            // This checks the local source folder. If it is missing, the whole upload stops with
            // an exception.
            if (!Directory.Exists(path))
            {
                throw new System.Exception("Folder to upload does not exists.");
            }

            this.CreateFolder(ftpFolder);

            //Put the files first
            foreach(string filePath in Directory.GetFiles(path))
            {
                this.UploadFile(filePath, ftpFolder);
            }
            //Do the folders after, because they depend on the files being there to know where they go.
            foreach(string directoryPath in Directory.GetDirectories(path))
            {
                _EventAggregator.GetEvent<FileUploaded>().Publish("Uploading Folder: " + Path.GetDirectoryName(path));
                // Takes the last path segment. For 'C:\out\Images', Substring gives '\Images', and
                // removing the backslash leaves 'Images'. This depends on the backslash separators
                // that Directory.GetDirectories returns on Windows.
                int slashLocation = directoryPath.LastIndexOf("\\");

                string folderName = directoryPath.Substring(slashLocation).Replace("\\", "").Trim();
                string upFolder = ftpFolder;
                // Folder 'repo' and name 'Images' give 'repo/Images/'. The trailing slash is kept
                // for the next level down.
                if (!upFolder.EndsWith("/"))
                {
                    upFolder += "/";
                }
                upFolder = upFolder + folderName + "/";
                //Create this folder, then upload this folder's contents.
                this.CreateFolder(upFolder);
                // Walks nested folders depth first. The inner call runs CreateFolder again on the
                // same URI, and CreateFolder absorbs whatever the server replies.
                this.Upload(upFolder, directoryPath, FTPUser, FTPPass);
            }
        }

        /// <summary>
        /// Sends the FTP SIZE command, and a successful response means the file exists. A 550 'file
        /// unavailable' reply, or any other WebException, gives false. Other exception types reach
        /// the caller.
        /// </summary>
        private bool FileExists(string ftpPath)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpPath);
            request.Credentials = this.credentials;
            request.Proxy = this.proxy;
            request.Method = "SIZE";

            _EventAggregator.GetEvent<FileUploaded>().Publish("Checking Existance: " + ftpPath);
            try
            {
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {

                }
                //File exists.
                _EventAggregator.GetEvent<FTPUploadStatus>().Publish("File already exists: " + ftpPath);
                return true;
            }
            catch (WebException ex)
            {
                FtpWebResponse ftpResponse = ex.Response as FtpWebResponse;
                if (ftpResponse != null && ftpResponse.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Uploads a file to the FTP server.
        /// </summary>
        private void UploadFile(string path, string ftpFolder)
        {
            _EventAggregator.GetEvent<FileUploaded>().Publish("Uploading: " + path);
            // Normalises the remote folder, so 'repo' becomes 'repo/' and local 'C:\out\a.dll'
            // goes to 'repo/a.dll'.
            ftpFolder = ftpFolder.Trim();
            if (!ftpFolder.EndsWith("/"))
            {
                ftpFolder += "/";
            }
            var uploadPath = ftpFolder + Path.GetFileName(path);
            // An existing remote file is deleted before STOR, so the new copy replaces it.
            if (this.FileExists(uploadPath))
            {
                DeleteFile(uploadPath);
            }
            string status = "";
            using (var client = new WebClient())
            {
                // Errors are caught and their message is published as the status instead of being
                // thrown, so the caller's loop moves on to the next file.
                try
                {
                    client.Credentials = this.credentials;
                    client.Proxy = this.proxy;
                    client.UploadFile(uploadPath, "STOR", path);
                    status = "Uploaded file: " + uploadPath;
                }
                catch(Exception ex)
                {
                    status = ex.Message;
                }
            }
            _EventAggregator.GetEvent<FTPUploadStatus>().Publish(status);
        }

        /// <summary>
        /// Deletes a file on the FTP server.
        /// </summary>
        private string DeleteFile(string filePath)
        {
            _EventAggregator.GetEvent<FileUploaded>().Publish("Deleting: " + filePath);
            FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(filePath);
            ftpRequest.Method = WebRequestMethods.Ftp.DeleteFile;//Deletes the file
            ftpRequest.Credentials = this.credentials;
            ftpRequest.Proxy = this.proxy;

            // Stays empty if the request fails, because every exception below is swallowed. The
            // empty string is then published as the status.
            string bytes = "";
            try
            {
                using (FtpWebResponse response = (FtpWebResponse)ftpRequest.GetResponse())
                {
                    bytes = response.StatusDescription;
                }
            }
            catch (Exception)
            {
            }

            // ToUpper makes this match case-insensitive. Any other reply text is published and
            // returned unchanged.
            if (bytes.ToUpper().Contains("SUCCESS"))
            {
                bytes = "Deleted existing file `" + filePath + "`";
            }
            _EventAggregator.GetEvent<FTPUploadStatus>().Publish(bytes);
            return bytes;
        }
        /// <summary>
        /// Sends MKD and returns true only when the server answers PathnameCreated. An error reply,
        /// which FtpWebRequest raises as a WebException, goes to the catch and returns false
        /// without publishing any status.
        /// </summary>
        private bool CreateFolder(string ftpFolder)
        {
            _EventAggregator.GetEvent<FileUploaded>().Publish("Creating Folder: " + ftpFolder);
            bool created = false;
            try
            {
                WebRequest request = WebRequest.Create(ftpFolder);
                request.Method = "MKD";
                request.Proxy = this.proxy;
                request.Credentials = this.credentials;

                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    if(response.StatusCode == FtpStatusCode.PathnameCreated)
                    {
                        created = true;
                        _EventAggregator.GetEvent<FTPUploadStatus>().Publish("Folder Created: " + ftpFolder);
                    }
                    else
                    {
                        created = false;
                        _EventAggregator.GetEvent<FTPUploadStatus>().Publish("Folder Exists: " + ftpFolder);
                    }
                }
            }
            catch(Exception ex)
            {
                string str = ex.Message;
                created = false;
            }
            return created;
        }

        /// <summary>
        /// Proxy settings are loaded from the current windows settings.
        /// </summary>
        private IWebProxy proxy
        {
            // Each read fetches the system proxy again, so every request uses the Windows proxy
            // settings in force when it is built.
            get
            {
                return WebRequest.GetSystemWebProxy();
            }
        }
        /// <summary>
        /// Obtains the login credentials.
        /// </summary>
        private NetworkCredential credentials { get; set; }
    }

    public static class Extensions
    {
        /// <summary>
        /// Gets the plain text by wrapping the SecureString in a NetworkCredential and reading its
        /// Password.
        /// </summary>
        public static string ToPlainString(this SecureString secureStr)
        {
            string str = new System.Net.NetworkCredential(string.Empty, secureStr).Password;
            return str;
        }
        /// <summary>
        /// Copies the characters one at a time into a new SecureString. A null input throws from
        /// ToCharArray.
        /// </summary>
        public static SecureString ToSecureString(this string plainStr)
        {
            SecureString sStr = new SecureString();
            sStr.Clear();
            foreach (char c in plainStr.ToCharArray())
            {
                sStr.AppendChar(c);
            }
            return sStr;
        }
    }
}
