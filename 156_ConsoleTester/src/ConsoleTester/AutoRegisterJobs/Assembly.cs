/*
 * Lists every assembly loaded in the current application domain, printing each display name in
 * green and its file location in white on the indented line below. Main registers this job under
 * the name "Assembly", which is also its flag.
 */
using PriraVik.Client.Infrastructure.ServiceJobs.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;

namespace ConsoleTester.AutoRegisterJobs
{
    public class Assembly : IAutoRegisterJob
    {
        public const string FLAG_PROMPT_EXIT = "Assembly";

        private IUnityContainer _Container;

        public string FlagName
        {
            get { return FLAG_PROMPT_EXIT; }
        }

        public string Description { get { return "Print the assemblies loaded in the App Domain"; } }

        public Assembly(IUnityContainer c)
        {
            _Container = c;
        }

        public void RunJob(string[] args)
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();

            System.Console.WriteLine("List of assemblies loaded in current appdomain:");

            foreach ( var item in assemblies)
            {
                // Reading Location can throw for dynamic assemblies. The catch drops the rest of
                // that entry, possibly after its name is printed, and the listing goes on.
                try
                {
                    System.Console.ForegroundColor = ConsoleColor.Green;
                    System.Console.WriteLine(item.ToString());


                    System.Console.Write("\t");

                    System.Console.ForegroundColor = ConsoleColor.White;
                    System.Console.WriteLine(item.Location);
                }
                catch (Exception)
                {


                }

                // Colors are restored after every entry, including one that threw, so later output
                // is not left green.
                System.Console.ForegroundColor = ConsoleColor.White;
                System.Console.ResetColor();
            }
        }
    }
}
