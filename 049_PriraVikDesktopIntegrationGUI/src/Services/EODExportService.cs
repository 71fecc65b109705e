/*
 * Implements IEODQueue and keeps the Unity-injected event aggregator, container, logger and
 * security permissions. The constructor subscribes ToolboxExiting to ExitApplicationNotification,
 * and that handler clears the _continueThread flag when the application reports that it is
 * exiting.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.XPath;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.DataHelper;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Integration.Business.Models;
using PriraVik.Desktop.Integration.GUI.Views;

namespace PriraVik.Desktop.Integration.GUI.Services
{
   public class EODExportService : IEODQueue
   {
      #region Constructors

      public EODExportService(IEditMappingPopupView view, IEventAggregator eventaggregator, IUnityContainer container,
                              ILogger logger, IUserSecurityPermissions securityRegistry)
      {
         _EventAggregator = eventaggregator;
         _Container = container;
         _Logger = logger;
         _SecurityRegistry = securityRegistry;

         // The subscription is made during construction, so the exit notification reaches this
         // instance as soon as Unity creates it.
         _EventAggregator.GetEvent<ExitApplicationNotification>().Subscribe(ToolboxExiting);
      }

      #endregion

      #region Class Data

      private IEventAggregator _EventAggregator;
      private IUnityContainer _Container;
      private ILogger _Logger;
      private IUserSecurityPermissions _SecurityRegistry;

      /// <summary>
      /// Starts as true and is only ever set to false, by ToolboxExiting; nothing in this class
      /// sets it back, so after one exit notification it stays false.
      /// </summary>
      private bool _continueThread = true;
      private List<DisplayedColumns> _DisplayedOrder;

      #endregion

      /// <summary>
      /// Method is subscribed to ExitApplicationNotification event. Clears the flag that keeps the worker running
      /// </summary>
      /// <param name="payload">Not used right now</param>
      private void ToolboxExiting(string payload)
      {
         _continueThread = false;         
      }

      /// <summary>
      /// IEODQueue interface method
      /// </summary>
      /// <param name="data"></param>
      public void SaveData(EODExport data)
      {
      }
   }
}
