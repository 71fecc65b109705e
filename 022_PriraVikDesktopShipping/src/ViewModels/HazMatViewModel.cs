/*
 * Drives a popup that builds a hazardous-materials declaration of at most three items. Saved items
 * come from the HazMat provider for the signed-in user and that user's groups, sorted by ID. They
 * are reloaded whenever a DatabaseUpdateEvent names HAZMAT_ITEM, and picking one through
 * SelectedItem copies it into the editable HazardousItem form. AddCommand verifies the form and
 * appends it to Hazardous.Items, EditCommand and DeleteCommand take items out, and SetAddButton
 * keeps AddButtonEnabled in step with the limit. CloseCommand publishes the declaration on one of
 * two events picked by LANNEVELForm, and Dispose drops the database subscription.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Models;
using PriraVik.Desktop.Shipping.Views;
using BusinessObjects = PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Desktop.Shipping.Events;
using Hazardous = PriraVik.Desktop.Shipping.Models.Hazardous;
using HazardousItem = PriraVik.Desktop.Shipping.Models.HazardousItem;
using Message = PriraVik.Client.Infrastructure.Message;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class HazMatViewModel : PopupViewModelBase, IHazMatViewModel, IDisposable
    {
        /// <summary>
        /// Picks which event CloseCommand publishes on; its setter raises no change notification,
        /// so bound controls are not told when it changes.
        /// </summary>
        private bool _LANNEVELForm;
        /// <summary>
        /// Identification type choices, filled in the constructor with the two entries UN and NA.
        /// </summary>
        private List<string> _UNNATypes;
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;

        /// <summary>
        /// The declaration being built; AddCommand, DeleteCommand and EditCommand work on its Items
        /// list, and CloseCommand publishes it.
        /// </summary>
        private Hazardous _Hazardous;

        private bool _AddButtonEnabled;
        private ObservableCollection<BusinessObjects.HazardousItem> _HazardousItems;
        private HazardousItem _HazardousItem;
        private BusinessObjects.HazardousItem _SelectedItem;

        private RelayCommand _DeleteCommand;
        private RelayCommand _EditCommand;
        private RelayCommand _ClearAllCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _CloseCommand;
        private RelayCommand _ClearCommand;
        private string _AddUpdateButtonText;
        private RelayCommand _AddCommand;

        public bool LANNEVELForm
        {
            get
            {
                return _LANNEVELForm;
            }
            set
            {
                _LANNEVELForm = value;
            }
        }
        public List<string> UNNATypes
        {
            get
            {
                return _UNNATypes;
            }
            set
            {
                _UNNATypes = value;
                OnPropertyChanged("UNNATypes");
            }
        }
        public Hazardous Hazardous
        {
            get
            {
                return _Hazardous;
            }
            set
            {
                // Null becomes a new Hazardous; any other value is stored as the result of its
                // CloneObject call rather than as the instance passed in.
                if (value == null)
                    _Hazardous = new Hazardous();
                else
                    _Hazardous = value.CloneObject();

                OnPropertyChanged("Hazardous");
            }
        }
        public bool AddButtonEnabled
        {
            get
            {
                return _AddButtonEnabled;
            }
            set
            {
                _AddButtonEnabled = value;
                OnPropertyChanged("AddButtonEnabled");
            }
        }
        /// <summary>The choices of the item's unit of measure (the "Select" entry and the units the carrier takes, those with a code) and packing group.</summary>
        public Array UnitsOfMeasure { get { return Enum.GetValues(typeof(HazardousMaterialUnitOfMeasure)).Cast<HazardousMaterialUnitOfMeasure>().Where(k => k == HazardousMaterialUnitOfMeasure.NONE || k.GetAttribute<FSMSEnumValue>() != null).ToArray(); } }
        /// <summary>
        /// Lists every HazMatPackingGroup value, unlike UnitsOfMeasure, which filters its enum.
        /// </summary>
        public Array PackingGroups { get { return Enum.GetValues(typeof(HazMatPackingGroup)); } }
        public ObservableCollection<BusinessObjects.HazardousItem> HazardousItems
        {
            get
            {
                return _HazardousItems;
            }
            set
            {
                _HazardousItems = value;
                OnPropertyChanged("HazardousItems");
            }
        }

        public HazMatViewModel(IHazMatView view, IEventAggregator eventAggregator, 
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) 
            : base(view, container, "Hazardous Materials", "Shipping", "HazardousMaterials", PopupWindowState.Hidden)
        {
            // Set before anything else so the command handlers find a declaration from the start.
            Hazardous = new Hazardous();

            _eventaggregator = eventAggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;

            // The add button starts enabled and labelled _Add; the label field is written
            // directly, so this first value raises no change notification.
            AddButtonEnabled = true;
            _AddUpdateButtonText = "_Add";

            // Dispose removes this same subscription.
            _eventaggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(HandleDatabaseUpdate);

            UNNATypes = new List<string>();
            UNNATypes.Add("UN");
            UNNATypes.Add("NA");

            // Loading ends by setting SelectedItem to null, which also gives the form a blank
            // HazardousItem.
            LoadHazardousItems();


        }
        #region Events
        /// <summary>
        /// Only an update naming HAZMAT_ITEM triggers a reload; other database names are ignored,
        /// and any exception thrown by the reload is caught and dropped here.
        /// </summary>
        private void HandleDatabaseUpdate(DatabaseUpdatePayload payload)
        {
            try
            {
                switch (payload.DatabaseName)
                {
                    case "HAZMAT_ITEM":
                        LoadHazardousItems();
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region Main Popup
        public HazardousItem HazardousItem
        {
            get
            {
                return _HazardousItem;
            }
            set
            {
                _HazardousItem = value;
                OnPropertyChanged("HazardousItem");
            }
        }
        public BusinessObjects.HazardousItem SelectedItem
        {
            get
            {
                return _SelectedItem;
            }
            set
            {
                _SelectedItem = value;
                OnPropertyChanged("SelectedItem");
                // A null selection or one with a DatabaseID below -100 gives a blank form; the
                // EmptyItem placeholder has DatabaseID -5000, so choosing it clears the form
                // instead of copying its Select Item text.
                if (SelectedItem == null || SelectedItem.DatabaseID < -100)
                    HazardousItem = new HazardousItem();
                else
                {
                    // A fresh form model is filled field by field, so edits in the form never
                    // change the selected business item.
                    HazardousItem = new HazardousItem();
                    HazardousItem.ExemptionNumber = value.ExemptionNumber;
                    HazardousItem.HazardousClass = value.HazardousClass;
                    HazardousItem.ID = value.ID;
                    HazardousItem.Quantity = value.Quantity;
                    HazardousItem.ShippingNameOfMaterial = value.ShippingNameOfMaterial;
                    HazardousItem.TechnicalName = value.TechnicalName;
                    HazardousItem.UNIdentificationNumber = value.UNIdentificationNumber;

                    // The identification type is carried over as its name text.
                    HazardousItem.UNNAType = value.IdentificationType.ToString();
    
                    HazMatPackingGroup grp;
                    // The packing group is matched by member name; when HazMatPackingGroup has no
                    // member of that name, TryParse returns false, grp holds its default value,
                    // and that default is assigned anyway.
                    Enum.TryParse(value.PackingGroup.ToString(), out grp);
                    HazardousItem.PackingGroup = grp;

                    #region Enum.Translation
                    // The two enums use different member names, so each unit is mapped one by one;
                    // NONE leaves the new item's default unit ("Select") in place.
                    switch (value.UnitOfMeasure)
                    {
                        case BusinessObjects.Enums.HazardousMaterialUnitOfMeasure.CU_ft:
                            HazardousItem.UnitOfMeasure = HazardousMaterialUnitOfMeasure.CU_FT;
                            break;
                        case BusinessObjects.Enums.HazardousMaterialUnitOfMeasure.CU_m:
                            HazardousItem.UnitOfMeasure = HazardousMaterialUnitOfMeasure.CU_M;
                            break;
                        case BusinessObjects.Enums.HazardousMaterialUnitOfMeasure.CU_yd:
                            HazardousItem.UnitOfMeasure = HazardousMaterialUnitOfMeasure.CU_YD;
                            break;
                        case BusinessObjects.Enums.HazardousMaterialUnitOfMeasure.Gallon:
                            HazardousItem.UnitOfMeasure = HazardousMaterialUnitOfMeasure.GALLON;
                            break;
                        case BusinessObjects.Enums.HazardousMaterialUnitOfMeasure.Gram:
                            HazardousItem.UnitOfMeasure = HazardousMaterialUnitOfMeasure.GRAM;
                            break;
                        case BusinessObjects.Enums.HazardousMaterialUnitOfMeasure.Kilogram:
                            HazardousItem.UnitOfMeasure = HazardousMaterialUnitOfMeasure.KILOGRAM;
                            break;
                        case BusinessObjects.Enums.HazardousMaterialUnitOfMeasure.Liter:
                            HazardousItem.UnitOfMeasure = HazardousMaterialUnitOfMeasure.LITER;
                            break;
                        case BusinessObjects.Enums.HazardousMaterialUnitOfMeasure.Pound:
                            HazardousItem.UnitOfMeasure = HazardousMaterialUnitOfMeasure.POUND;
                            break;
                        case BusinessObjects.Enums.HazardousMaterialUnitOfMeasure.US_Quart:
                            HazardousItem.UnitOfMeasure = HazardousMaterialUnitOfMeasure.QUART;
                            break;
                        case BusinessObjects.Enums.HazardousMaterialUnitOfMeasure.OZ:
                            HazardousItem.UnitOfMeasure = HazardousMaterialUnitOfMeasure.OUNCE;
                            break;
                        case BusinessObjects.Enums.HazardousMaterialUnitOfMeasure.PT:
                            HazardousItem.UnitOfMeasure = HazardousMaterialUnitOfMeasure.PINT;
                            break;
                        case BusinessObjects.Enums.HazardousMaterialUnitOfMeasure.ML:
                            HazardousItem.UnitOfMeasure = HazardousMaterialUnitOfMeasure.MILLILITER;
                            break;
                    }
                    #endregion
                }
            }
        }
        /// <summary>
        /// Replaces HazardousItems with a new collection rather than clearing it, so the change
        /// notification hands bindings the new list, which then fills as items are added.
        /// </summary>
        private void LoadHazardousItems()
        {
            HazardousItems = new ObservableCollection<BusinessObjects.HazardousItem>();

            // A missing or unauthenticated user leaves _UserID null and the group list empty, and
            // the provider is still asked for items with group items included.
            bool _LoadGroupItems = true;
            int? _UserID = null;
            List<int> _MyGroups = new List<int>();

            IUser _User = _container.Resolve<IUser>();
            if (_User != null)
            {
                if (_User.IsAuthenticated)
                {
                    _UserID = _User.UserId;
                    // Groups without an ID are skipped.
                    foreach (Group g in _User.Groups)
                        if (g.GroupId.HasValue)
                            _MyGroups.Add(g.GroupId.Value);
                }
            }


            PriraVik.Client.Infrastructure.DataProviders.IHazMatProvider _r_HazMat = _container.Resolve<PriraVik.Client.Infrastructure.DataProviders.IHazMatProvider>();
            if (_r_HazMat != null)
            {
                List<BusinessObjects.HazardousItem> _Items = _r_HazMat.Get(_UserID, _MyGroups, _LoadGroupItems).ToList();
                if (_Items != null)
                {
                    // ID is text, so items are ordered by string comparison: an ID of 10 sorts
                    // before 9.
                    foreach (BusinessObjects.HazardousItem _s in _Items.OrderBy(k => k.ID))
                    {
                        HazardousItems.Add(_s);
                    }
                }
            }

            // Resets the selection and, through the SelectedItem setter, the form.
            SelectedItem = null;
        }
        private BusinessObjects.HazardousItem EmptyItem
        {
            get
            {
                BusinessObjects.HazardousItem h = new BusinessObjects.HazardousItem();
                // -5000 lies below the -100 threshold checked in SelectedItem, so this placeholder
                // always maps to a blank form.
                h.DatabaseID = -5000;
                h.ID = "Select Item";
                return h;
            }
        }
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                   _DeleteCommand = new RelayCommand(param =>
                   {
                       // A parameter that is not a business HazardousItem is ignored.
                       if (param is BusinessObjects.Shipping.HazardousItem)
                       {
                           Hazardous.Items.Remove((BusinessObjects.Shipping.HazardousItem)param);
                           // Removal may bring the count below three, so the add button is
                           // re-evaluated.
                           SetAddButton();
                       }
                   }, param => true);
                }
                return _DeleteCommand;
            }
        }
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                   _EditCommand = new RelayCommand(param =>
                   {
                       if (param is BusinessObjects.Shipping.HazardousItem)
                       {
                           // The item is taken out of the list and a copy loaded into the form; it
                           // returns to the list only when AddCommand accepts the form, which also
                           // sets the label back to _Add.
                           AddUpdateButtonText = "_Update";

                           Hazardous.Items.Remove((BusinessObjects.Shipping.HazardousItem)param);
                           SetAddButton();
                           HazardousItem = new HazardousItem((BusinessObjects.Shipping.HazardousItem)param);
                       }
                   }, param => true);
                }
                return _EditCommand;
            }
        }
        public ICommand ClearAllCommand
        {
            get
            {
                if (_ClearAllCommand == null)
                {
                   _ClearAllCommand = new RelayCommand(param =>
                   {
                       // A new declaration drops every item, then Clear recomputes the add button
                       // for it and blanks the form.
                       Hazardous = new Hazardous();
                       Clear();
                   }, param => true);
                }
                return _ClearAllCommand;
            }
        }
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                   _CancelCommand = new RelayCommand(param =>
                   {
                       // Hides without publishing; Hazardous keeps its items and the form keeps
                       // its values.
                       WindowState = PopupWindowState.Hidden;
                   }, param => true);
                }
                return _CancelCommand;
            }
        }
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                   _CloseCommand = new RelayCommand(param =>
                   {
                       // A declaration with items is enabled (the screen ships only an enabled one).
                       Hazardous.IsEnabled = Hazardous.Items.Count > 0;
                       // LANNEVELForm picks which of the two events carries the declaration; both
                       // publish the CloneObject result, not the kept instance.
                       if(LANNEVELForm)
                           _eventaggregator.GetEvent<UpdateHazMatLANNEVELEvent>().Publish(Hazardous.CloneObject());
                       else
                           _eventaggregator.GetEvent<UpdateHazMatEvent>().Publish(Hazardous.CloneObject());
  
                       WindowState = PopupWindowState.Hidden;
                       
                   }, param => true);
                }
                return _CloseCommand;
            }
        }
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                   _ClearCommand = new RelayCommand(param =>
                   {
                       Clear();
                   }, param => true);
                }
                return _ClearCommand;
            }
        }
        public string AddUpdateButtonText
        {
            get
            {
                return _AddUpdateButtonText;
            }
            set
            {
                _AddUpdateButtonText = value;
                OnPropertyChanged("AddUpdateButtonText");
            }
        }


        private void SetAddButton()
        {
            // Three is the same limit AddCommand checks: with 2 items the button is enabled, with
            // 3 or more it is disabled.
            if (Hazardous.Items.Count < 3)
            {
                  AddButtonEnabled = true;
            }
            else
            {
                AddButtonEnabled = false;
            }
        }
        private void Clear()
        {
            // FocusStart is set false then true around the reset, so the last write is always a
            // change to true; SelectedItem = null comes last and itself puts another blank form in
            // place.
            FocusStart = false;
            SetAddButton();
            HazardousItem = new HazardousItem();
            SelectedItem = null;
            FocusStart = true;
        }
        #endregion
        #region IDiposable
        public void Dispose()
        {
            // Unsubscribes the handler registered in the constructor, then empties both lists;
            // Hazardous is left as it is.
            _eventaggregator.GetEvent<DatabaseUpdateEvent>().Unsubscribe(HandleDatabaseUpdate);

            if (HazardousItems != null)
                HazardousItems.Clear();

            if (UNNATypes != null)
                UNNATypes.Clear();
        }
        #endregion
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                   _AddCommand = new RelayCommand(param =>
                   {
                       // Can-execute is always true, so this check, not AddButtonEnabled, is what
                       // stops a fourth item from being added.
                       if (Hazardous.Items.Count >= 3)
                       {
                           Message message = new Message();
                           message.Title = "Hazardous Materials Add Error";
                           message.MessageContents = "Maximum of 3 Hazardous Items per package";
                           _eventaggregator.GetEvent<Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                       }
                       else
                       {
                           BusinessObjects.Shipping.HazardousItem n = HazardousItem.GetHazardousItem();
                           // The form is turned into a business item and Verify returns error
                           // text; any non-empty text is shown as a data entry error and nothing
                           // is added.
                           string message = n.Verify();
                           if (message.Length > 0)
                           {
                               Message m = new Message();
                               m.Title = "Data Entry Error";
                               m.MessageContents = message;
                               _eventaggregator.GetEvent<Client.Infrastructure.Events.DisplayMessageEvent>().Publish(m);
                           }
                           else
                           {
                               // On success the item is appended, then Clear blanks the form and
                               // re-evaluates the add button, which turns off once this is the
                               // third item.
                               Hazardous.Items.Add(n);
                               Clear();
                           }
                       }
                    // Runs after every path, accepted or rejected, so the label always returns to
                    // _Add.
                    AddUpdateButtonText = "_Add";
                   }, param => true);
                }
                return _AddCommand;
            }
        }

    }   
}
