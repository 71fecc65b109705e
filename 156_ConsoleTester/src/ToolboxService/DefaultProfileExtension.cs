/*
 * Integration-wizard entry titled "Defaults" whose Show opens nothing. It only writes a message to
 * the service logger saying that the default display settings collection is not available in the
 * service. The service logger is resolved from the Unity container when the object is built, so
 * the container must be able to supply an IServiceLogger at construction time.
 */
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Commands;

using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Windows;
using PriraVik.Client.Infrastructure.Security;

using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.ServiceJobs;

namespace ToolboxService
{
  public class DefaultProfileExtension : IIntegrationWizardConfigItem
  {

    IEventAggregator _EventAggregator;
    IUnityContainer _Container;
    ILogger _Logger;
    IUserSecurityPermissions _SecurityRegistry;
    IServiceLogger _ServiceLogger;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="eventaggregator"></param>
    public DefaultProfileExtension(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
    {
      _EventAggregator = eventaggregator;
      _Container = container;
      _Logger = logger;
      _SecurityRegistry = securityRegistry;
      // Unity throws on Resolve when it cannot build an IServiceLogger, so a missing registration
      // fails here rather than at Show.
      _ServiceLogger = container.Resolve<IServiceLogger>();
    }
    

    #region IIntegrationWizardConfigItem Members

    public string Name
    {
      get { return "Defaults"; }
    }

    public string ImagePackPath
    {
      // WPF pack URI that points at an image resource compiled into another assembly.
      get { return "/PriraVik.Desktop.Client;component/Views/Images/IntgDefaults.png"; }
    }

    public void Show()
    {
      _ServiceLogger.Log("Link Default Display Settings Collection not allowed in service.");
    }

    #endregion
  }
}
