/*
 * Repository choice; each alias shares a value with Production (0), Test (1), Production_HTTPS (5)
 * or TEST_HTTPs (10).
 */
namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    public enum RepoLocation { Production, Test, Production_HTTPS = 5, TEST_HTTPs = 10,
        // Further names the modules use.
        BetaRepository = Test,
        BetaRepositoryHTTPS = TEST_HTTPs,
        ProductionRepository = Production,
        ProductionRepositoryHTTPS = Production_HTTPS,
    }
}
