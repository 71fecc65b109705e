/*
 * Holds eight string path properties, one for each kind of downloadable content, and has no
 * behavior beyond storing them.
 */
namespace RepositoryDownloader.Services
{
    public class DownloadPath
    {
        public string CORE_LIBRARY { get; set; }
        public string MODULE { get; set; }
        public string SHELL { get; set; }
        public string IMAGE { get; set; }
        public string SEEDS { get; set; }

        public string HELP_FILES { get; set; }

        public string EULAs { get; set; }

        public string DATABASE_INSTALLER { get; set; }

        /// <summary>
        /// Sets every path to an empty string, so none of the eight properties is null before a
        /// caller assigns it.
        /// </summary>
        public DownloadPath()
        {
            CORE_LIBRARY = "";
            MODULE = "";
            SHELL = "";
            IMAGE = "";
            SEEDS = "";
            HELP_FILES = "";
            EULAs = "";
            DATABASE_INSTALLER = "";

        }
    }
}
