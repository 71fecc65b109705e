/*
 * ICustomOnlineRepo holds the IWebRepository that DownloadList resolves from the container, and
 * reads or replaces, on every access. IDownloadPath exposes settable strings named after the
 * repository folders listed in Constants.
 */
using PriraVik.Client.Infrastructure.ModuleRepository;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Security;

namespace RepositoryDownloader.Services
{
    public interface ICustomOnlineRepo
    {
        IWebRepository OnlineRepository { get; set; }
    }
   
    public interface IDownloadPath
    {
        string CORE_LIBRARY { get; set; }
        string MODULE { get; set; }
        string SHELL { get; set; }
        string IMAGE { get; set; }
        string SEEDS { get; set; }
        string HELP_FILES { get; set; }

        string EULAs { get; set; }
        string DATABASE_INSTALLER { get; set; }
    }
}
