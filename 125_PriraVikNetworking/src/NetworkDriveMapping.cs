using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace PriraVik.Networking
{
    /// <summary>
    /// Contains properties used to create a network drive mapping
    /// </summary>
    public class NetworkDriveProperties
    {
        /// <summary>
        /// Constructor.
        /// Use this to initialize a new instance of the
        /// NetworkDriveProperties class and apply default property settings.
        /// </summary>
        public NetworkDriveProperties() 
        {
            SaveCredentials      = false;
            PersistConnection    = false;
            ForceDisconnect      = false;
            PromptForCredentials = true;
            DriveLetter          = "Z:";
            ShareName            = "";
            UserName             = "";
            Password             = "";
        }

        public bool SaveCredentials { get; set; }

        public bool PersistConnection { get; set; }

        public bool ForceDisconnect { get; set; }

        public bool PromptForCredentials { get; set; }

        public string DriveLetter { get; set; }

        public string ShareName { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }

    public static class NetworkDrive
    {
        /// <summary>
        /// Mirrors the native NETRESOURCE layout. Fields are marshalled by position, so their order
        /// must not change.
        /// </summary>
        private struct structNetResource 
        {
            public int iScope;
            public int iType;
            public int iDisplayType;
            public int iUsage;
            public string sLocalName;
            public string sRemoteName;
            public string sComment;
            public string sProvider;
        }
        private const int RESOURCETYPE_DISK = 1;
        private const int CONNECT_INTERACTIVE = 8;
        private const int CONNECT_PROMPT = 16;
        private const int CONNECT_UPDATE_PROFILE = 1;
        private const int CONNECT_REDIRECT = 128;
        private const int CONNECT_COMMANDLINE = 2048;
        private const int CONNECT_CMD_SAVECRED = 4096;

        /// <summary>
        /// Maps a network drive to a disk item based on the parameters of
        /// the input NetworkDriveProperties object
        /// </summary>
        /// <param name="drive">Drive properties</param>
        public static void MapNetworkDrive(NetworkDriveProperties drive) 
        {
            string username = drive.UserName;
            string password = drive.Password;

            structNetResource oResource;
            oResource            = new structNetResource();
            oResource.iScope     = 2;
            oResource.iType      = RESOURCETYPE_DISK;
            oResource.iDisplayType = 3;
            oResource.iUsage     = 1;
            oResource.sRemoteName= drive.ShareName;
            oResource.sLocalName = drive.DriveLetter;

            int intFlags = 0;

            // The flags are distinct bits and each is added at most once, so adding them equals
            // OR-ing them. For example, save and prompt together give 4096 + 8 + 16 = 4120.
            if (drive.SaveCredentials) intFlags    += CONNECT_CMD_SAVECRED;
            if (drive.PersistConnection) intFlags  += CONNECT_UPDATE_PROFILE;
            if (drive.PromptForCredentials) intFlags += (CONNECT_INTERACTIVE + CONNECT_PROMPT);

            // Empty strings become null so the API uses the current user's default credentials
            // rather than an empty name or password.
            if (drive.UserName == "") username = null;
            if (drive.Password == "") password = null;

            // Errors while freeing the letter are ignored, so a letter that is not in use does not
            // block the new mapping.
            if (drive.ForceDisconnect) 
            {
                try 
                {
                    DisconnectMappedDrive(true, drive.PersistConnection, drive.DriveLetter);
                }
                catch { }
            }

            int intReturn = WNetAddConnection2A(ref oResource,
                password,
                username,
                intFlags);

            // A nonzero return is a Win32 error code, and Win32Exception supplies its system
            // message.
            if (intReturn > 0)
            {
                throw new Win32Exception(intReturn);
            }
        }

        /// <summary>
        /// Disconnects a mapped drive
        /// </summary>
        /// <param name="blnForce">Force disconnection?</param>
        /// <param name="blnPersist">Persist on logout?</param>
        /// <param name="strDrive">Drive</param>
        public static void DisconnectMappedDrive(bool blnForce, bool blnPersist, string strDrive) 
        {
            int intFlags = 0;

            if (blnPersist) intFlags += CONNECT_UPDATE_PROFILE;

            // The force flag is passed as 1 or 0.
            int intReturn = WNetCancelConnection2A(strDrive, intFlags, Convert.ToInt32(blnForce));
            if (intReturn > 0)
            {
                throw new Win32Exception(intReturn);
            }
        }

        /// <summary>
        /// Use this method to restore all drive mappings; this is only supported on Windows XP.
        /// </summary>
        public static void RestoreMappedDrive() 
        {
            // Every nonzero result is reported with the same message, whatever its cause.
            if (WNetRestoreConnectionW(0,null) > 0)
            {
                throw new Exception("Restore Mapped Drive is only supported on windows xp.\n");
            }
        }
        
        /// <summary>
        /// Function call to DLL file for mapping
        /// </summary>
        [DllImport("mpr.dll")]
        private static extern int WNetAddConnection2A(ref structNetResource pstNetRes, string psPassword, string psUsername, int piFlags);
        /// <summary>
        /// Function call to DLL file for removing mapping
        /// </summary>
        [DllImport("mpr.dll")]
        private static extern int WNetCancelConnection2A (string psName, int piFlags, int pfForce);

        [DllImport("mpr.dll")]
        private static extern int WNetConnectionDialog (int phWnd, int piType);

        [DllImport("mpr.dll")]
        private static extern int WNetDisconnectDialog (int phWnd, int piType);

        [DllImport("mpr.dll")]
        private static extern int WNetRestoreConnectionW (int phWnd, string psLocalDrive);
    }
}
