/*
 * Runs every manually configured job through the shared IExecuteJob, writing one log line before
 * the run and one after. The arguments are ignored; the flag alone triggers the run.
 */
using PriraVik.Client.Infrastructure.ServiceJobs.Services;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace ConsoleTester.AutoRegisterJobs
{
    public class RunAllManualJobs : IAutoRegisterJob
    {
        public const string NAME = "RunAllManualJobs"; 

        private IUnityContainer _Container;
        private ITaasLogger _Logger;
        public string Description
        {
            get
            {
                return "Run all the configured manual jobs in order of creation.";
            }
        }

        public string FlagName
        {
            get { return NAME; }
        }

        public RunAllManualJobs(IUnityContainer c)
        {
            _Container = c;
            // The logger is resolved once, when the container builds this job, rather than on each
            // run.
            _Logger = c.Resolve<ITaasLogger>();
        }

        public void RunJob(string[] args)
        {
            _Logger.Log("Running all manual jobs");
            _Container.Resolve<IExecuteJob>().RunAllManualJobs();
            _Logger.Log("Running all manual jobs completed.");
        }

    }
}
