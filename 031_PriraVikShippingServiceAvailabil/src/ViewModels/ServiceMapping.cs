/*
 * Edits one shipping service option as bindable state: a custom service name, an option type, a
 * set of origin countries with a constraint type, and a set of allowed additional service
 * offerings. The Option property joins these into a new ServiceOptionItem on each read. Assigning
 * Option loads an item back in, resolving its country codes against the country list given to the
 * constructor. Relay commands let the view add, remove or clear countries and offerings between
 * those two points. Each property setter raises change notification under its own property name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Shipping.ServiceAvailability.Configuration.Models;
using BaseModel = PriraVik.BusinessObjects.Shipping.BaseModel;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.ViewModels
{
    /// <summary>
    /// View model for one service option row; the constructor's country list is the only lookup
    /// table used to turn stored country codes back into Country objects.
    /// </summary>
    public class ServiceMapping : BaseModel
    {
        #region Private member variables
        /// <summary>
        /// Full set of countries the user may pick from, and the source that the Option setter
        /// searches by code.
        /// </summary>
        private List<Country> _CountryList;
        private Country _SelectedCountry;

        private AdditionalServiceOfferings _SelectedServiceOffering;
        private RelayCommand _ClearCountryCommand;
        private RelayCommand _AddCountryCommand;
        private RelayCommand _DeleteCountryCommand;
        private RelayCommand _ClearServiceConstraintsCommand;
        private RelayCommand _AddServiceConstraintCommand;
        private RelayCommand _DeleteServiceConstraintCommand;
        private ServiceOptionType _OptionType;
        private ObservableCollection<AdditionalServiceOfferings> _ServiceConstraints;
        private string _CustomServiceName;
        private ConstraintType _CountryConstraint;
        private ObservableCollection<Country> _Countries;
        #endregion

        #region Property

        public List<Country> CountryList
        {
            get { return _CountryList; }
            set
            {
                _CountryList = value;
                // GetCurrentMethod inside a setter returns the accessor "set_CountryList", so
                // Substring(4) drops the "set_" prefix and notifies "CountryList"; every setter
                // below uses the same pattern.
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public Country SelectedCountry
        {
            get { return _SelectedCountry; }
            set
            {
                _SelectedCountry = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ServiceMapping(List<Country> countries)
        {
            // Defaults are set through the properties so that the collections exist before Option
            // or any command touches them.
            CountryConstraint = ConstraintType.Allowed;
            Countries = new ObservableCollection<Country>();
            CustomServiceName = "";
            ServiceConstraints = new ObservableCollection<AdditionalServiceOfferings>();
            OptionType = ServiceOptionType.NONE;
            CountryList = countries;
            // If no country has code "US", FirstOrDefault leaves the selection null.
            if (CountryList.Count > 0)
            {
                // Assigned to the field directly, so no change notification is raised for this
                // default selection.
                _SelectedCountry = CountryList.FirstOrDefault(k => k.Code == "US");
            }
        }

        

        public AdditionalServiceOfferings SelectedServiceOffering
        {
            get { return _SelectedServiceOffering; }
            set
            {
                _SelectedServiceOffering = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Builds a new list on every read, holding every AdditionalServiceOfferings value in the
        /// order Enum.GetValues returns them, which is by underlying value.
        /// </summary>
        public List<AdditionalServiceOfferings> ServiceOfferings
        {
            get
            {
                var offerings = new List<AdditionalServiceOfferings>();
                foreach (AdditionalServiceOfferings value in Enum.GetValues(typeof(AdditionalServiceOfferings)))
                {
                    offerings.Add(value);
                }
                return offerings;
            }
        }

        /// <summary>
        /// The getter and setter are not inverses. The getter builds a new item from current state,
        /// and the setter merges an item into that state without clearing what is already there.
        /// </summary>
        public ServiceOptionItem Option
        {
            get
            {
                ServiceOptionItem option = new ServiceOptionItem();
                option.AllowedShipmentType = new List<AdditionalServiceOfferings>();
                option.OriginConstraints = new CountryConstraints();
                option.ServiceName = CustomServiceName;
                option.Type = OptionType;

                // OriginConstraints.Type is only set when at least one country is chosen. With an
                // empty list, the item keeps whatever type a new CountryConstraints starts with.
                if (Countries != null && Countries.Count > 0)
                {
                    foreach (Country country in Countries)
                    {
                        // Codes are written in the order countries were added to the Countries
                        // collection.
                        option.OriginConstraints.Code.Add(country.Code);
                    }
                    option.OriginConstraints.Type = CountryConstraint;
                }

                if (ServiceConstraints != null && ServiceConstraints.Count > 0)
                {
                    // Offerings are sorted by their enum name text, not by numeric value, so the
                    // output order is alphabetical; for example, names "Insurance" and "Hold" come
                    // out as "Hold", "Insurance". Duplicates in ServiceConstraints are kept.
                    foreach (AdditionalServiceOfferings value in ServiceConstraints.OrderBy(k => k.ToString()))
                    {
                        option.AllowedShipmentType.Add(value);
                    }
                }
                return option;
            }
            set
            {
                // A null item is ignored and leaves all current state unchanged.
                if (value != null)
                {
                    OptionType = value.Type;
                    // A null or empty name keeps the current CustomServiceName, so loading an item
                    // without a name does not blank the field.
                    if (!(string.IsNullOrEmpty(value.ServiceName)))
                    {
                        CustomServiceName = value.ServiceName.Trim();
                    }

                    if (value.OriginConstraints != null && value.OriginConstraints.Code != null && value.OriginConstraints.Code.Count > 0)
                    {
                        // The constraint type is only taken when the item lists at least one code,
                        // so an item without codes keeps the current CountryConstraint.
                        CountryConstraint = value.OriginConstraints.Type;
                        foreach (string country in value.OriginConstraints.Code)
                        {
                            // Codes that do not match any entry in the constructor's list are
                            // silently skipped.
                            var item = _CountryList.FirstOrDefault(k => k.Code == country);
                            // Skips a country that is already selected, so loading the same item
                            // twice does not duplicate countries.
                            if (item != null && !(Countries.Contains(item)))
                            {
                                Countries.Add(item);
                            }
                        }
                    }

                    if (value.AllowedShipmentType != null && value.AllowedShipmentType.Count > 0)
                    {
                        foreach (var item in value.AllowedShipmentType)
                        {
                            // Unlike countries, offerings are appended without a duplicate check,
                            // so loading an item into a non-empty editor can repeat values.
                            ServiceConstraints.Add(item);
                        }
                    }
                }
            }
        }

        #endregion

        #region Command

        // Clear countries command
        public ICommand ClearCountryCommand
        {
            // Each command is created on first access and cached, so the view always binds to the
            // same instance.
            get
            {
                if (_ClearCountryCommand == null)
                    _ClearCountryCommand = new RelayCommand(param => ExecuteClearCountryCommand(param), param => CanClearCountryCommand(param));

                return _ClearCountryCommand;
            }
        }

        private void ExecuteClearCountryCommand(object param)
        {
            // Replaces the collection instead of clearing it, and the Countries setter raises
            // notification so bound views rebind. Anything holding the old collection keeps its
            // old contents.
            Countries = new ObservableCollection<Country>();         
        }

        private bool CanClearCountryCommand(object param)
        {
            // Always enabled, even when no country is selected.
            return true;
        }

        // Add country command
        public ICommand AddCountryCommand
        {
            get
            {
                if (_AddCountryCommand == null)
                    _AddCountryCommand = new RelayCommand(param => ExecuteAddCountryCommand(param), param => CanAddCountryCommand(param));

                return _AddCountryCommand;
            }
        }

        private void ExecuteAddCountryCommand(object param)
        {
            // Parameters that are not a Country, including null, do nothing.
            if (param != null && param is Country)
            {
                var item = (Country)param;
                // Duplicate check uses the collection's Contains, so it depends on how Country
                // compares for equality.
                if (!Countries.Contains(item))
                {
                    Countries.Add(item);
                }
            }     
        }

        private bool CanAddCountryCommand(object param)
        {
            return true;
        }

        // Delete country command
        public ICommand DeleteCountryCommand
        {
            get
            {
                if (_DeleteCountryCommand == null)
                    _DeleteCountryCommand = new RelayCommand(param => ExecuteDeleteCountryCommand(param), param => CanDeleteCountryCommand(param));

                return _DeleteCountryCommand;
            }
        }

        private void ExecuteDeleteCountryCommand(object param)
        {
            if (param != null && param is Country)
            {
                var item = (Country)param;
                // Removing a country that is not in the list is a no-op.
                Countries.Remove(item);                    
            }     
        }

        private bool CanDeleteCountryCommand(object param)
        {
            return true;
        }

        // Clear service constraints command
        public ICommand ClearServiceConstraintsCommand
        {
            get
            {
                if (_ClearServiceConstraintsCommand == null)
                    _ClearServiceConstraintsCommand = new RelayCommand(param => ExecuteClearServiceConstraintsCommand(param), param => CanClearServiceConstraintsCommand(param));

                return _ClearServiceConstraintsCommand;
            }
        }

        private void ExecuteClearServiceConstraintsCommand(object param)
        {
            // Same replace-and-notify approach as clearing countries.
            ServiceConstraints = new ObservableCollection<AdditionalServiceOfferings>();     
        }

        private bool CanClearServiceConstraintsCommand(object param)
        {
            return true;
        }

        // Add service constraint command
        public ICommand AddServiceConstraintCommand
        {
            get
            {
                if (_AddServiceConstraintCommand == null)
                    _AddServiceConstraintCommand = new RelayCommand(param => ExecuteAddServiceConstraintCommand(param), param => CanAddServiceConstraintCommand(param));

                return _AddServiceConstraintCommand;
            }
        }

        private void ExecuteAddServiceConstraintCommand(object param)
        {
            // Only an AdditionalServiceOfferings value is accepted; a boxed enum passes the type
            // test and unboxes directly.
            if (param != null && param is AdditionalServiceOfferings)
            {
                var item = (AdditionalServiceOfferings)param;
                // No duplicate check here, so the same offering can be added more than once, and
                // the Option getter will emit it more than once.
                ServiceConstraints.Add(item);
            }     
        }

        private bool CanAddServiceConstraintCommand(object param)
        {
            return true;
        }

        // Delete service constraint command
        public ICommand DeleteServiceConstraintCommand
        {
            get
            {
                if (_DeleteServiceConstraintCommand == null)
                    _DeleteServiceConstraintCommand = new RelayCommand(param => ExecuteDeleteServiceConstraintCommand(param), param => CanDeleteServiceConstraintCommand(param));

                return _DeleteServiceConstraintCommand;
            }
        }

        private void ExecuteDeleteServiceConstraintCommand(object param)
        {
            if (param != null && param is AdditionalServiceOfferings)
            {
                var item = (AdditionalServiceOfferings)param;
                // Removes only the first matching occurrence, so a duplicated offering needs one
                // delete per copy.
                ServiceConstraints.Remove(item);                    
            }     
        }

        private bool CanDeleteServiceConstraintCommand(object param)
        {
            // Like the other commands, availability is never restricted, so the view cannot rely
            // on disabled buttons.
            return true;
        }      
        #endregion    
           
        /// <summary>
        /// Copied as-is into ServiceOptionItem.Type by the Option getter and overwritten by the
        /// Option setter.
        /// </summary>
        public ServiceOptionType OptionType
        {
            get { return _OptionType; }
            set
            {
                _OptionType = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Replaced wholesale by the clear command, so code must read this property again rather
        /// than cache the collection.
        /// </summary>
        public ObservableCollection<AdditionalServiceOfferings> ServiceConstraints
        {
            get { return _ServiceConstraints; }
            set
            {
                _ServiceConstraints = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Copied without trimming by the Option getter; only values loaded through the Option
        /// setter are trimmed.
        /// </summary>
        public string CustomServiceName
        {
            get { return _CustomServiceName; }
            set
            {
                _CustomServiceName = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Only written into the output item when at least one country is selected.
        /// </summary>
        public ConstraintType CountryConstraint
        {
            get { return _CountryConstraint; }
            set
            {
                _CountryConstraint = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Read by the Option getter and the country commands through this property. After a clear,
        /// they work on the new instance.
        /// </summary>
        public ObservableCollection<Country> Countries
        {
            get { return _Countries; }
            set
            {
                _Countries = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }    
    }
    
}
