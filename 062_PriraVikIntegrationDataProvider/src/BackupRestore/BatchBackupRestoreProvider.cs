using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Integration.DataProvider.BackupRestore
{
    /// <summary>
    /// A provider used to perform the backup and restore operations of a  Batch Mapping
    /// </summary>
    public class BatchBackupRestoreProvider: DataSourcesBackupRestoreProvider, PriraVik.Client.Infrastructure.Services.IBackupRestoreProvider
    {
        public BatchBackupRestoreProvider(IEventAggregator eventAggregator, IUnityContainer cntainer, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(eventAggregator, cntainer, logger, securityRegistry)
        {
            // These are assigned after the base constructor has run, so anything that constructor
            // does with them sees the earlier values.
            FILE_ENDING = "_BatchMapping.fdb";
            BackupType = PriraVik.Integration.Business.IntegrationTypes.Batch;
        }
    }
}
