/*
 * Sends EDI files to a remote server over SFTP using SSH.NET and reports the outcome as a
 * DropProviderUploadStatus. SettingsItems describes the host, port, login, folder and proxy
 * entries a caller stores, and Test and Upload read those values back from the settings
 * dictionary, mostly by substring match on the key. Upload stages a stream payload in a temporary
 * file and builds the connection with or without a proxy, based on the web service settings
 * resolved from the container. It then uploads the file, optionally sends an ASN file to a second
 * folder over the same connection, and deletes the temporary file. Progress goes to two logs:
 * WriteCloseLog resolves the end-of-day logger on each call, and _logger is built once in the
 * constructor.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Renci.SshNet;
using PriraVik.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.EDI.Models;
using PELVAVIO.Shipping.EDI.Extensions;
using Unity;
using System.Net;
using PriraVik.Languages.Resources;

namespace PELVAVIO.Shipping.EDI.Services
{
    public class SFTPProvider : IDropProvider
    {
        /// <summary>
        /// Built in the constructor from the same container and used for short status lines, such
        /// as whether a proxy was enabled and whether the file went up.
        /// </summary>
        Models.Logger _logger;

        /// <summary>
        /// Writes to the end-of-day logger, which is resolved from Container on every call. In a
        /// multi-line message each line after the first gets 25 leading spaces, so
        /// "Uploading\nhost:22" becomes "Uploading", then a line of 25 spaces followed by
        /// "host:22". Any exception, including a failed resolve when Container is null, is
        /// swallowed, so logging never interrupts a test or an upload.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void WriteCloseLog(string message, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType logType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information,
            PriraVik.Client.Infrastructure.Adapters.Logging.Priority priority = PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Medium, int eventID = 432)
        {
            try
            {
                BusinessObjects.Services.IEndOfDayLogger logger = Container.Resolve<BusinessObjects.Services.IEndOfDayLogger>();
                if (message.Contains("\n"))
                    {
                        string[] msglines = message.Split('\n');
                        int index = 0;
                        foreach (var line in msglines)
                        {
                            // Index 0 is skipped so the first line keeps its original position.
                            if (index > 0)
                            {
                                string spaced = " ".PadLeft(25) + line;
                                msglines[index] = spaced;
                            }
                            index++;
                        }
                        message = string.Join("\n", msglines);
                    }
                logger.Log(message, logType, priority, eventID);
                }
            catch (Exception)
            {

            }
            }

        /// <summary>
        /// Hands the exception itself to the end-of-day logger, with the same catch-all guard as
        /// the message overload.
        /// </summary>
        private void WriteCloseLog(Exception ex)
        {
            try
            {
                BusinessObjects.Services.IEndOfDayLogger logger = Container.Resolve<BusinessObjects.Services.IEndOfDayLogger>();
                logger.Log(ex);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Set by the constructor; WriteCloseLog and Upload resolve their logger and web service
        /// settings from it.
        /// </summary>
        public IUnityContainer Container
        {
            get;
            set;
        }

        public virtual string Description { get { return "Generic sFTP Provider"; } }
        public virtual string Name { get { return "sFTP Provider"; } }


        public virtual string UniqueID { get { return "Generic-sFTP-JD20190802"; } }

        public SFTPProvider(IUnityContainer c)
        {
            Container = c;
            _logger = new Models.Logger(c);
        }


        /// <summary>
        /// Builds a new list on every read describing the entries a caller should collect.
        /// HOST_NAME, PORT_NUMBER, USER_NAME, PASSWORD and REMOTE_FOLDER_PATH are the keys Upload
        /// looks up, and PASSWORD is flagged Encrypted and shown in a password box. Upload decides
        /// on a proxy from the web service settings, not from the Use Proxy entry.
        /// </summary>
        public virtual List<DropProviderSetting> SettingsItems
        {
            get
            {
                List<DropProviderSetting> _retVal = new List<DropProviderSetting>();

                _retVal.Add(new DropProviderSetting()
                {
                    Key = "HOST_NAME",
                    Name = "Host Address",
                    SettingType = typeof(string)
                });


                _retVal.Add(new DropProviderSetting()
                {
                    Key = "PORT_NUMBER",
                    Name = "Host Port",
                    SettingType = typeof(string)
                });


                _retVal.Add(new DropProviderSetting()
                {
                    Key = "USER_NAME",
                    Name = "User Name",
                    SettingType = typeof(string)
                });

                

                _retVal.Add(new DropProviderSetting()
                {
                    Encrypted = true,
                    DisplayType = EDISettingControlType.PasswordBox,
                    Key = "PASSWORD",
                    Name = "Password",
                    SettingType = typeof(string),

                });


                _retVal.Add(new DropProviderSetting()
                {
                    Key = "REMOTE_FOLDER_PATH",
                    Name = "Remote Folder Path",
                    SettingType = typeof(string)
                });

                _retVal.Add(new DropProviderSetting()
                {
                    DisplayType = EDISettingControlType.CheckBox,
                    Key = "UseProxy-20190807-JD",
                    Name = "Use Proxy",
                    SettingType = typeof(bool)
                });


                return _retVal;
            }
        }

        /// <summary>
        /// Returns Status true with "Connected" when the handshake and the optional directory
        /// change succeed. Any exception, such as a refused connection, failed login, missing
        /// folder or non-numeric port, is logged and turned into Status false with the localized
        /// failure text followed by the exception message.
        /// </summary>
        public DropProviderUploadStatus Test(Dictionary<string, object> Settings)
        {
            // Connects with the saved host, port and login (and changes to the remote folder when
            // one is set), then disconnects; nothing is uploaded.
            DropProviderUploadStatus status = new DropProviderUploadStatus() { ProviderType = this.ToString() };
            try
            {
                object port;
                // The port falls back to "22" when the key is absent, holds an empty string or
                // holds a non-string value, because "as string" yields null in that last case.
                string pnString = Settings.TryGetValue(EDIConstants.KEY_PORT_NUMBER, out port) && !string.IsNullOrEmpty(port as string) ? (string)port : "22";
                // The other values come from the first key that contains the constant's text, and
                // default to an empty string when no key matches or the value is not a string.
                string user = Settings.FirstOrDefault(kvp => kvp.Key.Contains(EDIConstants.KEY_USER_NAME)).Value as string ?? "";
                string pass = Settings.FirstOrDefault(kvp => kvp.Key.Contains(EDIConstants.KEY_PASSWORD)).Value as string ?? "";
                string host = Settings.FirstOrDefault(kvp => kvp.Key.Contains(EDIConstants.KEY_HOST_NAME)).Value as string ?? "";
                string remoteFolder = Settings.FirstOrDefault(kvp => kvp.Key.Contains(EDIConstants.KEY_REMOTE_FOLDER_PATH)).Value as string ?? "";
                // The using block disposes the client even when Connect or ChangeDirectory throws.
                using (SftpClient client = new SftpClient(new ConnectionInfo(host, Convert.ToInt32(pnString), user, new PasswordAuthenticationMethod(user, pass))))
                {
                    client.Connect();
                    if (remoteFolder != "")
                    {
                        client.ChangeDirectory(remoteFolder);
                    }
                    client.Disconnect();
                }
                status.Status = true;
                status.Message = "Connected";
            }
            catch (Exception ex)
            {
                WriteCloseLog(ex);
                status.Status = false;
                status.Message = TNTEDIProviders.EdiFailed + Environment.NewLine + ex.Message;
            }
            return status;
        }

        /// <summary>
        /// Uploads the payload under parm.UploadFileName and, when configured, one extra ASN file.
        /// Unlike Test, the port is read with the dictionary indexer, so the settings must contain
        /// PORT_NUMBER exactly. The reads and casts before the try block pass their exceptions
        /// straight to the caller.
        /// </summary>
        public DropProviderUploadStatus Upload(EDIUploadParameters parm, Dictionary<string, object> Settings)
        {
            // A stream payload is written to a new temporary file so that both upload types can be
            // opened as a file below. A file payload is uploaded from the caller's own path and is
            // never deleted here.
            string tempFilePath = parm.UploadType == EDIUploadFileType.Stream ? Path.GetTempFileName() : parm.UploadFilePath;
            if (parm.UploadType == EDIUploadFileType.Stream)
            {
                File.WriteAllBytes(tempFilePath, parm.EDIStream.ToArray());
            }
            else
            {
                tempFilePath = parm.UploadFilePath;
            }

            DropProviderUploadStatus status = new DropProviderUploadStatus() { ProviderType = this.ToString() };

            // A missing host, user or password becomes the literal text "null", which is then sent
            // as-is. A missing remote folder becomes empty, which skips the directory change.
            string host = Settings.FirstOrDefault(kvp => kvp.Key.Contains("HOST_NAME")).Value == null ? "null" : (string)Settings.FirstOrDefault(kvp => kvp.Key.Contains("HOST_NAME")).Value;
            string user = Settings.FirstOrDefault(kvp => kvp.Key.Contains("USER_NAME")).Value == null ? "null" : (string)Settings.FirstOrDefault(kvp => kvp.Key.Contains("USER_NAME")).Value;
            string pass = Settings.FirstOrDefault(kvp => kvp.Key.Contains("PASSWORD")).Value == null ? "null" : (string)Settings.FirstOrDefault(kvp => kvp.Key.Contains("PASSWORD")).Value;
            // An empty port string falls back to 22; Convert.ToInt32 below throws on a non-numeric
            // value.
            string pnString = (string)Settings["PORT_NUMBER"] == "" ? "22" : (string)Settings["PORT_NUMBER"];
            string remoteFolder = Settings.FirstOrDefault(kvp => kvp.Key.Contains("REMOTE_FOLDER_PATH")).Value == null ? "" : (string)Settings.FirstOrDefault(kvp => kvp.Key.Contains("REMOTE_FOLDER_PATH")).Value;

            // The proxy decision comes from the application's web service settings, resolved
            // through Container.
            PriraVik.Client.Infrastructure.Settings.WSSettings webSettings = PriraVik.Client.Infrastructure.Settings.WebServiceSettings.GetSettings(this.Container);
            int portNumber = Convert.ToInt32(pnString);

            ConnectionInfo ConnNfo = null;

            if (webSettings.ProxyEnabled)
                {
                _logger.LogItem(ToString() + "\nProxy is enabled.");
                // A ticked proxy option with no proxy configured ends the upload early with Status
                // false, after the staged temporary file is removed.
                if (webSettings.Proxy == null)
                    {
                    status.Status = false;
                    status.Message = "Please check proxy settings in the PriraVik Automation Toolbox Network Icon.";
                    WriteCloseLog("Proxy settings are null, but check box is checked in Toolbox Network settings.");
                    if (parm.UploadType == EDIUploadFileType.Stream)
                    {
                        File.Delete(tempFilePath);
                    }
                    return status;
                    }

                string pxyHost = webSettings.Proxy.Address.Host;
                // Credentials are looked up for the proxy's own URI, and their user name and
                // password are passed to SSH.NET for proxy authentication.
                NetworkCredential pxyCredentials = webSettings.Proxy.Credentials.GetCredential(webSettings.Proxy.Address, "");
                string pxyUser = pxyCredentials.UserName;
                string pxyPassword = pxyCredentials.Password;
                Renci.SshNet.ProxyTypes pxyTypes = Renci.SshNet.ProxyTypes.Http;
                string pxyTypeString = "HTTP";
                int pxyPort = 0;

                // HTTP takes its port from the proxy URI, while both SOCKS types use the fixed
                // port 1080. Any other proxy type keeps the HTTP defaults with port 0.
                switch (webSettings.ProxyType)
                {
                    case PriraVik.BusinessObjects.ProxyTypes.Http:
                        pxyTypes = Renci.SshNet.ProxyTypes.Http;
                        pxyTypeString = "HTTP";
                        pxyPort = webSettings.Proxy.Address.Port;
                        break;
                    case PriraVik.BusinessObjects.ProxyTypes.Socks5:
                        pxyTypes = Renci.SshNet.ProxyTypes.Socks5;
                        pxyTypeString = "SOCKS5";
                        pxyPort = 1080;
                        break;
                    case PriraVik.BusinessObjects.ProxyTypes.Socks4:
                        pxyTypes = Renci.SshNet.ProxyTypes.Socks4;
                        pxyTypeString = "SOCKS4";
                        pxyPort = 1080;
                        break;
                }
                ConnNfo = new ConnectionInfo(host, portNumber, user, pxyTypes, pxyHost, pxyPort, 
                    pxyUser, pxyPassword, new PasswordAuthenticationMethod(user, pass));
                // The log line names the proxy host, port and user but not the password.
                WriteCloseLog(pxyTypeString + " proxy is being used. Host " + pxyHost + ", Port " + pxyPort + ", User " + pxyUser);
                }
            else
            {
                _logger.LogItem(ToString() + "\nProxy is not enabled.");
                var authList = new List<AuthenticationMethod>();
                authList.Add(new PasswordAuthenticationMethod(user, pass));
                ConnNfo = new ConnectionInfo(host, portNumber, user, authList.ToArray());
                }

            // Until the upload succeeds the status carries the local file's name; the success path
            // replaces it with parm.UploadFileName.
            status.FileName = Path.GetFileName(tempFilePath);
            try
            {
                WriteCloseLog(string.Format("Attempting sFTP Connection: URL {0} Port {1} User {3} File {2}", ConnNfo.Host, ConnNfo.Port, status.FileName, ConnNfo.Username));
                SftpClient client = new SftpClient(ConnNfo);
                client.Connect();
                WriteCloseLog(string.Format("Connection Made"));
                if (remoteFolder != "")
                {
                    WriteCloseLog("Changing directory to " + remoteFolder);
                    client.ChangeDirectory(remoteFolder);
                    WriteCloseLog("Directory changed.");
                }

                using (var fs = new FileStream(tempFilePath, FileMode.Open))
                {
                    string proxied = (webSettings.ProxyEnabled) ? "with" : "without";
                    WriteCloseLog(ToString()+ "\nUploading " + proxied + " proxy.\n" + host + ":" + portNumber + " user:  " + user);
                    // The remote name comes from parm.UploadFileName rather than the local path,
                    // and true lets an existing remote file of that name be overwritten.
                    client.UploadFile(fs, parm.UploadFileName, true);
                    _logger.LogItem(ToString() + "\nfile uploaded.");
                    WriteCloseLog(ToString() + Environment.NewLine + "file uploaded.");
                }

                // A second upload over the same connection. When both a list of ASN files and an
                // ASN folder are set, only the first listed file is sent, under its local file
                // name.
                object _Value = Settings.FirstOrDefault(kvp => kvp.Key.Contains("KEY_ASN_REMOTE_FOLDER_PATH")).Value;
                string keyasnRemoteFolder = _Value == null ? "" : (string)_Value;
                string[] xfils = Settings.FirstOrDefault(kvp => kvp.Key.Contains("KEY_ASN_FILES_TO_UPLOAD")).Value.ToStringArray();

                if ((xfils.Length > 0) && (!string.IsNullOrEmpty(keyasnRemoteFolder)))
                    {
                    WriteCloseLog("Changing directory to " + keyasnRemoteFolder);
                    // A relative ASN folder is resolved from the current remote directory, which
                    // is REMOTE_FOLDER_PATH when that was set.
                    client.ChangeDirectory(keyasnRemoteFolder);

                    string keyasnFileToUpload = xfils[0];
                    string uploadFile = System.IO.Path.GetFileName(keyasnFileToUpload);
                    // A listed file that does not exist locally is skipped without error, and the
                    // upload still reports success.
                    if (File.Exists(keyasnFileToUpload))
                    {
                        WriteCloseLog("Uploading " + uploadFile + " to remote folder " + keyasnRemoteFolder + ".");
                        using (var fs = new FileStream(keyasnFileToUpload, FileMode.Open))
                        {
                            client.UploadFile(fs, uploadFile, true);
                            }
                        WriteCloseLog("ASN File uploaded.");
                    }
                    }

                client.Disconnect();
                WriteCloseLog("Disconnected.");
                
                status.Status = true;
                status.Message = "Uploaded";
                status.ProviderType = this.ToString();
                status.FileName = parm.UploadFileName;

                // On success the staged temporary file is removed here. The finally block deletes
                // it again, which File.Delete allows when the file is already gone.
                if (parm.UploadType == EDIUploadFileType.Stream)
                {
                    File.Delete(tempFilePath);
                }

                return status;
            }
            catch (Exception ex)
            {
                // Any exception inside the try block lands here. The file name and the exception
                // go to the end-of-day log, while the returned message holds only the localized
                // failure and support text, not the exception details.
                WriteCloseLog("EDI Upload Error: " + parm.UploadFileName, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High);
                WriteCloseLog(ex);
                _logger.LogItem(ToString() + Environment.NewLine + parm.UploadFileName + " not uploaded.\n" + ex.Message);
                string msg = TNTEDIProviders.EdiFailed + Environment.NewLine + TNTEDIProviders.RetryAndContactCTsupport + Environment.NewLine;
                status.ProviderType = this.ToString();
                status.Message = msg;
            }
            finally
            {
                // Runs on every exit from the try block, so a staged temporary file is removed
                // whether the upload succeeded or failed.
                if (parm.UploadType == EDIUploadFileType.Stream)
                {
                    File.Delete(tempFilePath);
                }
            }
            return status;
        }
    }
}
