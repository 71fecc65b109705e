/*
 * Performs FTP and sFTP file operations through static methods: listing, download, upload, rename,
 * delete, and creating or removing directories. Each public method clears its out exception and
 * dispatches on the sFTP flag to a private worker. The sFTP workers open a new SSH.NET SftpClient
 * per call and disconnect afterward. The FTP workers send a single FtpWebRequest to the server
 * URI, using the proxy from ProxySettings and adding credentials unless the connection is
 * anonymous. Workers catch every exception, return it through the out parameter and give back
 * false or the rows collected so far, so callers must check exception instead of expecting a
 * throw.
 */
using Renci.SshNet;

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;


namespace PriraVik.Networking.FTP
{
    /// <summary>
    /// One listing row; only the sFTP detail listing sets OrderID, and the three-argument
    /// constructor leaves it null.
    /// </summary>
    public class FileDetail
    {
        public FileDetail(string name, long length, DateTime dateTime)
        {
            FileName     = name;
            FileLength   = length;
            FileDateTime = dateTime;
        }

        public FileDetail(string name, long length, DateTime dateTime, string orderID)
        {
            FileName = name;
            FileLength = length;
            FileDateTime = dateTime;
            OrderID = orderID;
        }

        public string   FileName      { get; set; }
        public long     FileLength    { get; set; }
        public DateTime FileDateTime  { get; set; }

        public string   OrderID       { get; set; }
    }

    public static class FTPClient
    {
        #region LIST
        /// <summary>
        /// List files and folders on the FTP/sFTP server and return their details
        /// </summary>
        public static IEnumerable<FileDetail> ListDetails(string server, Credentials credentials, string remoteDirectory, ProxySettings proxy, out Exception exception, Boolean sFTP = false)
        {
            exception = null;

            // sFTP lists remoteDirectory on the SSH server, while plain FTP lists whatever
            // location the server URI names.
            if (sFTP)
            {
                return sFTPListDetails(server, credentials, remoteDirectory, proxy, out  exception);
            }
            else
            {
                return FTPListDetails(server, credentials, proxy, out exception);
            }
        }

        private static IEnumerable<FileDetail> sFTPListDetails(string server, Credentials credentials, string remoteDirectory, ProxySettings proxy, out Exception exception)
        {
            exception = null;
            List<FileDetail> result = new List<FileDetail>();

            try
            {
                // The using disposes the connection even when Connect or ListDirectory throws; a
                // null credentials object throws here and is reported through exception.
                using (var sftp = new SftpClient(server, credentials.UserName, credentials.Password))
                {
                    sftp.Connect();
                    var files = sftp.ListDirectory(remoteDirectory);

                    foreach (var file in files)
                    {
                        string orderID = "";
                        // The order ID is taken from the last dash-separated part of the name,
                        // e.g. "report-A-4471.csv" gives "4471.csv" and then "4471".
                        string[] name = file.Name.Split(new char[]{'-'});

                        // Names without a dash keep orderID as the empty string.
                        if (name.Length >= 2)
                        {
                            string lastDecimal = name[name.Length - 1];
                            int indexOfPeriod = lastDecimal.IndexOf(".");
                            // Text from the first period onward is dropped; a part with no period
                            // is used whole, e.g. "a-b" gives "b".
                            orderID = indexOfPeriod >= 0 ? lastDecimal.Remove(indexOfPeriod) : lastDecimal;
                        }

                        result.Add(new FileDetail(file.Name, file.Length, file.LastWriteTime, orderID));
                    }

                    sftp.Disconnect();
                }

                return result;
            }
            catch (Exception ex)
            {
                exception = ex;
                // On failure the rows gathered before the error are returned, possibly none, with
                // exception set.
                return result;
            }
        }

        private static IEnumerable<FileDetail> FTPListDetails(string FTPServer, Credentials user, ProxySettings proxy, out Exception exception)
        {
            exception = null;
            List<FileDetail> result = new List<FileDetail>();

            try
            {
                // The server string is the full ftp URI, and the request acts on the directory or
                // file it names.
                FtpWebRequest ftp = (FtpWebRequest)FtpWebRequest.Create(FTPServer);
                ftp.Method        = WebRequestMethods.Ftp.ListDirectoryDetails;
                // A null ProxyServer, returned when the proxy is disabled or its URL is too short,
                // makes the request go direct.
                ftp.Proxy         = proxy.ProxyServer;

                // Anonymous connections leave Credentials unset, so FtpWebRequest uses its default
                // anonymous login.
                if (!user.isAnonymous)
                {
                    ftp.Credentials   = new NetworkCredential(user.UserName, user.Password);
                }

                // This later assignment is the method sent, so the server answers with bare names,
                // one per line.
                ftp.Method = WebRequestMethods.Ftp.ListDirectory;

                using (FtpWebResponse response = (FtpWebResponse)ftp.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        while (!reader.EndOfStream)
                        {
                            string detail = reader.ReadLine();
                            // Name-only lines carry no size or time, so each row gets length 0,
                            // the local current time and a null OrderID.
                            result.Add(new FileDetail(detail, 0, DateTime.Now));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows read before the failure stay in the list and are returned below.
                exception = ex;
            }

            return result;
        }

        /// <summary>
        /// List files and folders on the FTP/sFTP server
        /// </summary>
        public static List<string> List(string server, Credentials credentials, string remoteDirectory, ProxySettings proxy, out Exception exception, Boolean sFTP = false)
        {
            exception = null;

            if (sFTP)
            {
                // Only the sFTP branch receives remoteDirectory; the FTP branch lists the location
                // in the server URI.
                return sFTPList(server, credentials, remoteDirectory, proxy, out exception);
            }
            else
            {
                return FTPList(server, credentials, proxy, out exception);
            }
        }

        private static List<string> sFTPList(string server, Credentials credentials, string remoteDirectory, ProxySettings proxy, out Exception exception)
        {
            exception = null;
            List<string> result = new List<string>();

            try
            {
                using (var sftp = new SftpClient(server, credentials.UserName, credentials.Password))
                {
                    sftp.Connect();
                    var files = sftp.ListDirectory(remoteDirectory);

                    foreach (var file in files) result.Add(file.Name);

                    sftp.Disconnect();
                }

                return result;
            }
            catch (Exception ex)
            {
                exception = ex;
                return result;
            }
        }

        private static List<string> FTPList(string FTPServer, Credentials user, ProxySettings proxy, out Exception exception)
        {
            exception  = null;
            List<string> result = new List<string>();

            try
            {
                FtpWebRequest ftp = (FtpWebRequest)FtpWebRequest.Create(FTPServer);
                ftp.Method        = WebRequestMethods.Ftp.UploadFile;
                ftp.Proxy         = proxy.ProxyServer;

                if (!user.isAnonymous)
                {
                    ftp.Credentials   = new NetworkCredential(user.UserName, user.Password);
                }

                // This final assignment is the method sent, giving a name-only listing.
                ftp.Method = WebRequestMethods.Ftp.ListDirectory;

                using (FtpWebResponse response = (FtpWebResponse)ftp.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        while (!reader.EndOfStream)
                        {
                            string detail = reader.ReadLine();
                            // Lines are kept exactly as sent, so a blank line becomes an empty
                            // string entry.
                            result.Add(detail);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            return result;
        }
        #endregion

        #region DownLoad
        /// <summary>
        /// Download a file from the FTP or sFTP server
        /// </summary>
        public static Boolean Download(string server, Credentials credentials, string remoteFilePath, string localRemotePath, ProxySettings proxy, out Exception exception, Boolean sFTP = false)
        {
            exception = null;

            if (sFTP)
            {
                return sFTPDownload(server, credentials, remoteFilePath, localRemotePath, proxy, out  exception);
            }
            else
            {
                // For FTP the remote file is the one named by the server URI, and localRemotePath
                // is the output file.
                return FTPDownload(server, localRemotePath, credentials, proxy, out exception);
            }
        }

        private static Boolean sFTPDownload(string server, Credentials credentials, string remoteFilePath, string localRemotePath, ProxySettings proxy, out Exception exception)
        {
            exception = null;
            Boolean result = false;

            try
            {
                using (SftpClient sftp = new SftpClient(server, credentials.UserName, credentials.Password))
                {
                    sftp.Connect();

                    // File.Create creates or truncates the local file before the transfer starts,
                    // so a failed download can leave it empty or partial.
                    using (Stream fs = File.Create(localRemotePath))
                    {
                        sftp.DownloadFile(remoteFilePath, fs);
                    }

                    sftp.Disconnect();
                }

                // Reached only after the download and Disconnect completed without throwing.
                result = true;
            }
            catch (Exception ex)
            {
                exception = ex;
                result    = false;
            }

            return result;
        }

        private static Boolean FTPDownload(string FTPServer, string strOutputFile, Credentials user, ProxySettings proxy, out Exception exception)
        {
            exception = null;

            // Blank or whitespace-only output paths are rejected before any network call, e.g. "
            // " returns false with an exception.
            if (strOutputFile.Trim() == "")
            {
                exception = new Exception("Output file not defined");
                return false;
            }
 
            try
            {
                FtpWebRequest ftpMessage = (FtpWebRequest)WebRequest.Create(FTPServer);
                ftpMessage.Method        = WebRequestMethods.Ftp.DownloadFile;
                ftpMessage.Proxy         = proxy.ProxyServer;

                if (!user.isAnonymous)
                {
                    ftpMessage.Credentials   = new NetworkCredential(user.UserName, user.Password);
                }

                using (FtpWebResponse response = (FtpWebResponse)ftpMessage.GetResponse())
                {
                    using (MemoryStream reader = new MemoryStream())
                    {
                        // The whole remote file is buffered in memory before the local disk is
                        // touched.
                        response.GetResponseStream().CopyTo(reader);
                        // A zero-byte download writes nothing and still returns true, leaving any
                        // existing local file as it was.
                        if (reader.Length > 0)
                        {
                            byte[] LinesFromFile = reader.ToArray();

                            try
                            {
                                // The old file is deleted only after a non-empty body has arrived;
                                // a delete failure returns false before WriteAllBytes runs.
                                if (File.Exists(strOutputFile))
                                {
                                    File.Delete(strOutputFile);
                                }
                            }
                            catch (Exception ex)
                            {
                                exception           = ex;
                                return false;
                            }

                            File.WriteAllBytes(strOutputFile, LinesFromFile);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }
        #endregion

        #region UpLoad
        /// <summary>
        /// Upload a file to the FTP or sFTP server
        /// </summary>
        public static Boolean Upload(string server, Credentials credentials, string remoteFilePath, string localRemotePath, ProxySettings proxy, out Exception exception, Boolean sFTP = false)
        {
            exception = null;

            if (sFTP) 
            {
                return sFTPUpload(server, credentials, remoteFilePath, localRemotePath, proxy, out  exception);
            }
            else
            {
                // For FTP, localRemotePath is read and sent to the file named by the server URI.
                return FTPUpload(server, localRemotePath, credentials, proxy, out exception);
            }
        }

        private static Boolean sFTPUpload(string server, Credentials credentials, string remoteFilePath, string localRemotePath, ProxySettings proxy, out Exception exception)
        {
            exception = null;
            Boolean result = false;

            try
            {
                using (SftpClient sftp = new SftpClient(server, credentials.UserName, credentials.Password))
                {
                    sftp.Connect();

                    // A missing local file throws after the connection is already open; the using
                    // blocks still close both.
                    using (Stream fs = File.OpenRead(localRemotePath))
                    {
                        sftp.UploadFile(fs, remoteFilePath);
                            
                    }

                    sftp.Disconnect();
                }

                result = true;
            }
            catch (Exception ex)
            {
                exception = ex;
                result = false;
            }

            return result;
        }

        private static Boolean FTPUpload(string FTPServer, string strFile, Credentials user, ProxySettings proxy, out Exception exception)
        {
            exception = null;
 
            try
            {
                FtpWebRequest ftp = (FtpWebRequest)WebRequest.Create(FTPServer);
                ftp.Method        = WebRequestMethods.Ftp.UploadFile;
                ftp.Proxy         = proxy.ProxyServer;

                if (!user.isAnonymous)
                {
                    ftp.Credentials   = new NetworkCredential(user.UserName, user.Password);
                }

                // Reading the whole file first lets ContentLength be set before the request stream
                // is opened.
                byte[] bufferFile = File.ReadAllBytes(strFile);
                ftp.ContentLength = bufferFile.Length;

                // Disposing the request stream ends the data transfer. GetResponse then waits for
                // the server's completion reply and throws into the catch on an error status.
                using (Stream stream = ftp.GetRequestStream())
                {
                    stream.Write(bufferFile, 0, bufferFile.Length);
                }

                using (FtpWebResponse response = (FtpWebResponse)ftp.GetResponse())
                {
                    string logMessage       = "Upload file complete, status: " + response.StatusDescription;
                }

                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }
        #endregion
        
        #region Rename
        /// <summary>
        /// Rename a file on the FTP or sFTP server
        /// </summary>
        public static Boolean Rename(string server, Credentials credentials, string remoteOldName, string remoteNewName, ProxySettings proxy, out Exception exception, Boolean sFTP = false)
        {
            exception = null;

            if (sFTP)
            {
                return sFTPRename(server, credentials, remoteOldName, remoteNewName, proxy, out  exception);
            }
            else
            {
                // FTP receives both names, but the request below targets the server URI.
                return FTPRename(server, remoteOldName, remoteNewName, credentials, proxy, out exception);
            }
        }

        private static Boolean sFTPRename(string server, Credentials credentials, string remoteOldName, string remoteNewName, ProxySettings proxy, out Exception exception)
        {
            exception = null;
            var result = false;

            try
            {
                using (var sftp = new SftpClient(server, credentials.UserName, credentials.Password))
                {
                    sftp.Connect();

                    sftp.RenameFile(remoteOldName, remoteNewName);

                    sftp.Disconnect();
                }

                result = true;
            }
            catch (Exception ex)
            {
                exception = ex;
                result    = false;
            }

            return result;
        }

        private static Boolean FTPRename(string FTPServer, string remoteOldName, string remoteNewName, Credentials user, ProxySettings proxy, out Exception exception)
        {
            exception = null;

            try
            {
                FtpWebRequest ftp = (FtpWebRequest)FtpWebRequest.Create(FTPServer);
                ftp.Method        = WebRequestMethods.Ftp.Rename;
                // RenameTo gives the new name; the file renamed is the one at the server URI.
                ftp.RenameTo      = remoteNewName;
                ftp.Proxy         = proxy.ProxyServer;

                if (!user.isAnonymous)
                {
                    ftp.Credentials   = new NetworkCredential(user.UserName, user.Password);
                }

                using (FtpWebResponse response = (FtpWebResponse)ftp.GetResponse())
                {
                    string logMessage = "Rename complete, status: " + response.StatusDescription;
                }

                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// Delete a file on the FTP or sFTP server
        /// </summary>
        public static Boolean DeleteFile(string server, Credentials credentials, string remoteFileName, ProxySettings proxy, out Exception exception, Boolean sFTP = false)
        {
            exception = null;

            if (sFTP)
            {
                return sFTPDelete(server, credentials, remoteFileName, proxy, out  exception);
            }
            else
            {
                // For FTP, the file deleted is the one named by the server URI.
                return FTPDelete(server, credentials, remoteFileName, proxy, out exception);
            }
        }

        private static Boolean sFTPDelete(string server, Credentials credentials, string remoteFileName, ProxySettings proxy, out Exception exception)
        {
            exception = null;
            var result = false;

            try
            {
                using (var sftp = new SftpClient(server, credentials.UserName, credentials.Password))
                {
                    sftp.Connect();

                    // The remote path is taken as given, relative to the session's starting
                    // directory unless it is absolute.
                    sftp.DeleteFile(remoteFileName);

                    sftp.Disconnect();
                }

                result = true;
            }
            catch (Exception ex)
            {
                exception = ex;
                result    = false;
            }

            return result;
        }

        private static Boolean FTPDelete(string FTPServer, Credentials user, string remoteFileName, ProxySettings proxy, out Exception exception)
        {
            exception  = null;

            try
            {
                FtpWebRequest ftp = (FtpWebRequest)FtpWebRequest.Create(FTPServer);
                ftp.Method        = WebRequestMethods.Ftp.DeleteFile;
                ftp.Proxy         = proxy.ProxyServer;

                if(!user.isAnonymous)
                {
                    ftp.Credentials   = new NetworkCredential(user.UserName, user.Password);
                }

                using (FtpWebResponse response = (FtpWebResponse)ftp.GetResponse())
                {
                    // GetResponse already throws on error replies; this check also turns any other
                    // reply besides 250 FileActionOK into false with the server's status text.
                    if (response.StatusCode != FtpStatusCode.FileActionOK)
                    {
                        exception = new Exception(response.StatusDescription);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }
        #endregion

        #region MakeDirectory
        /// <summary>
        /// Create a directory on the FTP or sFTP server
        /// </summary>
        public static Boolean MakeDirectory(string server, Credentials credentials, string remoteDirectory, ProxySettings proxy, out Exception exception, Boolean sFTP = false)
        {
            exception = null;

            if (sFTP)
            {
                return sFTPMakeDirectory(server, credentials, remoteDirectory, proxy, out  exception);
            }
            else
            {
                return FTPMakeDirectory(server, credentials, remoteDirectory, proxy, out exception);
            }
        }

        private static Boolean sFTPMakeDirectory(string server, Credentials credentials, string remoteDirectory, ProxySettings proxy, out Exception exception)
        {
            exception = null;
            var result = false;

            try
            {
                using (var sftp = new SftpClient(server, credentials.UserName, credentials.Password))
                {
                    sftp.Connect();

                    // Creates only this one directory; parent directories are not created by this
                    // call.
                    sftp.CreateDirectory(remoteDirectory);

                    sftp.Disconnect();
                }

                result = true;
            }
            catch (Exception ex)
            {
                exception = ex;
                result    = false;
            }

            return result;
        }

        private static Boolean FTPMakeDirectory(string FTPServer, Credentials user, string remoteDirectory, ProxySettings proxy, out Exception exception)
        {
            exception  = null;

            try
            {
                FtpWebRequest ftp = (FtpWebRequest)FtpWebRequest.Create(FTPServer);
                ftp.Method        = WebRequestMethods.Ftp.MakeDirectory;
                ftp.Proxy         = proxy.ProxyServer;

                if(!user.isAnonymous)
                {
                    ftp.Credentials   = new NetworkCredential(user.UserName, user.Password);
                }

                using (FtpWebResponse response = (FtpWebResponse)ftp.GetResponse())
                {
                    // A successful MKD may be answered with 257 PathnameCreated or 250
                    // FileActionOK, so either counts as success.
                    if (response.StatusCode != FtpStatusCode.FileActionOK && response.StatusCode != FtpStatusCode.PathnameCreated)
                    {
                        exception = new Exception(response.StatusDescription);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }
        #endregion

        #region RemoveDirectory
        /// <summary>
        /// Remove a directory on the FTP or sFTP server
        /// </summary>
        public static Boolean RemoveDirectory(string server, Credentials credentials, string remoteDirectory, ProxySettings proxy, out Exception exception, Boolean sFTP = false)
        {
            exception = null;

            if (sFTP)
            {
                return sFTPRemoveDirectory(server, credentials, remoteDirectory, proxy, out  exception);
            }
            else
            {
                // For FTP, the directory removed is the one the server URI names.
                return FTPRemoveDirectory(server, credentials, remoteDirectory, proxy, out exception);
            }
        }

        private static Boolean sFTPRemoveDirectory(string server, Credentials credentials, string remoteDirectory, ProxySettings proxy, out Exception exception)
        {
            exception = null;
            var result = false;

            try
            {
                using (var sftp = new SftpClient(server, credentials.UserName, credentials.Password))
                {
                    sftp.Connect();

                    sftp.DeleteDirectory(remoteDirectory);
                    
                    sftp.Disconnect();
                }

                result = true;
            }
            catch (Exception ex)
            {
                exception = ex;
                result    = false;
            }

            return result;
        }

        private static Boolean FTPRemoveDirectory(string FTPServer, Credentials user, string remoteDirectory, ProxySettings proxy, out Exception exception)
        {
            exception = null;

            try
            {
                FtpWebRequest ftp = (FtpWebRequest)FtpWebRequest.Create(FTPServer);
                ftp.Method        = WebRequestMethods.Ftp.RemoveDirectory;
                ftp.Proxy         = proxy.ProxyServer;

                if(!user.isAnonymous)
                {
                    ftp.Credentials   = new NetworkCredential(user.UserName, user.Password);
                }

                using (FtpWebResponse response = (FtpWebResponse)ftp.GetResponse())
                {
                    // As with delete, only 250 FileActionOK counts as success, and any other
                    // reply's text is passed back through exception.
                    if (response.StatusCode != FtpStatusCode.FileActionOK)
                    {
                        exception = new Exception(response.StatusDescription);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }
        #endregion
    }
}
