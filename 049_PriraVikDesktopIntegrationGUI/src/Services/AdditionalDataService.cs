using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Integration.Business;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using System.ComponentModel;
using System.Linq;

namespace PriraVik.Desktop.Integration.GUI.Services
{
   /// <summary>
   /// Shows the additional data popup and blocks the caller until the user answers. Replies are
   /// matched by a GUID created for each request.
   /// </summary>
   public class AdditionalDataService : INotifyPropertyChanged, IAdditionalDataService
   {
      #region Constructor(s)
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="eventaggregator">Global EventAggregator injected by Unity</param>
      /// <param name="container">Global container injected by Unity</param>
      public AdditionalDataService(IEventAggregator eventaggregator, IUnityContainer container)
      {
         _Eventaggregator = eventaggregator;
         _Container = container;

         _Status = Status.NotSet;
         _Eventaggregator.GetEvent<AdditionalDataSelectionMadeEvent>().Subscribe(DialogSelectionMade);
      }
      #endregion

      #region Class Data

      private IEventAggregator _Eventaggregator;
      private IUnityContainer _Container;
      private Status _Status;
      public Status Status
      {
         get { return _Status; }
         set
         {
            _Status = value;
            OnPropertyChanged("Status");
         }
      }

      string _GUID;
      bool _wait;
      private List<AdditionalField> _Fields;

      #endregion

      #region IAdditionalDataService Members

      /// <summary>
      /// Must be called off the UI thread. The popup is queued to the dispatcher, and this method
      /// then polls every 100 ms until the reply arrives, which could never happen while the
      /// dispatcher is blocked.
      /// </summary>
      public Status GetAdditionalData(ref List<AdditionalField> fields, string IntegrationID)
      {
         _wait = true;
         _Fields = fields;
         _GUID = System.Guid.NewGuid().ToString();

         // Null or empty input returns Save at once without showing a popup. The caller's list is
         // left as passed, so null stays null.
         if (fields == null || fields.Count == 0)
         {
            _Fields = new List<AdditionalField>();
            return Status.Save;
         }
         else
         {
            // If the first entry with this integration key has no description, it gets the label
            // "Integration ID".
            if (fields.Count(k => k.IntegrationKey == "IntegrationKey1_018779C2-D8679ADC64") > 0)
            {
               var IntegrationKey = fields.FirstOrDefault(k => k.IntegrationKey == "IntegrationKey1_018779C2-D8679ADC64");
               if (IntegrationKey.Description == null || IntegrationKey.Description == "")
                  IntegrationKey.Description = "Integration ID";
            }
         }

         Application.Current.Dispatcher.BeginInvoke(new Action(() =>
         {
            try
            {
               // Tell the user interface to display the Additional Data Dialog window
               var dataWindow = _Container.Resolve<AdditionalDataPopupViewModel>();
               dataWindow.Fields = _Fields;

               dataWindow.UniqueID = _GUID;

               _Eventaggregator.GetEvent<OpenPopupWindow>().Publish(dataWindow);
            }
            catch (Exception)
            {
               // If the popup cannot be opened, the wait ends and Status keeps the value it had
               // before this call.
               _wait = false;
            }
         }), null);
         
         // Wait until the popup reports a selection, or stop waiting if the popup could not be opened
         while (_wait)
         {
            System.Threading.Thread.Sleep(100);
         }

         //If this manual API was called - we need to save off the additional data one way or the other here
         try
         {
            // Whatever the outcome, the returned fields are stored as non-batch user entry items.
            // A failure here does not stop the result from being returned.
            var storedItems = _Container.Resolve<IStoredUserEntryItems>();
            storedItems.Batch = false;
            storedItems.Fields = _Fields;
         }
         catch (Exception ex)
         { }

         fields = _Fields;
         return Status;
      }

      /// <summary>
      /// This event handler is registered with the EventAggregator to return a response when
      /// a user has closed a popup
      /// </summary>
      /// <param name="payload">A payload object indicating success or Cancel</param>
      void DialogSelectionMade(AdditionalDataSelectionMadePayload payload)
      {
         // Replies carrying another request's GUID are ignored. _Status is set directly, so no
         // PropertyChanged is raised for it.
         if (payload.GUID == _GUID)
         {
            _Status = payload.Status;
            _wait = false;
            _Fields = payload.Fields;
         }
      }

      #endregion

      #region INaviteNotifyPropertyChanged Members
      public event PropertyChangedEventHandler PropertyChanged;

      /// <summary>
      /// Raises the PropertyChanged event for the given property
      /// </summary>
      /// <param name="propertyName">The name of the property to raise the event on</param>
      protected void OnPropertyChanged(string propertyName)
      {
         if (this.PropertyChanged != null)
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
      #endregion
   }
}
