using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Integration.Business;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.ViewModels;

namespace PriraVik.Desktop.Integration.GUI.Services
{
   /// <summary>
   /// Holds the services injected by Unity. GetExportType is its only public operation.
   /// </summary>
   public class ExportOnDemandService 
   {
      #region Constructor

      /// <summary>
      /// Class Constructor
      /// </summary>
      /// <param name="eventaggregator">Global EventAggregator injected by Unity</param>
      /// <param name="container">Global container injected by Unity</param>
      /// <param name="logger">Global logging interface injected into the View from Unity</param>
      /// <param name="securityRegistry">Global security registry injected into the View</param>
      public ExportOnDemandService(IEventAggregator eventaggregator, 
                                   IUnityContainer container,
                                   ILogger logger, 
                                   IUserSecurityPermissions securityRegistry)
      {
         _EventAggregator = eventaggregator;
         _Container = container;
         _Logger = logger;
         _SecurityRegistry = securityRegistry;
      }
      #endregion

      #region Class Data

      private IEventAggregator _EventAggregator;
      private IUnityContainer _Container;
      private ILogger _Logger;
      private IUserSecurityPermissions _SecurityRegistry;

      private bool _Wait;

      private string _uniqueID = "";
      #endregion

      /// <summary>
      /// Handler for the reply sent when the on-demand popup is closed
      /// </summary>
      /// <param name="payload">A payload object indicating success or Cancel</param>
      private void ExportReply(SaveValuesOnDemandPayload payload)
      {
      }

      /// <summary>
      /// Returns a new, empty set of export parameters
      /// </summary>
      /// <returns></returns>
      public ExportParameters GetExportType()
      {
         // A new ExportParameters is created on every call, so callers never share an instance or
         // see each other's changes.
         return new ExportParameters();
      }
   }
}
