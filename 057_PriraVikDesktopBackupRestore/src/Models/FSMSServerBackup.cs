using System;

namespace PriraVik.Desktop.BackupRestore.Models
{

    [Serializable()]
    public class FSMSServerBackup
    {
        public string UniqueName { get; set; }
        /// <summary>
        /// Name of the FSMS server
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// IP address of the FSMS server
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// TCP/IP Port number of the FSMS server to communicate on.
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// If true this is the default server for the operating system.
        /// </summary>
        public bool DefaultServer { get; set; }

        /// <summary>
        /// time-out waiting for FSMS to response before retrying.
        /// </summary>
        public int TimeOutInSeconds { get; set; }
        /// <summary>
        /// Related network paths for this FSMS Server
        /// </summary>
        /// <value>Type: FSMSNetwork</value>
        public BusinessObjects.FSMSNetwork NetworkFolders { get; set; }
        /// <summary>
        /// This works along with TimeOutInSeconds to allow for more granular definition of how long the connection should wait before timing out.  Number represents
        ///  number of milliseconds.
        /// </summary>
        public int TimeOutInMilliSeconds { get; set; }
        /// <summary>
        /// This is to identify the FSMS Server to the user, defaults to the same value as Name property.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Port starts at 2000 and TimeOutInSeconds at 10. TimeOutInMilliSeconds stays 0, and
        /// DisplayName and UniqueName stay null. Nothing here copies Name into DisplayName.
        /// </summary>
        public FSMSServerBackup()
        {
            Port = 2000;
            Address = "";
            Name = "";
            DefaultServer = false;
            TimeOutInSeconds = 10;
            NetworkFolders = new BusinessObjects.FSMSNetwork();
        }

    }

}
