/*
 * Under the SelectJobByID flag, hands control to the shared IExecuteJob, whose PrintJobsAndRun
 * lists the Toolbox jobs with IDs for selection. The arguments are ignored.
 */
using PriraVik.Client.Infrastructure.ServiceJobs.Services;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace ConsoleTester.AutoRegisterJobs
{
    class PrintJobIDsAndRun : IAutoRegisterJob
    {
        public const string NAME = "SelectJobByID";

        private IUnityContainer _Container;
        public string Description
        {
            get
            {
                return "Display all Toolbox Service Jobs with ID and select one to run";
            }
        }

        public string FlagName
        {
            get { return NAME; }
        }

        public PrintJobIDsAndRun(IUnityContainer c)
        {
            _Container = c;
        }
        
        public void RunJob(string[] args)
        {
            // Main registers IExecuteJob with a container-controlled lifetime, so this resolves
            // the same executor every other job uses.
            _Container.Resolve<IExecuteJob>().PrintJobsAndRun();

        }
    }
}
