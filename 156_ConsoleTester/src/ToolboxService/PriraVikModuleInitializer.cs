using System;
using System.Linq;

using PriraVik.Client.Infrastructure.Events;
using CommonServiceLocator;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Events;

using Microsoft.Practices.Prism.Modularity;
using System.IO;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Modules;
using System.Reflection;

namespace ToolboxService
{
  /// <summary>
  /// Module initializer that writes failures to the load error file instead of letting them stop
  /// the shell.
  /// </summary>
  public class PriraVikModuleInitializer : ModuleInitializer
  {

    private IServiceLocator _ServiceLocator;
    private ILoggerFacade _Logger;
    private IEventAggregator _eventAggreator;
    public PriraVikModuleInitializer(IServiceLocator containerFacade, ILoggerFacade loggerFacade, IEventAggregator eventAggreator)
      : base(containerFacade, loggerFacade)
    {
      _ServiceLocator = containerFacade;
      _Logger = loggerFacade;
      _eventAggreator = eventAggreator;
    }

    /// <summary>
    /// Handles any exception occurred in the module Initialization process,
    /// writes the error messages to the load error file.
    /// </summary>
    /// <param name="moduleInfo">The module metadata where the error happenend.</param>
    /// <param name="assemblyName">The assembly name where the module is located.</param>
    /// <param name="exception">The exception thrown that is the cause of the current error.</param>
    public override void HandleModuleInitializationError(ModuleInfo moduleInfo, string assemblyName, Exception exception)
    {

      string s = "";
      // Only the messages of the exception chain are written, with no stack traces and no module
      // name.
      FormatException(exception, ref s);
      Log(s);
    }

    /// <summary>
    /// derivied method - we catch errors and notify when a module has been loaded.
    /// </summary>
    /// <param name="moduleInfo"></param>
    /// <returns></returns>
    protected override Microsoft.Practices.Prism.Modularity.IModule CreateModule(ModuleInfo moduleInfo)
    {
      try
      {
        IModule m = base.CreateModule(moduleInfo);
        // The loaded event is published only after creation succeeds.
        _eventAggreator.GetEvent<ModuleLoadedEvent>().Publish(moduleInfo.ModuleName);
        return m;
      }
      catch (Exception e)
      {
        string s = "";
        FormatException(e, ref s);
        Log(s);
      }
      // On failure null is returned to the base initializer instead of an exception.
      return null;
    }

    /// <summary>
    /// Joins the message of each nested inner exception with no separator, outermost first.
    /// </summary>
    private void FormatException(Exception e, ref string s)
    {
      if (s == null) s = "";
      s = s + e.Message;
      if (e.InnerException != null)
        FormatException(e.InnerException, ref s);
    }

    /// <summary>
    /// instance our own logger - we are trying to catch a startup issue with prism not logging correctly.
    /// </summary>
    /// <param name="s"></param>
    static void Log(string s)
    {
      try
      {
        using (System.IO.StreamWriter stream = new System.IO.StreamWriter(Paths.ErrorLoadPath, true))
        {
          stream.WriteLine("---------------------------- " + DateTime.Now.ToString() + "----------------------------------");
          stream.WriteLine(s);
          stream.WriteLine("-----------------------------------------------------------------------------------");
        }
        FileIOSecurity.AdjustReadWriteFile(Paths.ErrorLoadPath);
      }
      catch (Exception)
      {  //this will fail when running in debug from the machine you logged in with (not as an application admin!
      }
    }

    protected override Microsoft.Practices.Prism.Modularity.IModule CreateModule(string typeName)
    {

      try
      {
        IModule m = base.CreateModule(typeName);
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

  }
}
