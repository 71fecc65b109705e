/*
 * Pauses for the number of milliseconds given in the argument after the Sleep flag, giving a
 * debugger time to attach. The argument scan works like the one in RunJobByID, so each occurrence
 * of the flag sleeps again.
 */
using PriraVik.Client.Infrastructure.ServiceJobs.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Threading;

namespace ConsoleTester.AutoRegisterJobs
{
    public class Sleep : IAutoRegisterJob
    {
        public const string NAME = "Sleep";

        private IUnityContainer _Container;
        private ITaasLogger _Logger;
        public string Description
        {
            get
            {
                return "Pause service to wait for debugger to attach";
            }
        }

        public string FlagName
        {
            get { return NAME; }
        }

        public Sleep(IUnityContainer c)
        {
            _Container = c;
            _Logger = c.Resolve<ITaasLogger>();
        }

        public void RunJob(string[] args)
        {
            int nextArg = 0;
            foreach (var arg in args)
            {
                var argSelected = arg.Replace("/", "").Replace("--", "").Trim().ToUpper();
                nextArg++;
                if (argSelected == NAME.ToUpper().Trim() && nextArg < args.Length)
                {
                    int _id = -1;
                    if (int.TryParse(args[nextArg], out _id))
                    {
                        _Logger.Log("Starting Sleep");
                        // The red background colors the Ending Sleep line written after the pause,
                        // until ResetColor.
                        Console.BackgroundColor = ConsoleColor.Red;
                        // Thread.Sleep takes milliseconds, so /Sleep 30000 blocks for 30 seconds.
                        // A value of -1 waits forever, and any other negative value throws.
                        System.Threading.Thread.Sleep(_id);
                        Console.WriteLine("Ending Sleep");
                        Console.ResetColor();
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
