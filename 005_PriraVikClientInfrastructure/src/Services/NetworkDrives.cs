using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Network shares (the FSMS servers' folders) through the Windows networking API: connect with
    /// or without credentials, disconnect, and look at the folders of a share.
    /// </summary>
    public class NetworkDrives : INetworkPaths
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class NetResource
        {
            public int Scope;
            public int Type = 1; // disk
            public int DisplayType;
            public int Usage;
            public string LocalName;
            public string RemoteName;
            public string Comment;
            public string Provider;
        }

        private const int CONNECT_INTERACTIVE = 0x08;
        private const int CONNECT_PROMPT = 0x10;

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(NetResource netResource, string password, string username, int flags);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetCancelConnection2(string name, int flags, bool force);

        public string UNCFromComputerName(string computerName)
        {
            return @"\\" + computerName.Trim().TrimStart('\\');
        }

        public void ActivateUNC(string userName, SecureString password, bool prompt, string unc)
        {
            Connect(userName, GetUnsecureString(password), unc, prompt ? CONNECT_INTERACTIVE | CONNECT_PROMPT : 0);
        }

        public void DisconnectNetworkPath(string UNC)
        {
            WNetCancelConnection2(UNC, 0, true);
        }

        public void ConnectToNetworkPath(string userName, SecureString password, string UNC)
        {
            Connect(userName, GetUnsecureString(password), UNC, 0);
        }

        public void ConnectToNetworkPath(string userName, string password, string UNC)
        {
            Connect(userName, password, UNC, 0);
        }

        public void ConnectToNetworkPath(string userName, char[] password, string UNC)
        {
            Connect(userName, password == null ? null : new string(password), UNC, 0);
        }

        public void ConnectToNetwork(string UNC)
        {
            Connect(null, null, UNC, 0);
        }

        public bool NetworkUNCAccessible(string UNC)
        {
            return Directory.Exists(UNC);
        }

        public bool NetworkFolderExists(string UNC)
        {
            return Directory.Exists(UNC);
        }

        public bool FolderExistsOnUnc(string UNC, string folder)
        {
            return Directory.Exists(Path.Combine(UNC, folder));
        }

        public List<string> FoldersInUnc(string UNC)
        {
            return Directory.GetDirectories(UNC).Select(Path.GetFileName).ToList();
        }

        /// <summary>
        /// The share part (\\server\share) of a network path.
        /// </summary>
        public string GetUNCFromPath(string NetworkPath)
        {
            string[] parts = NetworkPath.TrimStart('\\').Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            return parts.Length < 2 ? NetworkPath : @"\\" + parts[0] + @"\" + parts[1];
        }

        public SecureString GetSecureString(string unsecure)
        {
            var secure = new SecureString();
            foreach (char c in unsecure ?? "")
                secure.AppendChar(c);
            return secure;
        }

        public string GetUnsecureString(SecureString secure)
        {
            return Authentication.CompareSecureStrings.ConvertToUnsecureString(secure);
        }

        /// <summary>
        /// An existing connection to the share is dropped first, as Windows allows one set of
        /// credentials per server. Any other failure is thrown with the Windows error code.
        /// </summary>
        private static void Connect(string userName, string password, string unc, int flags)
        {
            WNetCancelConnection2(unc, 0, true);
            int result = WNetAddConnection2(new NetResource { RemoteName = unc }, password, userName, flags);
            if (result != 0)
                throw new IOException("Unable to connect to " + unc + " (error " + result + ").");
        }
    }
}
