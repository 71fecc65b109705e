/*
 * Works with UNC network shares. It builds a UNC from a computer name, connects and disconnects
 * with or without credentials, and checks access and folder existence. It also converts between
 * plain strings and SecureString.
 */
using System.Collections.Generic;
using System.Security;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface INetworkPaths
    {
        string UNCFromComputerName(string computerName);

        void ActivateUNC(string userName, System.Security.SecureString password, bool prompt, string unc);

        void DisconnectNetworkPath(string UNC);

        /// <summary>
        /// The password may be given as a SecureString, a string or a char array; the three
        /// overloads differ only in that form.
        /// </summary>
        void ConnectToNetworkPath(string userName, System.Security.SecureString password, string UNC);

        void ConnectToNetworkPath(string userName, string password, string UNC);

        void ConnectToNetworkPath(string userName, char[] password, string UNC);

        void ConnectToNetwork(string UNC);

        bool NetworkUNCAccessible(string UNC);

        bool NetworkFolderExists(string UNC);

        bool FolderExistsOnUnc(string UNC, string folder);

        List<string> FoldersInUnc(string UNC);

        string GetUNCFromPath(string NetworkPath);

        /// <summary>
        /// GetSecureString and GetUnsecureString convert in opposite directions between a plain
        /// string and a SecureString.
        /// </summary>
        System.Security.SecureString GetSecureString(string unsecure);

        string GetUnsecureString(SecureString secure);
    }
}
