// Stand-in for Prism 4's module initializer (IModuleInitializer, ModuleInitializer), written from
// this program's callers, which derive from it to log failures and to announce each module built.
using System;
using System.Linq;
using System.Reflection;
using CommonServiceLocator;
using Microsoft.Practices.Prism.Logging;

namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModuleInitializer
    {
        void Initialize(ModuleInfo moduleInfo);
    }

    /// <summary>
    /// Creates a module through the service locator (the container) and initializes it. A failure
    /// in either step goes to HandleModuleInitializationError; a module that CreateModule returns
    /// as null is skipped.
    /// </summary>
    public class ModuleInitializer : IModuleInitializer
    {
        private readonly IServiceLocator _serviceLocator;
        private readonly ILoggerFacade _logger;

        public ModuleInitializer(IServiceLocator serviceLocator, ILoggerFacade loggerFacade)
        {
            if (serviceLocator == null)
                throw new ArgumentNullException("serviceLocator");
            if (loggerFacade == null)
                throw new ArgumentNullException("loggerFacade");
            _serviceLocator = serviceLocator;
            _logger = loggerFacade;
        }

        public void Initialize(ModuleInfo moduleInfo)
        {
            IModule module = null;
            try
            {
                module = CreateModule(moduleInfo);
                if (module != null)
                    module.Initialize();
            }
            catch (Exception ex)
            {
                HandleModuleInitializationError(moduleInfo, module == null ? null : module.GetType().Assembly.FullName, ex);
            }
        }

        /// <summary>Logs the failure and throws it on, wrapped with the module's name.</summary>
        public virtual void HandleModuleInitializationError(ModuleInfo moduleInfo, string assemblyName, Exception exception)
        {
            string message = "Module '" + moduleInfo.ModuleName + "'" + (assemblyName == null ? "" : " in " + assemblyName) +
                " failed to initialize: " + exception.Message;
            _logger.Log(message, Category.Exception, Priority.High);
            throw new InvalidOperationException(message, exception);
        }

        protected virtual IModule CreateModule(ModuleInfo moduleInfo)
        {
            return CreateModule(moduleInfo.ModuleType);
        }

        /// <summary>
        /// The type's assembly is looked for among those already loaded (the catalog builders load
        /// module files themselves) before the usual probing.
        /// </summary>
        protected virtual IModule CreateModule(string typeName)
        {
            Type type = Type.GetType(typeName, FindAssembly, null, true);
            return (IModule)_serviceLocator.GetInstance(type);
        }

        private static Assembly FindAssembly(AssemblyName name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name.Name)
                ?? Assembly.Load(name);
        }
    }
}
