/*
 * View model for the popup that edits a user entry logic sub-item: a list of field conditions,
 * each with a name, a value and a comparison, plus a join type and a Batch flag. The input boxes
 * edit one condition at a time. AddCommand either appends that condition or, when EditCommand has
 * loaded an existing row, writes it back into that row by ID. Item converts the state to and from
 * a UserEntryLogicItemSettingItem, and DatabaseItem wraps that into a WizardEventSubItem.
 * SaveCommand then inserts or updates it through IIntegrationWizardEventSubItemProvider and
 * announces the saved ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper;
using PriraVik.Desktop.Integration.GUI.Logic;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Desktop.Integration.GUI.Views;


namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
   /// <summary>
   /// This class implements the business logic for the UserEntryLogicItemPopupView
   /// </summary>
   public class UserEntryLogicItemPopupViewModel : PopupViewModelBase, IUserEntryLogicItemPopupViewModel, ISubItemControl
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
      public UserEntryLogicItemPopupViewModel(IUserEntryLogicItemPopupView view, 
                                                                        IEventAggregator eventaggregator, 
                                                                        IUnityContainer container,
                                                                        ILogger logger, 
                                                                        IUserSecurityPermissions securityRegistry) : base(view, container, "User Entry Logic", "Link User Interface", "UserEntryLogicItem", PopupWindowState.SmallWindow)
      {
         _EventAggregator = eventaggregator;
         _Container = container;
         _Logger = logger;
         _SecurityRegistry = securityRegistry;

         // The lists below feed the popup's choices: only None and And can be chosen as the join,
         // and only Equal, NotEqual and Contains as the comparison.
         JoinType = JoinOperation.None;
         //Setup the Join List for the UI
         Joins = new List<JoinOperation>();
         Joins.Add(JoinOperation.None);
         Joins.Add(JoinOperation.And);

         //Build the compare types
         CompareTypes = new List<UserEntryCompareType>();
         CompareTypes.Add(UserEntryCompareType.Equal);
         CompareTypes.Add(UserEntryCompareType.NotEqual);
         CompareTypes.Add(UserEntryCompareType.Contains);

         // _Fields is still null here, so Clear creates the Fields collection as well as resetting
         // the inputs; Fields must exist before any command touches it.
         Clear();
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

      public List<UserEntryCompareType> CompareTypes { get; set; }      

      private string _FieldValue;
      public string FieldValue
      {
         get { return _FieldValue; }
         set
         {
            _FieldValue = value;
            OnPropertyChanged("FieldValue");
         }
      }

      private string _FieldName;
      public string FieldName
      {
         get { return _FieldName; }
         set
         {
            _FieldName = value;
            OnPropertyChanged("FieldName");
         }
      }

      private UserEntryCompareType _CompareType;
      public UserEntryCompareType CompareType
      {
         get { return _CompareType; }
         set
         {
            _CompareType = value;
            OnPropertyChanged("CompareType");
         }
      }

      private List<JoinOperation> _Joins;
      public List<JoinOperation> Joins
      {
         get { return _Joins; }
         set { _Joins = value; }
      }

      private RelayCommand _AddCommand;
      public ICommand AddCommand
      {
         get
         {
            if (_AddCommand == null)
            {
               _AddCommand = new RelayCommand(param =>
               {
                  // An empty _EditID, or one that matches no row (for example because that row was
                  // deleted after EditCommand loaded it), makes this an add; otherwise the
                  // matching row is updated in place.
                  if (_EditID == null || _EditID == "" || Fields.Count(k => k.ID == _EditID) < 1)
                     Fields.Add(FieldItem);
                  else
                  {
                     // First takes the first row with that ID, so if IDs repeat only that row
                     // changes; it keeps its own ID while Name, Value and Comparision are copied
                     // from the input boxes.
                     var @field = Fields.First(k => k.ID == _EditID);
                     @field.Value = FieldItem.Value;
                     @field.Name = FieldItem.Name;
                     @field.Comparision = FieldItem.Comparision;
                  }
                  
                  // Resetting afterwards ends edit mode, so the next Add creates a new row instead
                  // of overwriting the one just saved.
                  ClearField();
               },
               param => true);
            }
            return _AddCommand;
         }
      }

      private RelayCommand _ClearItemCommand;
      public ICommand ClearItemCommand
      {
         get
         {
            if (_ClearItemCommand == null)
            {
               _ClearItemCommand = new RelayCommand(param =>
               {
                  ClearField();
               },
               param => true);
            }
            return _ClearItemCommand;
         }
      }

      /// <summary>
      /// The FieldItem setter copies the new field's ID into _EditID, so _EditID is cleared after
      /// it to leave edit mode; swapping the two lines would keep whatever ID the new object
      /// carries.
      /// </summary>
      private void ClearField()
      {
         FieldItem = new UserEntryLogicField();
         _EditID = "";        
      }

      string _EditID = "";
      private UserEntryLogicField FieldItem
      {
         get
         {
            // Each read builds a new field from the input boxes; the getter sets no ID, so the
            // object added to Fields has whatever ID UserEntryLogicField gives it.
            return new UserEntryLogicField { Name = FieldName, Value = FieldValue, Comparision = CompareType };
         }
         set
         {
            // A null value is ignored; otherwise the row's values fill the input boxes, and its ID
            // selects the row that AddCommand will update.
            if (value != null)
            {
               FieldName = value.Name;
               FieldValue = value.Value;
               CompareType = value.Comparision;
               _EditID = value.ID;
            }
         }
      }

      private RelayCommand _EditCommand;
      public ICommand EditCommand
      {
         get
         {
            if (_EditCommand == null)
            {
               _EditCommand = new RelayCommand(param =>
               {
                  // Only a UserEntryLogicField parameter is acted on; anything else leaves the
                  // inputs and edit mode unchanged.
                  if(param is UserEntryLogicField)
                     FieldItem = (UserEntryLogicField)param;
               },
               param => true);
            }
            return _EditCommand;
         }
      }

      private RelayCommand _DeleteCommand;
      public ICommand DeleteCommand
      {
         get
         {
            if (_DeleteCommand == null)
            {
               _DeleteCommand = new RelayCommand(param =>
               {
                  if (param is UserEntryLogicField)
                  {
                     UserEntryLogicField DeleteItem = (UserEntryLogicField)param;
                     // The passed row is removed from Fields as the collection matches it; if it
                     // was being edited, _EditID still holds its ID, and the next Add, finding no
                     // match, appends it as a new row.
                     Fields.Remove(DeleteItem);
                  }
               },
               param => true);
            }
            return _DeleteCommand;
         }
      }

      private string _Description;

      private JoinOperation _JoinType = JoinOperation.None;

      private bool _batch;

      /// <summary>
      /// An existing Fields collection is emptied, and a missing one is created. The input boxes,
      /// the join type and Batch are reset.
      /// </summary>
      private void Clear()
      {
         // An existing collection is emptied in place, so a view bound to it keeps the same
         // instance; only creating a new collection raises a Fields change.
         if (_Fields == null)
            Fields = new ObservableCollection<UserEntryLogicField>();
         else
            Fields.Clear();

         ClearField();
         JoinType = JoinOperation.None;
         Batch = false;
      }

      #endregion

      #region Public Methods

      public void Show()
      {
         if (this != null)
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
      }

      #endregion

      #region Popup Window Members

      public JoinOperation JoinType
      {
         get { return _JoinType; }
         set
         {
            _JoinType = value;
            OnPropertyChanged("JoinType");
         }
      }

      /// <summary>
      /// Both Name and Description read back as "User Entry Items" whatever their setters receive;
      /// the setters store the value in _Description and raise a change.
      /// </summary>
      public new string Name
      {
         get
         {
            return "User Entry Items";
         }
         set
         {
            _Description = value;
            OnPropertyChanged("Name");
         }
      }

      
      public string Description
      {
         get { return Name; }
         set
         {
            _Description = value;
            OnPropertyChanged("Description");
         }
      }

      

      private void WindowOpen(object sender, PropertyChangedEventArgs e)
      {
         // Only a change of WindowState to OpenWindow acts: FocusStart is set to false at once and
         // set back to true after a 500 ms wait on a worker thread.
         if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.OpenWindow)
         {
            FocusStart = false;

            BackgroundWorker bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
            bw.DoWork += (s, args) =>
            {
               Thread.Sleep(500);
            };
            // BackgroundWorker raises RunWorkerCompleted on the synchronization context it was
            // started from, so when it is started from the UI thread FocusStart is set back there.
            bw.RunWorkerCompleted += (s, args) =>
            {
               FocusStart = true;
            };

            bw.RunWorkerAsync();
         }
      }

      #endregion

      #region ISubItemControl Members

      public int? DatabaseID
      {
         get; set;
      }

      public int? EventParentID
      {
         get; set;
      }

      public Type ItemType
      {
         get
         {
            return typeof(UserEntryLogicItemSettingItem);
         }
      }

      public SubItemType SubItemType
      {
         get
         {
            return SubItemType.Logic;
         }
      }

      public string ValidationErrors
      {
         get
         {
            return "";
         }
      }

      #endregion

      /// <summary>
      /// If true then display the user entry sceen once per every line processed
      /// </summary>
      public bool Batch
      {
         get { return _batch; }
         set
         {
            _batch = value;
            OnPropertyChanged("Batch");
         }
      }

      private ObservableCollection<UserEntryLogicField> _Fields;
      public ObservableCollection<UserEntryLogicField> Fields
      {
         get { return _Fields; }
         set
         {
            _Fields = value;
            OnPropertyChanged("Fields");
         }
      }

      public object Item
      {
         get
         {
            // Fields is copied with ToList, so the settings object holds a snapshot that later
            // edits in the popup do not change.
            return new UserEntryLogicItemSettingItem { JoinType = JoinType, 
                                                                                      Fields = Fields.ToList(),
                                                                                      Batch = Batch };            
         }
         set
         {            
            // A null value or any other type is ignored; otherwise the stored join type, Batch
            // flag and fields replace the current ones.
            if (value != null && value is UserEntryLogicItemSettingItem)
            {
               var Item = (UserEntryLogicItemSettingItem)value;
               JoinType = Item.JoinType;
               Batch = Item.Batch;
               Description = Description;

               if (Fields == null)
                  Fields = new ObservableCollection<UserEntryLogicField>();

               Fields.Clear();

               // Loaded fields are shown sorted by Name, so the order in the popup can differ from
               // the order in which they were saved.
               foreach (var @field in Item.Fields.OrderBy(k=>k.Name))
               {
                  Fields.Add(@field);                  
               }               
            }
         }
      }

      private RelayCommand _SaveCommand;
      public ICommand SaveCommand
      {
         get
         {
            if (_SaveCommand == null)
            {
               _SaveCommand = new RelayCommand(param =>
               {
                  try
                  {
                     IIntegrationWizardEventSubItemProvider provider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                     WizardEventSubItem Item = DatabaseItem;

                     // The first save inserts and keeps the returned ID in DatabaseID, so any
                     // later save from the same popup updates that record instead of inserting
                     // again.
                     if (DatabaseID.HasValue)
                        provider.Update(Item);
                     else
                        DatabaseID = provider.Insert(Item);

                     // The saved record's ID is published on LogicItemSavedEvent before the window
                     // closes.
                     _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
                     // The popup closes only after a successful save. On failure it stays open
                     // and the error is shown as a message.
                     WindowState = PopupWindowState.Closed;
                  }
                  catch (Exception ex)
                  {
                     // Any exception from resolving the provider, building the item or saving is
                     // shown as a message, and DatabaseID keeps its earlier value when the insert
                     // fails.
                     var msg = new Message { Title = "Database Error", MessageContents = "Error saving logic item: " + ex.Message };
                     _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                  }

               },
              param => true);
            }
            return _SaveCommand;
         }
      }

      private WizardEventSubItem DatabaseItem
      {
         get
         {
            WizardEventSubItem Item = new WizardEventSubItem();

            // As in the timer sub-item, a missing DatabaseID or EventParentID is written as -500.
            if (DatabaseID.HasValue)
               Item.DatabaseID = DatabaseID.Value;
            else
               Item.DatabaseID = -500;

            if (EventParentID.HasValue)
               Item.EventID = EventParentID.Value;
            else
               Item.EventID = -500;

            Item.Item = this.Item;
            Item.Name = Description;

            // None maps to None and And maps to Continue; any other JoinOperation leaves JoinType
            // as WizardEventSubItem sets it by default.
            switch (JoinType)
            {
               case JoinOperation.None:
                  Item.JoinType = SubItemJoinType.None;
                  break;
               case JoinOperation.And:
                  Item.JoinType = SubItemJoinType.Continue;
                  break;
               default:
                  break;
            }

            Item.ItemType = SubItemType.Logic;
            return Item;
         }
      }

      private RelayCommand _CancelCommand;
      public ICommand CancelCommand
      {
         get
         {
            if (_CancelCommand == null)
            {
               _CancelCommand = new RelayCommand(param =>
               {
                  // Closing here saves nothing; DatabaseID and the edited fields stay in this view
                  // model.
                  WindowState = PopupWindowState.Closed;
               },
              param => true);
            }

            return _CancelCommand;
         }
      }

      private RelayCommand _ClearCommand;
      public ICommand ClearCommand
      {
         get
         {
            if (_ClearCommand == null)
            {
               _ClearCommand = new RelayCommand(param =>
               {
                  // Unlike ClearItemCommand, which resets only the input boxes and edit mode, this
                  // also empties the whole Fields list and resets the join type and Batch.
                  Clear();
                  FocusStart = true;
               },
              param => true);
            }

            return _ClearCommand;
         }
      }
   }
}
