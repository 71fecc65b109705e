// Stand-in for Prism 4's module manager (IModuleManager, ModuleManager), written from this
// program's callers: Run initializes the catalog's modules in dependency order.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.Prism.Logging;

namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModuleManager
    {
        void Run();
    }

    /// <summary>
    /// Initializes every WhenAvailable module of the catalog, each after the modules it depends on
    /// (an OnDemand module is initialized too when a WhenAvailable one needs it), otherwise in
    /// catalog order. Two modules of one name, a dependency missing from the catalog, or a cycle
    /// stop Run before any module is initialized.
    /// </summary>
    public class ModuleManager : IModuleManager
    {
        private readonly IModuleInitializer _moduleInitializer;
        private readonly IModuleCatalog _moduleCatalog;
        private readonly ILoggerFacade _logger;

        public ModuleManager(IModuleInitializer moduleInitializer, IModuleCatalog moduleCatalog, ILoggerFacade loggerFacade)
        {
            _moduleInitializer = moduleInitializer;
            _moduleCatalog = moduleCatalog;
            _logger = loggerFacade;
        }

        public void Run()
        {
            var byName = new Dictionary<string, ModuleInfo>();
            foreach (ModuleInfo module in _moduleCatalog.Modules)
            {
                if (byName.ContainsKey(module.ModuleName))
                    throw new InvalidOperationException("The module catalog holds two modules named '" + module.ModuleName + "'.");
                byName.Add(module.ModuleName, module);
            }

            var ordered = new List<ModuleInfo>();
            var done = new Dictionary<string, bool>();
            foreach (ModuleInfo module in _moduleCatalog.Modules.Where(m => m.InitializationMode == InitializationMode.WhenAvailable))
                Visit(module, byName, done, ordered);

            foreach (ModuleInfo module in ordered)
            {
                LoadAssembly(module);
                _logger.Log("Initializing module '" + module.ModuleName + "'.", Category.Debug, Priority.Low);
                _moduleInitializer.Initialize(module);
            }
        }

        /// <summary>done[name] is false while the module's dependencies are being visited.</summary>
        private static void Visit(ModuleInfo module, Dictionary<string, ModuleInfo> byName, Dictionary<string, bool> done, List<ModuleInfo> ordered)
        {
            bool finished;
            if (done.TryGetValue(module.ModuleName, out finished))
            {
                if (!finished)
                    throw new InvalidOperationException("Module '" + module.ModuleName + "' depends on itself through its dependencies.");
                return;
            }
            done[module.ModuleName] = false;
            foreach (string dependency in module.DependsOn)
            {
                ModuleInfo required;
                if (!byName.TryGetValue(dependency, out required))
                    throw new InvalidOperationException("Module '" + module.ModuleName + "' depends on '" + dependency + "', which is not in the module catalog.");
                Visit(required, byName, done, ordered);
            }
            done[module.ModuleName] = true;
            ordered.Add(module);
        }

        /// <summary>A module whose Ref names an existing file has its assembly loaded from there.</summary>
        private static void LoadAssembly(ModuleInfo module)
        {
            Uri uri;
            if (!string.IsNullOrEmpty(module.Ref) && Uri.TryCreate(module.Ref, UriKind.Absolute, out uri) && uri.IsFile && File.Exists(uri.LocalPath))
                Assembly.LoadFrom(uri.LocalPath);
        }
    }
}
