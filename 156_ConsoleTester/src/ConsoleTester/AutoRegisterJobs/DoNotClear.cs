/*
 * Flag-only job whose RunJob does nothing. Main checks the raw arguments for the DoNotClear text
 * before clearing the console, so the flag takes effect there rather than here.
 */
using PriraVik.Client.Infrastructure.ServiceJobs.Services;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace ConsoleTester.AutoRegisterJobs
{
    public class DoNotClear : IAutoRegisterJob
    {
        public const string NAME = "DoNotClear";

        public const string FLAG_PROMPT_EXIT = "DoNotClear";

        private IUnityContainer _Container;

        public string FlagName
        {
            get { return "DoNotClear"; }
        }

        public string Description { get { return "Do Not Clear Catalog"; } }

        public DoNotClear(IUnityContainer c)
        {
            _Container = c;
        }

        public void RunJob(string[] args)
        {

        }

    }
}
