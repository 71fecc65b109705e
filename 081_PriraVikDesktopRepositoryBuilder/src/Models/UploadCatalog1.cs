/*
 * Uploads a local folder tree to an SFTP server through SSH.NET and reports progress as strings
 * published through the Prism event aggregator. Upload is the entry point: it parses the host,
 * port and remote path from an sftp URL, connects, enters the remote path while creating missing
 * folders, and then mirrors the local tree recursively. The client and the server prefix are
 * instance fields set by Upload, so the private helpers depend on Upload having run first, and two
 * uploads on one instance would share them.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Ftp;
using PriraVik.Desktop.RepositoryBuilder.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using Renci.SshNet;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;

namespace PriraVik.Desktop.RepositoryBuilder.Models
{
    public class UploadCatalog1 : IsFTPUpload
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private ConnectionInfo _connectionInfo;

        private SftpClient _client;
        private string _server = "";
        public UploadCatalog1(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
        }

        /// <summary>
        /// Strips the server prefix, then changes into the folder relative to the current remote
        /// working directory, creating it first if it is missing. Upload calls this once per path
        /// segment, so "repo/modules" is entered as two steps.
        /// </summary>
        private void ChangeCreateDirectory(string folder)
        {
            folder = folder.Replace(_server, "");
            if (_client.Exists(folder))
            {
                _client.ChangeDirectory(folder);
                publishMessage("=>Changing Folder: " + folder);
            }
            else
            {
                _client.CreateDirectory(folder);
                publishMessage("++Creating Folder: " + folder);
                _client.ChangeDirectory(folder);
                publishMessage("=>Changing Folder: " + folder);
            }
        }

        /// <summary>
        /// Each message goes to both FileUploaded and FTPUploadStatus, so listeners on either event
        /// receive the same text.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void publishMessage(string s)
        {
            _EventAggregator.GetEvent<FileUploaded>().Publish(s);
            _EventAggregator.GetEvent<FTPUploadStatus>().Publish(s);
        }

        /// <summary>
        /// Mirrors localPath into the current remote working directory. Each subfolder is entered
        /// (and created if needed), recursed into, and then left with "..", which restores the
        /// working directory after every subfolder. Files are addressed by name relative to the
        /// working directory, and remotePath only shapes the text of the progress messages.
        /// </summary>
        private void UploadDirectory(string localPath, string remotePath)
        {
            if (!_client.IsConnected)
                _client.Connect();

            publishMessage("Uploading directory " + localPath + " to " + remotePath);

            remotePath = remotePath.Replace(_server, "");
            if (remotePath.StartsWith("/"))
                remotePath = remotePath.Substring(1);

            DirectoryInfo directory = new DirectoryInfo(localPath);

            foreach (var fileSystemInfo in directory.EnumerateFileSystemInfos())
            {
                if (fileSystemInfo.Attributes.HasFlag(System.IO.FileAttributes.Directory))
                {
                    var subdirName = remotePath + "/" + fileSystemInfo.Name;
                    ChangeCreateDirectory(fileSystemInfo.Name);
                    UploadDirectory(fileSystemInfo.FullName, fileSystemInfo.Name);
                    _client.ChangeDirectory("..");
                }
                else
                {
                    // FileShare.ReadWrite allows reading files that another process still has open
                    // for writing.
                    using (var stream = new FileStream(fileSystemInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        var remoteFilePath = remotePath + "/" + fileSystemInfo.Name;
                        var remoteFileName = fileSystemInfo.Name;
                        // An existing remote file is deleted before the upload. After the upload,
                        // Exists is checked again to choose between the success and failure
                        // messages.
                        if (_client.Exists(remoteFileName))
                        {
                            _client.DeleteFile(remoteFileName);
                            publishMessage("-- Deleted file: " + remoteFilePath);
                        }

                        publishMessage("+ Starting Uploading " + remoteFilePath);
                        _client.UploadFile(stream, remoteFileName);

                        if (_client.Exists(remoteFileName))
                            publishMessage("+ File Uploaded " + remoteFilePath);
                        else
                            publishMessage("-- Upload Failure " + remoteFilePath);
                    }
                }
            }
        }

        public void Upload(string ftpFolder, string path, string userName, SecureString password, int port)
        {
            int n = ftpFolder.LastIndexOf(":");
            int p = n + port.ToString().Length + 1;
            _server = ftpFolder.Substring(0, n);
            var server = _server.Replace("sftp://", "");
            var ftppath = ftpFolder.Substring(p).Trim('/');
            _connectionInfo = new ConnectionInfo(server, port, userName, new PasswordAuthenticationMethod(userName, password.ToPlainString()));
            _client = new SftpClient(_connectionInfo);
            _client.Connect();

            // Throws when the local source folder does not exist.
            if (!Directory.Exists(path))
                throw new Exception("Folder to upload does not exists.");

            // Entering each segment in turn, and creating any that are missing, leaves the client
            // inside the target folder before the recursive upload starts.
            foreach (var segment in ftppath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                ChangeCreateDirectory(segment);
            UploadDirectory(path, ftppath);

            // After the whole tree has been sent, the client is disconnected and disposed, so a
            // later Upload builds a new connection.
            _client.Disconnect();
            _client.Dispose();
        }

        /// <summary>
        /// Publishes a check message, reconnects if needed, and returns Exists for the path. A
        /// WebException returns false whatever its status code, and any other exception type
        /// propagates to the caller.
        /// </summary>
        private bool FileExists(string ftpPath)
        {
            _EventAggregator.GetEvent<FileUploaded>().Publish("Checking Existance: " + ftpPath);

            try
            {
                if (!_client.IsConnected)
                    _client.Connect();

                return _client.Exists(ftpPath);
            }
            catch (WebException webEx)
            {
                FtpWebResponse webResponse = (FtpWebResponse)webEx.Response;
                if (webResponse.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Uploads a single file into ftpFolder and then returns to the previous working directory.
        /// The status published afterward is either the success text or the exception's message.
        /// </summary>
        private void UploadFile(string path, string ftpFolder)
        {
            _EventAggregator.GetEvent<FileUploaded>().Publish("Uploading: " + path);

            ftpFolder = ftpFolder.Trim();
            if (!_client.IsConnected)
                _client.Connect();

            if (!ftpFolder.EndsWith("/"))
                ftpFolder = ftpFolder + "/";

            // The working directory is saved here so that ChangeCreateDirectory(working) can
            // return to it after the upload.
            var working = _client.WorkingDirectory;
            ChangeCreateDirectory(ftpFolder);
            var remoteFile = ftpFolder + Path.GetFileName(path);
            if (FileExists(remoteFile))
            {
                DeleteFile(remoteFile);
            }

            string d = "";
            try
            {
                using (var stream = new FileStream(path, FileMode.Open))
                {

                    var remoteFilePath = Path.GetFileName(path);
                    // The true argument allows SSH.NET to overwrite an existing remote file.
                    _client.UploadFile(stream, remoteFilePath, true);
                    d = "Uploaded file: " + remoteFile;
                }

            }
            catch (Exception e)
            {
                d = e.Message;
            }

            ChangeCreateDirectory(working);
            _EventAggregator.GetEvent<FTPUploadStatus>().Publish(d);
        }

        /// <summary>
        /// Returns "Deleted existing file `path`" on success and an empty string when the delete
        /// throws. The same text is also published to FTPUploadStatus.
        /// </summary>
        private string DeleteFile(string filePath)
        {
            _EventAggregator.GetEvent<FileUploaded>().Publish("Deleting: " + filePath);

            string s = "";
            try
            {
                _client.DeleteFile(filePath);
                s = "SUCCESS";
            }
            catch (Exception)
            {
            }

            if (s.ToUpper().Contains("SUCCESS"))
            {
                s = "Deleted existing file `" + filePath + "`";
            }

            _EventAggregator.GetEvent<FTPUploadStatus>().Publish(s);

            return s;
        }

    }
}
