using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    /// <summary>
    /// A module repository copied to a local or network folder (ModulePath), laid out as on the web server.
    /// </summary>
    public class FolderRepository : HTTPRepository
    {
        public FolderRepository() : base(null) { }

        public FolderRepository(IEventAggregator eventAggregator) : base(eventAggregator) { }
    }
}
