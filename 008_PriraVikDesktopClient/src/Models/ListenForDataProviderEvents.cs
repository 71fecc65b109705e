/*
 * Turns each EditDataProviderEvent into a popup. The constructor subscribes to the event. Open
 * then resolves a fresh ExportImportConnectionViewModel from the container, copies in the provider
 * and module IDs, and publishes it through OpenPopupWindow.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;

namespace PriraVik.Desktop.Client.Models

{
  public class ListenForDataProviderEvents : IListenForDataProviderEvents
  {
    private IEventAggregator _EventAggregator;
    private IUnityContainer _Container;
    private ILogger _Logger;
    private IUserSecurityPermissions _SecurityRegistry;
    public ListenForDataProviderEvents(
      IEventAggregator eventaggregator,
      IUnityContainer container,
      ILogger logger,
      IUserSecurityPermissions securityRegistry)
    {
      _EventAggregator = eventaggregator;
      _Container = container;
      _Logger = logger;
      _SecurityRegistry = securityRegistry;
      // The subscription is made in the constructor, so events published before this object exists
      // are never handled here.
      _EventAggregator.GetEvent<EditDataProviderEvent>().Subscribe(new Action<EditDataProviderPayload>(Open));

    }
    private void Open(EditDataProviderPayload p)
    {
      // Each event resolves its own view model, so two events in a row produce two separate
      // popups.
      var model = _Container.Resolve<ExportImportConnectionViewModel>();
      model.CloseOnDone = true;
      model.DatabaseID = p.DatabaseProviderID;
      model.RequestorModelID = p.ModuleID;
      _EventAggregator.GetEvent<OpenPopupWindow>().Publish(model);
    }
  }


}
