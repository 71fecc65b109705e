/*
 * Edits one shipping option at a time, either a package type or a payment type, in a popup that
 * starts minimized. Assigning PackageType or PaymentType records which kind is being edited. It
 * then copies that option's destination countries, service option type, custom description and
 * special service constraints into separate editing properties that the view binds to. The add and
 * delete commands change only those editing collections, so the option object stays as it was
 * until SaveCommand runs Save, which writes the edited fields back to the option of the recorded
 * kind. CancelCommand only minimizes, and assigning a non-null option later reloads its values
 * over whatever was left.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using Message = PriraVik.Client.Infrastructure.Message;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.EnumHelpers;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Shipping.ServiceAvailability.Configuration.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.ViewModels
{
    public class EditPackageOptionsPopupViewModel : PopupViewModelBase, IEditPackageOptionsPopupViewModel
    {
        #region Private Members
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private List<Country> _CountryList;
        private Country _CountrySelected;
        private ConstraintType _OriginConstraintType;
        private ObservableCollection<SpecialServiceConstraint> _SpecialServiceConstraints;
        private SpecialServiceTypes _SelectedSpecialService;
        private SpecialServiceConstraintType _SpecialServiceConstraint;
        private ServiceOptionType _SelectedServiceOptionType;
        /// <summary>
        /// Records which option kind, typeof(PackageTypes) or typeof(PaymentTypes), the popup is
        /// editing. SetItem sets it, and Save and SetCaption pick their branch from it, so Save
        /// writes only to the option of this kind.
        /// </summary>
        private Type OptionType;
        private OptionType<PackageTypes> _PackageType;
        private OptionType<PaymentTypes> _PaymenType;
        private string _CustomDescription;

        #endregion

        #region Public Properties

        public List<Country> CountryList
        {
            get
            {
                return this._CountryList;
            }
            set
            {
                this._CountryList = value;
                // GetCurrentMethod here is the setter itself, named "set_CountryList", and
                // Substring(4) drops the four-character "set_" prefix so the change is raised as
                // "CountryList". Every other setter in this file uses the same pattern to name its
                // own property.
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public Country CountrySelected
        {
            get
            {
                return this._CountrySelected;
            }
            set
            {
                this._CountrySelected = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public ConstraintType OriginConstraintType
        {
            get
            {
                return this._OriginConstraintType;
            }
            set
            {
                this._OriginConstraintType = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public List<ConstraintType> OriginConstraintTypes
        {
            get
            {
                // Builds a new list on each read holding only Denied and Allowed, in that order,
                // as the choices for the destination constraint type that Save stores.
                return new List<ConstraintType> { ConstraintType.Denied, ConstraintType.Allowed };
            }
        }

        public List<ServiceOptionType> ServiceOptionTypes
        {
            get
            {
                // Returns every value of the enum in the order Enum.GetValues gives them, rebuilt
                // as a new list on each read.
                List<ServiceOptionType> _List = new List<ServiceOptionType>();
                foreach (object _Item in Enum.GetValues(typeof(ServiceOptionType)))
                {
                    _List.Add((ServiceOptionType)_Item);
                }
                return _List;
            }
        }

        public List<SpecialServiceTypes> SpecialServiceList
        {
            get
            {
                // Same approach as ServiceOptionTypes: every SpecialServiceTypes value, in a new
                // list on each read, as the choices AddSpecialServiceCommand takes its Type from.
                List<SpecialServiceTypes> _List = new List<SpecialServiceTypes>();
                foreach (object _Item in Enum.GetValues(typeof(SpecialServiceTypes)))
                {
                    _List.Add((SpecialServiceTypes)_Item);
                }
                return _List;
            }
        }
        public ObservableCollection<SpecialServiceConstraint> SpecialServiceConstraints
        {
            get
            {
                return this._SpecialServiceConstraints;
            }
            set
            {
                this._SpecialServiceConstraints = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public SpecialServiceTypes SelectedSpecialService
        {
            get
            {
                return this._SelectedSpecialService;
            }
            set
            {
                this._SelectedSpecialService = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public List<SpecialServiceConstraintType> SpecialServiceConstraintTypes
        {
            get
            {
                // Only Blocked and Required are offered as constraint choices, and a new list is
                // returned on each read.
                return new List<SpecialServiceConstraintType> { SpecialServiceConstraintType.Blocked, SpecialServiceConstraintType.Required };
            }
        }

        public SpecialServiceConstraintType SpecialServiceConstraint
        {
            get
            {
                return this._SpecialServiceConstraint;
            }
            set
            {
                this._SpecialServiceConstraint = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ServiceOptionType SelectedServiceOptionType
        {
            get
            {
                return this._SelectedServiceOptionType;
            }
            set
            {
                this._SelectedServiceOptionType = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public OptionType<PackageTypes> PackageType
        {
            get
            {
                return this._PackageType;
            }
            set
            {
                this._PackageType = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                // SetItem runs after the field is set so it reads the new option. Assigning null
                // still switches the recorded kind to PackageTypes, but it loads nothing and
                // leaves the editing properties as they were.
                this.SetItem(typeof(PackageTypes));
            }
        }

        public OptionType<PaymentTypes> PaymentType
        {
            get
            {
                return this._PaymenType;
            }
            set
            {
                this._PaymenType = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                // As with PackageType: the recorded kind becomes PaymentTypes, and the option's
                // values are loaded only when it is not null.
                this.SetItem(typeof(PaymentTypes));
            }
        }

        /// <summary>
        /// Loads the chosen option into the editing properties in this order: destination
        /// countries, custom description, service option type, then special service constraints. T
        /// decides which of the two option properties is read, and a null option in that property
        /// makes the method load nothing.
        /// </summary>
        private void SetItem(Type T)
        {
            this.SetCaption();
            this.OptionType = T;
            if (T == typeof(PackageTypes) && this.PackageType != null)
            {
                this.SetConstraints(this.PackageType.DestinationConstraints);
                this.CustomDescription = this.PackageType.CustomDescription;
                this.SelectedServiceOptionType = this.PackageType.ShipmentType;
                if (this.PackageType.DestinationConstraints != null)
                {
                    // Calling SetConstraints again rebuilds the same list.
                    this.SetConstraints(this.PackageType.DestinationConstraints);
                }
                this.SetSpecialServiceConstraints(this.PackageType.OptionConstraints);
            }
            else if (T == typeof(PaymentTypes) && this.PaymentType != null)
            {
                this.SetConstraints(this.PaymentType.DestinationConstraints);
                this.CustomDescription = this.PaymentType.CustomDescription;
                this.SelectedServiceOptionType = this.PaymentType.ShipmentType;
                if (this.PaymentType.DestinationConstraints != null)
                {
                    this.SetConstraints(this.PaymentType.DestinationConstraints);
                }
                this.SetSpecialServiceConstraints(this.PaymentType.OptionConstraints);
            }
        }
        /// <summary>
        /// Clears ConstrainedCountries before filling it, so no countries from an earlier option
        /// stay in the list. Codes with no match in CountryList are dropped, and duplicate
        /// codes are added only once. A null argument leaves the constraint type unchanged.
        /// </summary>
        private void SetConstraints(CountryConstraints o)
        {
            if (this.ConstrainedCountries == null)
            { this.ConstrainedCountries = new ObservableCollection<Country>(); }
            this.ConstrainedCountries.Clear();

            if (o != null)
            {
                this.OriginConstraintType = o.Type;
                if (o.Code != null && this.CountryList != null)
                {
                    foreach (string _Code in o.Code)
                    {
                        // The Count check keeps First from throwing when a code has no country.
                        // For example, codes {"CA","CA","ZZ"} with CA in CountryList and ZZ absent
                        // give exactly one CA entry.
                        if (this.CountryList.Count(k => k.Code == _Code) > 0)
                        {
                            Country _C = this.CountryList.First(k => k.Code == _Code);
                            if (this.ConstrainedCountries.Count(k => k.Code == _C.Code) < 1)
                            {
                                // Adds the CountryList instance itself, not a copy, so
                                // DeleteCountryCommand can later remove it by equality.
                                this.ConstrainedCountries.Add(_C);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the list with fresh copies so that edits and deletes in the popup leave the
        /// option's own list untouched until Save. A null or empty list clears the previous entries.
        /// </summary>
        private void SetSpecialServiceConstraints(List<SpecialServiceConstraint> o)
        {
            if (this.SpecialServiceConstraints == null)
            { this.SpecialServiceConstraints = new ObservableCollection<SpecialServiceConstraint>(); }

            this.SpecialServiceConstraints.Clear();
            if (o != null)
            {
                foreach (SpecialServiceConstraint _C in o)
                {
                    // Only Constraint and Type are carried into the new item. Any other member of
                    // the source constraint is left out of the editing list and therefore out of
                    // what Save writes back.
                    SpecialServiceConstraint _I = _C.CloneObject();
                    SpecialServiceConstraint _Item = new SpecialServiceConstraint();
                    _Item.Constraint = _I.Constraint;
                    _Item.Type = _I.Type;
                    this.SpecialServiceConstraints.Add(_Item);
                }
            }
        }
        /// <summary>
        /// Sets the popup caption. It uses the generic "Edit Constraints" unless the recorded kind
        /// has a non-null option, in which case the caption names the kind followed by the text
        /// EnumGetDescription returns for that option's Type.
        /// </summary>
        private void SetCaption()
        {
            this.Caption = "Edit Constraints";
            if (this.OptionType == typeof(PaymentTypes))
            {
                if (this.PaymentType != null)
                { this.Caption = "Edit Payment Constraints:" + EnumGetDescription.GetDescription(this.PaymentType.Type); }
            }
            else if (this.OptionType == typeof(PackageTypes))
            {
                if (this.PackageType != null)
                { this.Caption = "Edit Package Constraints:" + EnumGetDescription.GetDescription(this.PackageType.Type); }
            }
        }

        public string CustomDescription
        {
            get
            {
                return this._CustomDescription;
            }
            set
            {
                this._CustomDescription = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Writes the edited fields back to the selected option. DestinationConstraints is
        /// created when the option has none.
        /// </summary>
        private void Save()
        {
            // Only the option of the recorded kind is written, and if that option is null Save
            // changes nothing at all.
            if (this.OptionType == typeof(PaymentTypes) && this.PaymentType != null)
            {

                if (this.PaymentType.DestinationConstraints == null)
                { this.PaymentType.DestinationConstraints = new CountryConstraints(); }
                if (this.ConstrainedCountries != null)
                { this.PaymentType.DestinationConstraints.Code = this.ConstrainedCountryList; }
                this.PaymentType.DestinationConstraints.Type = this.OriginConstraintType;
                this.PaymentType.ShipmentType = this.SelectedServiceOptionType;
                this.PaymentType.CustomDescription = this.CustomDescription;
                // ToList makes a new list of the editing items. An empty result is stored as null,
                // matching how ConstrainedCountryList stores an empty country list in Code.
                this.PaymentType.OptionConstraints = this.SpecialServiceConstraints.ToList();
                if (this.PaymentType.OptionConstraints.Count < 1)
                { this.PaymentType.OptionConstraints = null; }
            }
            else if (this.OptionType == typeof(PackageTypes) && this.PackageType != null)
            {
                // Same steps as the payment branch, applied to PackageType: create
                // DestinationConstraints if missing, then copy codes, constraint type, shipment
                // type, description and special service constraints.
                if (this.PackageType.DestinationConstraints == null)
                { this.PackageType.DestinationConstraints = new CountryConstraints(); }
                if (this.ConstrainedCountries != null)
                { this.PackageType.DestinationConstraints.Code = this.ConstrainedCountryList; }

                this.PackageType.DestinationConstraints.Type = this.OriginConstraintType;
                this.PackageType.ShipmentType = this.SelectedServiceOptionType;
                this.PackageType.CustomDescription = this.CustomDescription;
                this.PackageType.OptionConstraints = this.SpecialServiceConstraints.ToList();
                if (this.PackageType.OptionConstraints.Count < 1)
                { this.PackageType.OptionConstraints = null; }
            }
        }
        #endregion

        #region  CTOR AND INIT

        /// <summary>
        /// PackageType is assigned last, so the popup starts with PackageTypes as the recorded kind
        /// and the caption "Edit Constraints". Because both options are null, nothing else is
        /// loaded, and the editing properties keep the defaults set just above.
        /// </summary>
        public EditPackageOptionsPopupViewModel(IEditPackageOptionsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Edit Package Constraints", "Service Availability Configuration", "PackageConstraints", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            this.CustomDescription = "";
            this.SelectedServiceOptionType = ServiceOptionType.Undefined;
            this.SpecialServiceConstraints = new ObservableCollection<SpecialServiceConstraint>();
            this.CountryList = container.Resolve<ILocationProvider>().Country_Get();
            this.ConstrainedCountries = new ObservableCollection<Country>();
            // First throws when the location provider's list has no country with code "US", so
            // that country must be present for the popup to be built.
            this.CountrySelected = this.CountryList.First(k => k.Code == "US");
            this.PaymentType = null;
            this.PackageType = null;
        }

        #endregion
        #region DELETE COUNTRY
        private ICommand _DeleteCountryCommand;
        public ICommand DeleteCountryCommand
        {
            get
            {
                if (this._DeleteCountryCommand == null)
                {
                    // Removes the given Country from the editing list only. A parameter that is
                    // not a Country is ignored, and a country not in the list leaves the list
                    // unchanged.
                    this._DeleteCountryCommand = new RelayCommand((param =>
                    {
                        if (param != null && param is Country)
                        {
                            Country _Object = (Country)param;
                            if (this.ConstrainedCountries != null)
                            { this.ConstrainedCountries.Remove(_Object); }
                        }
                    }), (param => true));
                }
                return this._DeleteCountryCommand;
            }
        }

        #endregion

        #region ADD COUNTRY

        private ICommand _AddCountryCommand;
        public ICommand AddCountryCommand
        {
            get
            {
                if (this._AddCountryCommand == null)
                {
                    this._AddCountryCommand = new RelayCommand((param =>
                     {
                         // A country already present with the same Code is reported through
                         // DisplayMessageEvent and not added again, so this command adds at most
                         // one entry per code.
                         if (this.CountrySelected != null && this.ConstrainedCountries.Count(k => k.Code == this.CountrySelected.Code) > 0)
                         {
                             Message _Msg = new Message() { Title = "Error", MessageContents = "Country `" + this.CountrySelected.DisplayName + "` already in collection." };
                             this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(_Msg);
                             return;
                         }

                         this.ConstrainedCountries.Add(this.CountrySelected);


                     }), (param => true));
                }
                return this._AddCountryCommand;
            }
        }
        #endregion

        #region Collections

        private ObservableCollection<Country> _ConstrainedCountries;
        public ObservableCollection<Country> ConstrainedCountries
        {
            get
            {
                return this._ConstrainedCountries;
            }
            set
            {
                this._ConstrainedCountries = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Turns the editing list into the codes Save stores. For example, entries with codes "CA"
        /// and "MX" give ["CA","MX"], while an empty or null editing list gives null rather than an
        /// empty list.
        /// </summary>
        private List<string> ConstrainedCountryList
        {
            get
            {
                List<string> _List = new List<string>();
                if (this.ConstrainedCountries != null)
                {
                    foreach (Country _C in this.ConstrainedCountries)
                    {
                        _List.Add(_C.Code);
                    }
                }

                if (_List.Count < 1)
                { return null; }
                else
                { return _List; }
            }
        }
        #endregion

        #region DELETE SPECIAL SERVICE
        private ICommand _DeleteSpecialServiceCommand;
        public ICommand DeleteSpecialServiceCommand
        {
            get
            {
                if (this._DeleteSpecialServiceCommand == null)
                {
                    this._DeleteSpecialServiceCommand = new RelayCommand((param =>
                    {
                        if (param != null && param is SpecialServiceConstraint)
                        {
                            SpecialServiceConstraint _Object = (SpecialServiceConstraint)param;
                            // Removes the entry from the editing copy only; the option's
                            // OptionConstraints changes when Save runs.
                            this.SpecialServiceConstraints.Remove(_Object);
                        }
                    }), (param => true));
                }
                return this._DeleteSpecialServiceCommand;
            }
        }

        #endregion

        #region ADDCOMMAND

        private ICommand _AddSpecialServiceCommand;
        public ICommand AddSpecialServiceCommand
        {
            get
            {
                if (this._AddSpecialServiceCommand == null)
                {
                    this._AddSpecialServiceCommand = new RelayCommand((param =>
                     {
                         // The new entry takes the constraint type and special service currently
                         // selected in the popup.
                         SpecialServiceConstraint _ConstraintItem = new SpecialServiceConstraint();
                         _ConstraintItem.Constraint = this.SpecialServiceConstraint;
                         _ConstraintItem.Type = this.SelectedSpecialService;
                         if (this.SpecialServiceConstraints == null)
                         { this.SpecialServiceConstraints = new ObservableCollection<SpecialServiceConstraint>(); }

                         // Entries are unique by special service Type whatever their constraint.
                         // If a service is already listed as Blocked, adding it as Required is
                         // rejected with an error message, so the old entry has to be deleted
                         // before it can be changed.
                         if (this.SpecialServiceConstraints.Count(k => k.Type == _ConstraintItem.Type) > 0)
                         {
                             this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Error", MessageContents = "Item already is added to list `" + _ConstraintItem.Type.ToString() + "`" });
                             return;
                         }

                         this.SpecialServiceConstraints.Add(_ConstraintItem);

                     }), (param => true));
                }
                return this._AddSpecialServiceCommand;
            }
        }

        #endregion

        #region  SAVECOMMAND

        private ICommand _SaveCommand;

        public ICommand SaveCommand
        {
            get
            {
                if (this._SaveCommand == null)
                {
                    this._SaveCommand = new RelayCommand((param =>
                     {
                         // Save changes the assigned option object in place and raises no event of
                         // its own before the popup is minimized.
                         this.Save();
                         this.WindowState = PopupWindowState.Minimized;
                     }), (param => true));
                }
                return this._SaveCommand;
            }
        }

        #endregion

        #region CANCELCOMMAND

        private ICommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (this._CancelCommand == null)
                {
                    this._CancelCommand = new RelayCommand((param =>
                     {
                        // Only minimizes the popup: the editing state is left as it is and the
                        // option object is not touched.
                        this.WindowState = PopupWindowState.Minimized;
                    }), (param => true));
                }
                return this._CancelCommand;
            }
        }

        #endregion

    }
}
