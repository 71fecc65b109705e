/*
 * Extends Prism's module initializer so that module creation failures are written to the error
 * load file instead of propagating. A ModuleLoadedEvent carrying the module name is published
 * after each module created from a ModuleInfo.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Modules;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;
using CommonServiceLocator;
using System;
using System.IO;

namespace PriraVik.Desktop.Client.Models
{
    public class PriraVikModuleInitializer : ModuleInitializer
    {
        IServiceLocator _ServiceLocator;
        ILoggerFacade _Logger;
        IEventAggregator _eventAggreator;
        public PriraVikModuleInitializer(IServiceLocator containerFacade, ILoggerFacade loggerFacade, IEventAggregator eventAggreator)
            : base(containerFacade, loggerFacade)
        {
            _ServiceLocator = containerFacade;
            _Logger = loggerFacade;
            _eventAggreator = eventAggreator;
        }

        /// <summary>
        /// Logs the flattened exception messages rather than calling the base handler, so the error
        /// does not propagate from here.
        /// </summary>
        public override void HandleModuleInitializationError(ModuleInfo moduleInfo, string assemblyName, Exception exception)
        {
            string s = "";
            FormatException(exception, ref s);
            Log(s);
        }
        protected override IModule CreateModule(ModuleInfo moduleInfo)
        {
            try
            {
                // The event is published only after the base call succeeds, so subscribers hear
                // only of modules that were created; on failure the error is logged and null is
                // returned.
                IModule m = base.CreateModule(moduleInfo);
                _eventAggreator.GetEvent<ModuleLoadedEvent>().Publish(moduleInfo.ModuleName);
                return m;
            }
            catch (Exception e)
            {
                string s = "";
                FormatException(e, ref s);
                Log(s);
            }
            return null;
        }
        /// <summary>
        /// Appends the messages from the exception and then from each inner exception, outermost
        /// first and without separators: an exception "A" wrapping "B" yields "AB".
        /// </summary>
        private void FormatException(Exception e, ref string s)
        {
            if (s == null) s = "";
            s += e.Message;
            if (e.InnerException != null) FormatException(e.InnerException, ref s);
        }

        /// <summary>
        /// Writes the same framed, time-stamped block to the error load file as the catalog's Log
        /// and swallows any failure.
        /// </summary>
        private static void Log(string s)
        {
            try
            {
                using (StreamWriter file = new StreamWriter(PriraVik.Client.Infrastructure.Paths.ErrorLoadPath, true))
                {
                    file.WriteLine("---------------------------- " + DateTime.Now.ToString() + "----------------------------------");
                    file.WriteLine(s);
                    file.WriteLine("-----------------------------------------------------------------------------------");
                }
                PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(Paths.ErrorLoadPath);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same logging and null return as the ModuleInfo overload, but no ModuleLoadedEvent is
        /// published here.
        /// </summary>
        protected override IModule CreateModule(string typeName)
        {
            try
            {
                IModule mod =base.CreateModule(typeName);
                return mod;
            }
            catch (Exception e)
            {
                string s = "";
                FormatException(e, ref s);
                Log(s);
            }
            return null;
        }
    }
}
