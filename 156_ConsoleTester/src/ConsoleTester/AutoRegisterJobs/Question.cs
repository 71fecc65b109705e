/*
 * Prints a help table of every registered job flag with its description, sorted by flag name. Main
 * runs it through the ? flag, including in the no-argument default. Main also resolves it directly
 * when AlwaysPrintJobList is set.
 */
using PriraVik.Client.Infrastructure.ServiceJobs.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Linq;

namespace ConsoleTester.AutoRegisterJobs
{
    public class Question : IAutoRegisterJob
    {
        public const string NAME = "?";

        private IUnityContainer _Container;
        public string FlagName
        {
            get { return "?"; }
        }

        public string Description
        {
            get
            {
                return "Display all Toolbox Service Jobs with ID";
            }
        }

        public Question(IUnityContainer c)
        {
            _Container = c;
        }

        public void RunJob(string[] args)
        {
            var output = "";
            // The table lists this job too, because it is registered under the name ?.
            var jobList = _Container.ResolveAll<IAutoRegisterJob>().OrderBy(l => l.FlagName);
            Console.WriteLine("\n\n\n");
            Console.WriteLine("-+--+--+--+--+--+--+--TOOLBOX JOB FLAGS-+--+--+--+--+--+-");
            foreach (var item in jobList)
            {
                output = "--" + item.FlagName;
                // Pads each line to 30 characters so the descriptions line up. For example,
                // --Sleep is 7 characters and gets 23 spaces, while a line already 30 or longer
                // gets no padding.
                for (int i = output.Length; i < 30; i++)
                {
                    output += " ";
                }
                output += item.Description;

                Console.WriteLine(output);
            }

            Console.ResetColor();
            Console.WriteLine("-+--+--+--+--+--+--+--+--+--+--+--+--+--+--+--+--+--+--+-");
        }
    }
}
