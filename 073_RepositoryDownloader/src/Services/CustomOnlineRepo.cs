/*
 * Implements ICustomOnlineRepo as a plain holder for a single IWebRepository, exposed through a
 * settable property with no logic of its own.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace RepositoryDownloader.Services
{
    public class CustomOnlineRepo : ICustomOnlineRepo
    {
        /// <summary>
        /// Null until a caller assigns it.
        /// </summary>
        public IWebRepository OnlineRepository { get; set; }
    }
}
