/*
 * Hooks the current AppDomain's AssemblyResolve event when an instance is constructed, so that a
 * failed bind to the shipping integration assembly can still succeed. The handler first hands back
 * a matching assembly that is already loaded in the domain. Otherwise it loads the DLL from the
 * newest subfolder of the module path's Shipping folder. Every other failed bind gets null, and
 * the runtime then reports its usual load failure.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.IO;
using System.Reflection;

namespace PriraVik.Desktop.Link.CSharpActions
{
    public class AppDomainHelper : IAppDomainHelper
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private Client.Infrastructure.Adapters.Logging.ILogger _Logger;

        /// <summary>
        /// The handler is subscribed here, so shipping assembly binds are only intercepted once an
        /// instance of this class has been constructed.
        /// </summary>
        public AppDomainHelper(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;

            //register event handlers for when the application needs to resolve a missing assembly
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        /// <summary>
        /// The runtime raises this only after its normal bind fails. args.Name is the full display
        /// name, so the substring test matches any version or culture of the shipping assembly.
        /// Checking loaded assemblies first reuses a copy already in memory, such as one brought in
        /// earlier by LoadFrom.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            //This handler is called only when the common language runtime tries to bind to the assembly and fails.
            if (args.Name.Contains("PriraVik.Shipping.Integration"))
            {
                Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                foreach (Assembly assembly in assemblies)
                {
                    if (assembly.FullName.Contains("PriraVik.Shipping.Integration")) return assembly;
                }
                // ShippingIntegration rescans the disk on every read, and this block reads it up
                // to three times.
                if (ShippingIntegration != null && ShippingIntegration.Trim() != "")
                {
                    return Assembly.LoadFrom(ShippingIntegration);
                }
            }


            return null;
        }


        /// <summary>
        /// Picks the subfolder of Shipping with the latest creation time, e.g. folders A and B
        /// where B was created later gives B\...dll. With no subfolders it looks for the DLL
        /// directly in Shipping. It returns an empty string, never null, when the folder or the DLL
        /// is missing.
        /// </summary>
        private static string ShippingIntegration
        {
            get
            {
                string shippingPath = PriraVik.Client.Infrastructure.Paths.ModulePath + "\\Shipping\\";
                if (Directory.Exists(shippingPath))
                {
                    string bestDirectory = shippingPath;
                    // Fixed early start value, so the first subfolder with any later creation time
                    // replaces the default.
                    DateTime latestDateTime = new DateTime(1900, 1, 1);
                    foreach (string directory in Directory.GetDirectories(shippingPath))
                    {
                        DateTime itemCreated = Directory.GetCreationTime(directory);
                        if (itemCreated > latestDateTime)
                        {
                            latestDateTime = itemCreated;
                            bestDirectory = directory;
                        }
                    }
                    string checkPath = bestDirectory + "\\PriraVik.Shipping.Integration.dll";
                    if (File.Exists(checkPath)) return checkPath;
                    else return "";
                }
                else return "";
            }
        }
    }
}
