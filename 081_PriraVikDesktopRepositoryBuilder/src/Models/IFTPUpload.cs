/*
 * Two upload contracts, each taking a remote folder, a local path, a user and a SecureString
 * password. The second one also takes a port.
 */
using System.Security;

namespace PriraVik.Desktop.RepositoryBuilder.Models
{
    public interface IFTPUpload
    {
        void Upload(string ftpFolder, string path, string FTPUser, SecureString FTPPass);
    }

    /* Takes SFTP */
    public interface IsFTPUpload
    {
        void Upload(string ftpFolder, string path, string user, SecureString password, int port);
    }
}
