/*
 * Shows a red "press any key" line and blocks until a key is pressed, keeping the console open
 * before shutdown. Main appends this flag by default when no arguments are given.
 */
using PriraVik.Client.Infrastructure.ServiceJobs.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;

namespace ConsoleTester.AutoRegisterJobs
{
    public class PromptExit : IAutoRegisterJob
    {
        public const string NAME = "PromptExit";

        private IUnityContainer _Container;
        public string Description
        {
            get
            {
                return "Prompt user to press any key to exit. (Must be last flag in args list)";
            }
        }

        public string FlagName
        {
            get { return NAME; }
        }

        public PromptExit(IUnityContainer c)
        {
            _Container = c;
        }

        /// <summary>
        /// ReadKey blocks, and Main runs flags in argument order, so any flag placed after this one
        /// waits for the key press.
        /// </summary>
        public void RunJob(string[] args)
        {
            Console.BackgroundColor = ConsoleColor.Red;
            Console.WriteLine("Press any key to exit.");
            Console.ResetColor();
            Console.ReadKey();
        }

    }
}
