/*
 * View model for a small popup that lets the user pick one timer to listen for as a wizard event
 * sub-item. The constructor loads the timer list from ILinkTimerService and preselects the first
 * entry, and that selection then drives Item, Name and ValidationErrors. Item converts between the
 * selection and a TimerEventSettings object keyed by the timer's unique name. DatabaseItem wraps
 * that object and the stored IDs into a WizardEventSubItem, and Show publishes the view model on
 * OpenPopupWindow so the popup is opened.
 */
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Logic;
using PriraVik.Desktop.Integration.GUI.Models;
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Controls;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.Translation;
using PriraVik.Integration.Business;
using PriraVik.Desktop.Integration.GUI.Views;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
   /// <summary>
   /// This class implements the business logic for the TimerEventConfigPopupView
   /// </summary>
   public class TimerEventConfigPopupViewModel : PopupViewModelBase, ITimerEventConfigPopupViewModel
   {
      #region Constructor(s)
      /// <summary>
      /// Constructor for the class
      /// </summary>
      /// <param name="view">The view that is instantiated by the controller class</param>
      /// <param name="eventaggregator">Global EventAggregator injected by Unity</param>
      /// <param name="container">Global container injected by Unity</param>
      /// <param name="logger">Global logging interface injected into the View from Unity</param>
      /// <param name="securityRegistry">Global security registry injected into the View</param>
      public TimerEventConfigPopupViewModel(ITimerEventConfigPopupView view, IEventAggregator eventaggregator, IUnityContainer container,
                                 ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Listen for Timer", "Link User Interface", "LinkTimerEventConfig!", PopupWindowState.SmallWindow)
      {
         _EventAggregator = eventaggregator;
         _Container = container;
         _Logger = logger;
         _SecurityRegistry = securityRegistry;

            // The timer list is loaded once here, and Item's setter searches this same list, so a
            // saved timer that is absent from it cannot be reselected.
            ILinkTimerService service = _Container.Resolve<ILinkTimerService>();
            Keys = service.Load();

            // With an empty list SelectedKey stays null, which makes ValidationErrors report that
            // no timer was selected.
            if (Keys.Count > 0)
                SelectedKey = Keys[0];
      }
      #endregion

      #region Class Data

      private IEventAggregator _EventAggregator;
      private IUnityContainer _Container;
      private ILogger _Logger;
      private IUserSecurityPermissions _SecurityRegistry;

      #endregion

      #region IDisposable Members

      public void Dispose()
      {
      }
      #endregion

      #region Class Properties

      private List<TimerItem> _Keys;
      public List<TimerItem> Keys
      {
         get { return _Keys; }
         set { _Keys = value; }
      }

      private TimerItem _SelectedKey;
      public TimerItem SelectedKey
      {
         get { return _SelectedKey; }
         set
         {
            _SelectedKey = value;
            OnPropertyChanged("SelectedKey");
         }
      }

      private int? _DatabaseID;
      public int? DatabaseID
      {
         get { return _DatabaseID; }
         set { _DatabaseID = value; }
      }

      private int? _EventParentID;
      public int? EventParentID
      {
         get { return _EventParentID; }
         set { _EventParentID = value; }
      }

      public WizardEventSubItem DatabaseItem
      {
         get
         {
            WizardEventSubItem Item = new WizardEventSubItem();

            // A missing DatabaseID or EventParentID is written as -500 rather than left unset.
            if (DatabaseID.HasValue)
               Item.DatabaseID = DatabaseID.Value;
            else
               Item.DatabaseID = -500;

            if (EventParentID.HasValue)
               Item.EventID = EventParentID.Value;
            else
               Item.EventID = -500;

            Item.Item = this.Item;
            Item.Name = Name;
            // These are fixed: a timer item is always stored with a Bypass join and as an Event.
            Item.JoinType = SubItemJoinType.Bypass;
            Item.ItemType = SubItemType.Event;

            return Item;
         }
      }

      /// <summary>
      /// The getter builds a fresh TimerEventSettings on each read, so changing the returned object
      /// does not change the selection; with no selection TimerUniqueID keeps the settings object's
      /// default.
      /// </summary>
      public object Item
      {
         get
         {
            TimerEventSettings Setting = new TimerEventSettings();

            if(SelectedKey!=null)
               Setting.TimerUniqueID = SelectedKey.TimerUniqueName;

            return Setting;
         }
         set
         {
            // Any value that is null or not a TimerEventSettings is ignored and leaves the current
            // selection as it was.
            if(value!=null && value is TimerEventSettings)
            {
               TimerEventSettings UpdateValue = (TimerEventSettings)value;
               // Matching is by TimerUniqueName: if nothing matches the selection is unchanged,
               // and if several entries match the last one in the list wins.
               foreach(TimerItem item in _Keys)
               {
                  if(item.TimerUniqueName == UpdateValue.TimerUniqueID)
                     SelectedKey = item;
               }
            }
         }
      }

      public Type ItemType
      {
         get
         {
            return typeof(TimerEventSettings);
         }
      }

      public string Name
      {
         get
         {
            // For example, a selected timer whose PrettyString is "Every 5 min" gives "Timer:
            // Every 5 min"; the setter discards any value because the name is always derived from
            // the selection.
            if(SelectedKey!=null)
               return "Timer: " + SelectedKey.PrettyString;

            return "Timer";
         }
         set { }
      }

      #endregion

      #region Class Commands

      #endregion

      #region Public Members

      public void Show()
      {
         if (this != null)
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
      }


      #endregion

      #region ISubItemControl Members

      public SubItemType SubItemType
      {
         get
         {
            return SubItemType.Event;
         }
      }

      public string ValidationErrors
      {
         get
         {
            string ErrorString = "";

            // An empty result means the item is valid; a name made only of spaces also fails,
            // because it is trimmed before the comparison.
            if(SelectedKey == null || SelectedKey.TimerUniqueName == null || SelectedKey.TimerUniqueName.Trim()=="")
               ErrorString += "A timer was not selected.";

            return ErrorString;
         }
      }

      #endregion
   }
}
