/*
 * Runs one Toolbox job chosen by database ID, which must be the argument right after the
 * RunJobByID flag. Main passes the whole argument list, and this job rescans it, so each
 * occurrence of the flag starts its own run.
 */
using PriraVik.Client.Infrastructure.ServiceJobs.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;

namespace ConsoleTester.AutoRegisterJobs
{
    public class RunIndividualJob : IAutoRegisterJob
    {
        public const string NAME = "RunJobByID";

        private IUnityContainer _Container;
        private ITaasLogger _Logger;
        public string Description
        {
            get
            {
                return "Run Toolbox job by database ID";
            }
        }

        public string FlagName
        {
            get { return NAME; }
        }

        public RunIndividualJob(IUnityContainer c)
        {
            _Container = c;
            _Logger = c.Resolve<ITaasLogger>();
        }

        public void RunJob(string[] args)
        {
            _Logger.Log("Running: " + RunIndividualJob.NAME + " -- " + Description);
            IExecuteJob executer = _Container.Resolve<IExecuteJob>();
            int nextArg = 0;
            foreach (var arg in args)
            {
                // Strips all slashes and double dashes, trims and upper-cases the argument,
                // matching the way Main selects this job.
                var argSelected = arg.Replace("/", "").Replace("--", "").Trim().ToUpper();
                // Incremented before the check, nextArg is the index of the following argument.
                // With {"/RunJobByID", "42"} it is 1 on the first pass, 1 < 2 holds, and "42" is
                // parsed. A flag given last is skipped silently.
                nextArg++;
                if (argSelected == RunIndividualJob.NAME.ToUpper().Trim() && nextArg < args.Length)
                {
                    int _id = -1;
                    // A value that is not an integer logs an error and starts no job.
                    if(int.TryParse(args[nextArg], out _id))
                    {
                        _Logger.Log("Running database job `" + _id.ToString() + "`");
                        executer.RunJobGetValues(_id);
                    }
                    else
                    {
                        _Logger.Log("ERROR: Unable to find the job unique database id.");
                    }
                }
            }
        }

    }
}
