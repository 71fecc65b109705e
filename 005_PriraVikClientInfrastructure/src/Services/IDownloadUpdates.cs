/*
 * Update-download contract: it lists HTTP repositories, names the beta and production ones,
 * downloads from either, promotes to production and forces an update check.
 */
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.ModuleRepository;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IDownloadUpdates
    {
        List<HTTPRepositoryItem> Repositories { get; }
        HTTPRepositoryItem BetaRepository { get; }
        HTTPRepositoryItem ProductionRepository { get; }
        void PlaceInProduction();
        void DownloadBetaUpdates();
        void DownloadProductionUpdates();
        void ForceApplicationUpdateCheck();
    }
}
