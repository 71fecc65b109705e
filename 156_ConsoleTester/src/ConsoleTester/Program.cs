/*
 * Console host that loads or creates the settings file, runs the ToolboxService2 bootstrapper and
 * registers the flag jobs in its Unity container. It then runs the jobs named by the arguments, in
 * order. The static _serviceConfig is read by the assembly-load handler and the job-list option,
 * so loading must come first. Each job receives the whole argument array. Shutdown disposes the
 * container and the shell.
 */
using System;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ServiceJobs;
using System.Reflection;
using System.IO;
using Microsoft.Practices.Prism.UnityExtensions;
using System.Windows;
using Unity;
using Unity.Lifetime;
using PriraVik.Client.Infrastructure.ServiceJobs.Services;
using PriraVik.BusinessObjects.ServiceJobs.Services;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using ToolboxService;
using PriraVik.Client.Infrastructure.Services;
using ConsoleTester.AutoRegisterJobs;

namespace ConsoleTester
{
    class Program
    {
        /// <summary>
        /// The file name is combined with Paths.SettingsPath for both reading and writing.
        /// </summary>
        static string configFile = "ToolboxServiceSettings.config";
        static ServiceConfig _serviceConfig = new ServiceConfig();

        /// <summary>
        /// Creates the file from a default ServiceConfig only when none exists, then adjusts its
        /// read/write access. Any failure is swallowed.
        /// </summary>
        private static void WriteConfigFile()
        {
            var configPath = Path.Combine(Paths.SettingsPath, configFile);
            if (!File.Exists(configPath))
            {
                try
                {
                    var newCfgString = PriraVik.Client.Infrastructure.ServiceJobs.ConfigurationSerialization<ServiceConfig>.Serialize(new ServiceConfig());
                    File.WriteAllText(configPath, newCfgString);
                    FileIOSecurity.AdjustReadWriteFile(configPath);
                }
                catch (Exception)
                {
                }
            }
        }
        private static void LoadConfigFile()
        {
            // Reset first, so a missing file or a failed parse leaves defaults in place.
            _serviceConfig = new ServiceConfig();
            var configPath = Path.Combine(Paths.SettingsPath, configFile);
            if (File.Exists(configPath))
            {
                try
                {
                    var cfgString = File.ReadAllText(configPath);
                    _serviceConfig = PriraVik.Client.Infrastructure.ServiceJobs.ConfigurationSerialization<ServiceConfig>.Deserialize(cfgString);
                }
                catch (Exception exc)
                {
                    Console.WriteLine(string.Concat("Error: could not load service config. ", exc.Message));
                }
            }
            else
            {
                // A default file is written for later runs, while this run keeps the in-memory
                // defaults.
                WriteConfigFile();
            }

        }
        private static void Main(string[] args)
        {

            // Must run before the assembly-load handler is attached and before the job-list check,
            // because both read _serviceConfig.
            LoadConfigFile();


            // Constructing a WPF Application registers the pack URI scheme so pack URIs can be
            // parsed later. Only the construction matters here.
            if (!UriParser.IsKnownScheme("pack"))
            {
                var dummyApplication = new Application();
            }

            // Subscribed before the bootstrapper runs, so assemblies it loads are echoed when
            // ShowAssemblyLog is on.
            AppDomain.CurrentDomain.AssemblyLoad += CurrentDomain_AssemblyLoad;
            PrintSpeedTeam();
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            Console.WriteLine("Executing Assembly: " + assembly.Location);

            Console.Write("Toolbox Service Starting.");
            Console.Write("Toolbox Bootstrapper can take up to 3min to configure and start.");
            var bootstrap = new ToolboxService2();
            
            bootstrap.Run(true);
            var unity = bootstrap.Container;
            var ea = bootstrap.EventAggregator;

            // Startup throws if the bootstrapped container yields no IServiceLogger.
            var logger = unity.Resolve<IServiceLogger>();
            if (logger == null)
            {
                throw new Exception("logger cannot be null");
            }
            unity.RegisterType<IServiceLogger, PriraVik.Client.Infrastructure.ServiceJobs.Services.ServiceLoggerz>(new ContainerControlledLifetimeManager());
            unity.RegisterType<IServiceJobProvider, ServiceJobList>();
            unity.RegisterType<ITaasLogger, TaasLogger>();
            unity.RegisterType<IShellAbstract, ShellAbstract>(new ContainerControlledLifetimeManager());
            unity.Resolve<IShellAbstract>();
            // Each job gets a distinct registration name, which Unity needs to keep several
            // IAutoRegisterJob mappings, and ResolveAll returns them. Each name equals that job's
            // FlagName.
            unity.RegisterType<IAutoRegisterJob, PrintJobIDsAndRun>(PrintJobIDsAndRun.NAME);
            unity.RegisterType<IAutoRegisterJob, RunIndividualJob>(RunIndividualJob.NAME);
            unity.RegisterType<IAutoRegisterJob, Question>(Question.NAME);
            unity.RegisterType<IAutoRegisterJob, PromptExit>(PromptExit.NAME);
            unity.RegisterType<IAutoRegisterJob, RunAllManualJobs>(RunAllManualJobs.NAME);
            unity.RegisterType<IAutoRegisterJob, DoNotClear>(DoNotClear.NAME);
            unity.RegisterType<IAutoRegisterJob, global::ConsoleTester.AutoRegisterJobs.Assembly>(global::ConsoleTester.AutoRegisterJobs.Assembly.FLAG_PROMPT_EXIT);
            unity.RegisterType<IAutoRegisterJob, Sleep>(Sleep.NAME);
            ea.GetEvent<AuthenticationRequested>().Publish("console start");
            // Jobs resolve IExecuteJob only inside RunJob, so registering it here, before any job
            // runs, is early enough.
            unity.RegisterType<IExecuteJob, ExecuteJob>(new ContainerControlledLifetimeManager());
            var x = typeof(IMessageBoxService);
            foreach (var item in unity.ResolveAll(x))
            {
                Console.Write("Found: " + item.GetType().FullName);
            }
            var jobs = unity.ResolveAll<IAutoRegisterJob>();

            var showHeader = true;
            // Any argument containing DoNotClear, in any case and with or without a prefix, skips
            // the screen clear.
            foreach (var arg in args)
            {
                if (arg.ToUpper().Contains(DoNotClear.NAME.ToUpper()))
                {
                    showHeader = false;
                }
            }
            if(showHeader)
            {
                Console.Clear();
                Console.WriteLine("Toolbox Service Started!");
            }
            PrintToolbox();
            // With no arguments, the help table runs and then the exit prompt. PROMPTEXIT still
            // matches, because flag matching ignores case.
            if (args.Length < 1)
            {
                args = new string[] { "/?", "/" + PromptExit.NAME.ToUpper() };
            }

            foreach (var item in args)
            {
                Output("Arg found: " + item);
            }

            if(_serviceConfig.AlwaysPrintJobList)
            {
                Console.WriteLine();
                unity.Resolve<Question>().RunJob(args);
                unity.Resolve<IExecuteJob>().PrintJobs();
                Console.WriteLine();
            }

            foreach (var arg in args)
            {
                // Only arguments starting with / or -- are flags. Values such as job IDs or sleep
                // times are skipped here and read by the job that owns them.
                if (arg.StartsWith("/") || arg.StartsWith("--"))
                {
                    var argSelected = arg.Replace("/", "").Replace("--", "").Trim().ToUpper();
                    // For example, /sleep becomes SLEEP and runs Sleep once. A name that matches
                    // several jobs or no job is reported and skipped.
                    if (jobs.Where(l => l.FlagName.ToUpper() == argSelected).Count() > 1)
                    {
                        Output("Error:  `" + argSelected + "` more than one job found with job name.");
                        continue;
                    }
                    else if (jobs.Where(l => l.FlagName.ToUpper() == argSelected).Count() == 1)
                    {
                        var job = jobs.Where(l => l.FlagName.ToUpper() == argSelected).First();
                        job.RunJob(args);
                    }
                    else
                    {
                        Output("Error:  `" + argSelected + "` job not found.");
                    }

                }
            }
            Output("All jobs executed.");
            var abort = ea.GetEvent<ExitApplicationAbortThreads>();
            // The container and the shell are disposed, then the process exits with code 0,
            // whatever the jobs reported.
            unity.Dispose();
            unity = null;
            bootstrap.DisposeShell();
            Environment.Exit(0);

        }


        /// <summary>
        /// Echoes each loaded assembly's name and location, only when ShowAssemblyLog is set.
        /// </summary>
        private static void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            if (_serviceConfig.ShowAssemblyLog)
            {
                Console.ForegroundColor = ConsoleColor.DarkYellow;
                Console.WriteLine("\tLoading Assembly: " + args.LoadedAssembly.FullName);
                Console.ForegroundColor = ConsoleColor.DarkGray;
                Console.WriteLine("\tAssembly Loc: " + args.LoadedAssembly.Location);
                Console.ForegroundColor = ConsoleColor.White;
            }
        }
        static void PrintSpeedTeam()
        {
            Console.WriteLine(" ____  _____ __     __");
            Console.WriteLine("|  _ \\| ____|\\ \\   / /");
            Console.WriteLine("| | | |  _|   \\ \\ / / ");
            Console.WriteLine("| |_| | |___   \\ V /  ");
            Console.WriteLine("|____/|_____|   \\_/   ");
            
        }

        static void PrintToolbox()
        {
            Console.WriteLine(" _____           _ _               " );
            Console.WriteLine("|_   _|         | | |              " );
            Console.WriteLine("  | | ___   ___ | | |__   _____  __" );
            Console.WriteLine("  | |/ _ \\ / _ \\| | '_ \\ / _ \\ \\/ /" );
            Console.WriteLine("  | | (_) | (_) | | |_) | (_) >  < " );
            Console.WriteLine("  \\_/\\___/ \\___/|_|_.__/ \\___/_/\\_\\" );

        }
        static void Output(string s)
        {
            Console.WriteLine(s);
        }
    }
}
