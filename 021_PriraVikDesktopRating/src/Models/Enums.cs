/*
 * Holds the bindable state for a rating screen: one package's entry values with the choice lists
 * behind its drop-downs, a box item type that can be built from a stored box and describes itself
 * for display, and the running totals, rows and progress text of a batch run. Both model classes
 * derive from BaseModel and report changes through OnPropertyChanged with the property's name, so
 * bound views refresh. A RatingPackage is ready to use once its constructor has run SetDefaults,
 * which creates each collection empty and then calls LoadComboBoxes to fill them from enums.
 * Choosing a stored box through SelectedBoxItem copies its size, weight, units and declared value
 * into the package. RatingScreenBatchInformation starts with zeroed counters and a hidden progress
 * bar and is updated property by property while a batch runs.
 */
namespace PriraVik.Desktop.Rating.Models
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using BusinessObjects;
    using BusinessObjects.Enums;
    using BusinessObjects.Shipping;
    using PriraVik.Rating.BusinessObjects.Controls;
    using WeightType = PriraVik.BusinessObjects.Shipping.WeightType;
    using DimensionMeasurementType = PriraVik.BusinessObjects.Shipping.DimensionMeasurementType;
    using DangerousGoodsType = PriraVik.Rating.BusinessObjects.Enums.DangerousGoodsType;

    /// <summary>
    /// Each setter stores its value in the backing field and then raises a notification with the
    /// property's name; only SelectedBoxItem does more, pushing a chosen box's values into other
    /// fields. Replacing a collection property raises that notification, while items added to an
    /// existing collection rely on the collection's own change events.
    /// </summary>
    public class RatingPackage : BaseModel
    {


        #region Fields

        private bool _LTLPackagingEnabled;
        private bool _Focused;
        private int _NumberOfHandlingUnits;
        private ObservableCollection<LTLPackaging> _LTLFreightPackageTypes;
        private LTLPackaging _SelectedLTLFreightPackageType;
        private int _NumberOfPackages;
        private decimal _Weight;
        /// <summary>
        /// Mutated in place by the SelectedBoxItem setter, so it must exist before a box is
        /// selected; SetDefaults creates it just ahead of the first box assignment.
        /// </summary>
        private PriraVik.BusinessObjects.Shipping.Dimensions _Dimensions;
        private List<RatingPackageBoxItem> _DatabaseBoxes;
        private RatingPackageBoxItem _SelectedBoxItem;
        private ObservableCollection<WeightType> _WeightTypes;
        private WeightType _SelectedWeightType;
        private SortedObservableCollection<LTLNMFCClassType> _FreightClasses;
        private LTLNMFCClassType _SelectedFreightClass;
        private decimal _DeclaredValueAmount;
        private ObservableCollection<PriraVik.BusinessObjects.Shipping.CurrencyOptions> _Currencies;
        private PriraVik.BusinessObjects.Enums.CurrencyOptions _SelectedCurrency;
        private bool _IsSmallPackage;
        private bool _IsExpressFreight;
        private bool _IsLTLFreight;
        private bool _IsDryIce;
        private ObservableCollection<string> _DangerousGoods;
        private string _SelectedDangerousGoods;
        private bool _IsNonStandardPackaging;        
        private bool _IsEditable;        
        private int _FreightClassWidth;
        private ObservableCollection<DimensionMeasurementType> _MeasurementTypes;

        #endregion

        #region Creators

        /// <summary>
        /// Builds a non-LTL package; IsLTLFreight is set before SetDefaults because LoadComboBoxes
        /// reads it when it builds the dangerous goods list.
        /// </summary>
        public RatingPackage()
        {
            this.IsLTLFreight = false;
            SetDefaults(this.IsLTLFreight);
        }

        /// <summary>
        /// Builds a package of the given kind; with isLTL true the dangerous goods list gets two
        /// entries instead of four.
        /// </summary>
        public RatingPackage(bool isLTL)
        {
            this.IsLTLFreight = isLTL;
            SetDefaults(this.IsLTLFreight);
        }

        /// <summary>
        /// Creates every collection empty before LoadComboBoxes runs, since that method reads Count
        /// on each one and would throw on a null list, and an empty list makes its fill branch run.
        /// Several selections set here are only fallbacks: LoadComboBoxes overwrites
        /// SelectedWeightType, SelectedFreightClass, SelectedLTLFreightPackageType and
        /// Dimensions.MeasurementType with the first entry of their list whenever that list ends up
        /// non-empty.
        /// </summary>
        private void SetDefaults(bool isLTL)
        {

            this.NumberOfPackages = 1;
            this.Weight = 0.0M;
            this.WeightTypes = new ObservableCollection<WeightType>();
            this.SelectedWeightType = WeightType.Undefined;
            this.Dimensions = new PriraVik.BusinessObjects.Shipping.Dimensions();
            this.DatabaseBoxes = new List<RatingPackageBoxItem>();
            // Goes through the SelectedBoxItem setter, so if the new item's length, width and
            // height are all zero or more its values are copied into Dimensions and the related
            // fields. Any declared value and currency it copies are then reset by the two
            // assignments that follow.
            this.SelectedBoxItem = new RatingPackageBoxItem();
            this.FreightClasses = new SortedObservableCollection<LTLNMFCClassType>();
            this.SelectedFreightClass = LTLNMFCClassType.NONE;            
            this.DeclaredValueAmount = 0.0M;
            this.Currencies = new ObservableCollection<PriraVik.BusinessObjects.Shipping.CurrencyOptions>();
            this.SelectedCurrency = PriraVik.BusinessObjects.Enums.CurrencyOptions.USD;            
            this.IsExpressFreight = false;
            this.IsSmallPackage = false;
            // Repeats the constructor's assignment, so the value passed in is the one
            // LoadComboBoxes sees.
            this.IsLTLFreight = isLTL;
            this.IsDryIce = false;
            this.IsNonStandardPackaging = false;
            this.DangerousGoods = new ObservableCollection<string>();
            this.SelectedDangerousGoods = DangerousGoodsType.UnKnown.ToString();
            this.MeasurementTypes = new ObservableCollection<DimensionMeasurementType>();
            this.IsEditable = true;
            this.FreightClassWidth = 200;
            this.LTLFreightPackageTypes = new ObservableCollection<LTLPackaging>();
            this.SelectedLTLFreightPackageType = LTLPackaging.PackageLabel;
            Focused = false;
            NumberOfHandlingUnits = 0;
            LTLPackagingEnabled = true;
            // Runs last so every list it inspects already exists and IsLTLFreight is final.
            LoadComboBoxes();
        }

        #endregion

        #region Properties


        // Flag to enable/disable LTL packaging drop down
        public bool LTLPackagingEnabled
        {
            get
            {
                return _LTLPackagingEnabled;
            }
            set
            {
                _LTLPackagingEnabled = value;
                OnPropertyChanged("LTLPackagingEnabled");
            }
        }

        public bool Focused
        {
            get
            {
                return _Focused;
            }
            set
            {
                _Focused = value;
                OnPropertyChanged("Focused");
            }
        }

        public int NumberOfHandlingUnits
        {
            get
            {
                return _NumberOfHandlingUnits;
            }
            set
            {
                _NumberOfHandlingUnits = value;
                OnPropertyChanged("NumberOfHandlingUnits");
            }
        }

        public ObservableCollection<LTLPackaging> LTLFreightPackageTypes
        {
            get
            {
                return _LTLFreightPackageTypes;
            }
            set
            {
                _LTLFreightPackageTypes = value;
                OnPropertyChanged("LTLFreightPackageTypes");
            }
        }

        // Selected LTL package type. This is different from FreightClass.
        public LTLPackaging SelectedLTLFreightPackageType
        {
            get
            {
                return _SelectedLTLFreightPackageType;
            }
            set
            {
                _SelectedLTLFreightPackageType = value;
                OnPropertyChanged("SelectedLTLFreightPackageType");
            }
        }

        public int NumberOfPackages
        {
            get
            {
                return _NumberOfPackages;
            }
            set
            {
                _NumberOfPackages = value;
                OnPropertyChanged("NumberOfPackages");
            }
        }

        public decimal Weight
        {
            get
            {
                return _Weight;
            }
            set
            {
                _Weight = value;
                OnPropertyChanged("Weight");
            }
        }

        public PriraVik.BusinessObjects.Shipping.Dimensions Dimensions
        {
            get
            {
                return _Dimensions;
            }
            set
            {
                _Dimensions = value;
                OnPropertyChanged("Dimensions");
            }
        }

        public List<RatingPackageBoxItem> DatabaseBoxes
        {
            get
            {
                return _DatabaseBoxes;
            }
            set
            {
                _DatabaseBoxes = value;
                OnPropertyChanged("DatabaseBoxes");
            }
        }


        /// <summary>
        /// Selecting a box applies it as a preset. The copy runs only for a non-null box whose
        /// length, width and height are all zero or more; a box with any negative side only changes
        /// the selection. Example: a box of 12 x 10 x 8 with a stored weight of 0 sets the three
        /// dimensions and their units but keeps the Weight already typed, while its declared value,
        /// weight units and currency still replace the current ones.
        /// </summary>
        public RatingPackageBoxItem SelectedBoxItem
        {
            get
            {
                return _SelectedBoxItem;
            }
            set
            {
                _SelectedBoxItem = value;
                OnPropertyChanged("SelectedBoxItem");

                if (value != null && value.Length >= 0 && value.Width >= 0 && value.Height >= 0)
                {
                    // Preset values are written to the backing fields, not the properties, so the
                    // matching notifications are raised by hand below.
                    _Dimensions.Length = Convert.ToDecimal(value.Length);
                    _Dimensions.Width = Convert.ToDecimal(value.Width);
                    _Dimensions.Height = Convert.ToDecimal(value.Height);
                    // The cast maps by numeric value, so the unit comes out right only when the
                    // box's unit values and DimensionMeasurementType number their members alike.
                    _Dimensions.MeasurementType = (DimensionMeasurementType)value.Units;
                    // A stored weight of zero or less counts as absent, and the weight already
                    // entered is kept.
                    if (value.Weight.Weight > 0)
                    {
                        _Weight = Convert.ToDecimal(value.Weight.Weight);
                    }

                    _DeclaredValueAmount = value.DeclaredValue.Amount;
                    // Also a cast by numeric value, from the box's weight units to WeightType.
                    _SelectedWeightType = (WeightType)value.Weight.Units;
                    _SelectedCurrency = value.DeclaredValue.Currency;
                    // Listeners to SelectedBoxItem therefore see it twice for each applied preset:
                    // once before and once after the copied values are in place.
                    OnPropertyChanged("SelectedBoxItem");
                    OnPropertyChanged("Dimensions");
                    OnPropertyChanged("Weight");
                    OnPropertyChanged("DeclaredValueAmount");
                    OnPropertyChanged("SelectedWeightType");
                    OnPropertyChanged("SelectedCurrency");
                }
            }
        }

        public ObservableCollection<WeightType> WeightTypes
        {
            get
            {
                return _WeightTypes;
            }
            set
            {
                _WeightTypes = value;
                OnPropertyChanged("WeightTypes");
            }
        }

        public WeightType SelectedWeightType
        {
            get
            {
                return _SelectedWeightType;
            }
            set
            {
                _SelectedWeightType = value;
                OnPropertyChanged("SelectedWeightType");
            }
        }

        public SortedObservableCollection<LTLNMFCClassType> FreightClasses
        {
            get
            {
                return _FreightClasses;
            }
            set
            {
                _FreightClasses = value;
                OnPropertyChanged("FreightClasses");
            }
        }

        public LTLNMFCClassType SelectedFreightClass
        {
            get
            {
                return _SelectedFreightClass;
            }
            set
            {
                _SelectedFreightClass = value;
                OnPropertyChanged("SelectedFreightClass");
            }
        }

        public decimal DeclaredValueAmount
        {
            get
            {
                return _DeclaredValueAmount;
            }
            set
            {
                _DeclaredValueAmount = value;
                OnPropertyChanged("DeclaredValueAmount");
            }
        }

        public ObservableCollection<PriraVik.BusinessObjects.Shipping.CurrencyOptions> Currencies
        {
            get
            {
                return _Currencies;
            }
            set
            {
                _Currencies = value;
                OnPropertyChanged("Currencies");
            }
        }

        /// <summary>
        /// Currencies is filled from the Shipping CurrencyOptions enum, while this selection is
        /// typed as the Enums CurrencyOptions; the two are distinct types.
        /// </summary>
        public PriraVik.BusinessObjects.Enums.CurrencyOptions SelectedCurrency
        {
            get
            {
                return _SelectedCurrency;
            }
            set
            {
                _SelectedCurrency = value;
                OnPropertyChanged("SelectedCurrency");
            }
        }

        public bool IsSmallPackage
        {
            get
            {
                return _IsSmallPackage;
            }
            set
            {
                _IsSmallPackage = value;
                OnPropertyChanged("IsSmallPackage");
            }
        }

        public bool IsExpressFreight
        {
            get
            {
                return _IsExpressFreight;
            }
            set
            {
                _IsExpressFreight = value;
                OnPropertyChanged("IsExpressFreight");
            }
        }

        public bool IsLTLFreight
        {
            get
            {
                return _IsLTLFreight;
            }
            set
            {
                _IsLTLFreight = value;
                OnPropertyChanged("IsLTLFreight");
            }
        }

        public bool IsDryIce
        {
            get
            {
                return _IsDryIce;
            }
            set
            {
                _IsDryIce = value;
                OnPropertyChanged("IsDryIce");
            }
        }

        public ObservableCollection<string> DangerousGoods
        {
            get
            {
                return _DangerousGoods;
            }
            set
            {
                _DangerousGoods = value; 
                OnPropertyChanged("DangerousGoods");
            }
        }

        /// <summary>
        /// Holds display text rather than an enum value; it matches an entry of DangerousGoods only
        /// when the strings are equal.
        /// </summary>
        public string SelectedDangerousGoods
        {
            get
            {
                return _SelectedDangerousGoods;
            }
            set
            {
                _SelectedDangerousGoods = value;
                OnPropertyChanged("SelectedDangerousGoods");
            }
        }

        public bool IsNonStandardPackaging
        {
            get
            {
                return _IsNonStandardPackaging;
            }
            set
            {
                _IsNonStandardPackaging = value;
                OnPropertyChanged("IsNonStandardPackaging");
            }
        }        


        public bool IsEditable
        {
            get
            {
                return _IsEditable;
            }
            set
            {
                _IsEditable = value;
                OnPropertyChanged("IsEditable");
            }
        }

        public int FreightClassWidth
        {
            get
            {
                return _FreightClassWidth;
            }
            set
            {
                _FreightClassWidth = value;
                OnPropertyChanged("FreightClassWidth");
            }
        }

        public ObservableCollection<DimensionMeasurementType> MeasurementTypes
        {
            get
            {
                return _MeasurementTypes;
            }
            set
            {
                _MeasurementTypes = value; 
                OnPropertyChanged("MeasurementTypes");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills each choice list from its enum only when that list is empty, so a later call
        /// leaves populated lists and their selections alone. Most branches first replace the list
        /// with a new instance, which raises the property notification, and then add to it;
        /// Currencies is added to in place instead. Enum.GetValues yields one entry per member, so
        /// members sharing a value appear more than once, which the Contains checks filter out.
        /// </summary>
        private void LoadComboBoxes()
        {
            
            //Add the weight types if a no weights exist
            if (this.WeightTypes.Count == 0)
            {
                this.WeightTypes = new ObservableCollection<WeightType>();
                foreach (WeightType weightType in Enum.GetValues(typeof(WeightType)))
                {
                    if (!this.WeightTypes.Contains(weightType)) this.WeightTypes.Add(weightType);
                }

                if (this.WeightTypes.Count > 0)
                {
                    // Replaces the Undefined set in SetDefaults with the first value
                    // Enum.GetValues returned.
                    this.SelectedWeightType = this.WeightTypes[0];
                }
            }

            //Add freight classes if no classes exist
            if (this.FreightClasses.Count == 0)
            {
                this.FreightClasses = new SortedObservableCollection<LTLNMFCClassType>();
                foreach (LTLNMFCClassType freightClass in Enum.GetValues(typeof(LTLNMFCClassType)))
                {
                    if (!this.FreightClasses.Contains(freightClass)) this.FreightClasses.Add(freightClass);
                }

                if (this.FreightClasses.Count > 0)
                {
                    // Replaces the NONE set in SetDefaults with the collection's first entry.
                    this.SelectedFreightClass = this.FreightClasses[0];
                }
            }           

            //Add Currencies if no currencies exist
            if (this.Currencies.Count == 0)
            {
                // Appended to the list SetDefaults created; no selection is made here, so
                // SelectedCurrency keeps USD.
                foreach (PriraVik.BusinessObjects.Shipping.CurrencyOptions currencyOption in Enum.GetValues(typeof(PriraVik.BusinessObjects.Shipping.CurrencyOptions)))
                {
                    this.Currencies.Add(currencyOption);
                }
            }

            //Add Dangerous Goods types if no goods exist
            if (this.DangerousGoods.Count == 0)
            {
                // Fixed display strings rather than enum names; a non-LTL package gets four
                // entries, an LTL one only the first two.
                this.DangerousGoods = new ObservableCollection<string>();
                this.DangerousGoods.Add("NONE");
                this.DangerousGoods.Add("Hazmat");
                //LTL Freight does not allow for dangerous goods
                if (!this.IsLTLFreight)
                {
                    this.DangerousGoods.Add("Inaccessible Dangerous Goods");
                    this.DangerousGoods.Add("Accessible Dangerous Goods");
                }
            }

            if (this.MeasurementTypes.Count == 0)
            {
                this.MeasurementTypes = new ObservableCollection<DimensionMeasurementType>();
                foreach (DimensionMeasurementType measurementType in Enum.GetValues(typeof(DimensionMeasurementType)))
                {
                    if (!this.MeasurementTypes.Contains(measurementType)) this.MeasurementTypes.Add(measurementType);
                }

                if (this.MeasurementTypes.Count > 0)
                {
                    // Sets the unit directly on the Dimensions object, which raises no Dimensions
                    // notification from this class.
                    this.Dimensions.MeasurementType = this.MeasurementTypes[0];
                }
            }

            if (this.LTLFreightPackageTypes.Count == 0)
            {
                this.LTLFreightPackageTypes = new ObservableCollection<LTLPackaging>();
                foreach (LTLPackaging packdType in Enum.GetValues(typeof(LTLPackaging)))
                {
                    // BOX, Rack and SKD are left out of the LTL packaging choices; every other
                    // LTLPackaging member is offered.
                    switch (packdType)
                    {
                        case LTLPackaging.BOX:
                        case LTLPackaging.Rack:
                        case LTLPackaging.SKD:
                            break;

                        default:
                            if (!this.LTLFreightPackageTypes.Contains(packdType)) this.LTLFreightPackageTypes.Add(packdType);
                            break;
                    }
                }

                if (this.LTLFreightPackageTypes.Count > 0)
                {
                    // Replaces the PackageLabel default from SetDefaults with the first offered
                    // type; PackageLabel stays only if no type survives the filter.
                    this.SelectedLTLFreightPackageType = this.LTLFreightPackageTypes[0];
                }
            }

        }

        #endregion

    }

    /// <summary>
    /// BoxItem with a fuller display text; DatabaseBoxes and SelectedBoxItem use this type.
    /// </summary>
    public class RatingPackageBoxItem : BoxItem
    {
        public RatingPackageBoxItem()
        {
            
        }

        /// <summary>
        /// Copies each listed member of the given box onto this instance; a null box leaves a
        /// default-constructed item and throws nothing.
        /// </summary>
        public RatingPackageBoxItem(BoxItem box)
        {
            if (box != null)
            {
                base.ID = box.ID;
                base.Height = box.Height;
                base.Width = box.Width;
                base.Length = box.Length;
                base.Units = box.Units;
                base.UserID = box.UserID;
                base.Weight = box.Weight;
                base.GroupID = box.GroupID;
                base.DeclaredValue = box.DeclaredValue;
                base.DatabaseID = box.DatabaseID;

            }        
        
        }

        /// <summary>
        /// Starts from BoxItem's own text, appends the weight when it is above zero, and appends
        /// the declared value only when its amount is over 100. Example: weight 5 with an amount of
        /// 100 adds only the Wgt part; an amount of 150 would add the DV part as well.
        /// </summary>
        public override string ToString()
        {
            string boxDescription = base.ToString();
            if (base.Weight.Weight > 0)
            {
                boxDescription += " Wgt: " + base.Weight.ToString();
            }
            if (base.DeclaredValue.Amount > 100)
            {
                boxDescription += " DV: " + base.DeclaredValue.ToString();
            }

            return boxDescription;
        }
    }

    /// <summary>
    /// Holds the counters, rate totals, result rows, grid columns and progress-bar state of a batch
    /// run. Most setters work out the name they notify by reflection instead of using a literal
    /// string.
    /// </summary>
    public class RatingScreenBatchInformation : BaseModel
    {
        #region Fields

        private double _TotalNetRate;
        private double _TotalListRate;
        private int _ProcessedSuccessfulCount;
        private int _ProcessedErrorCount;
        private int _ProcessedNotRatedCount;
        private ObservableCollection<PriraVik.Desktop.Rating.Batches.BatchReply> _Items;
        private string _BatchProgressBarMessage;
        private bool _BatchProgressBarVisible;
        private int _ProcessedItemCount;
        private ObservableCollection<DataGridColumn> _Columns;

        #endregion

        #region Creators
        public RatingScreenBatchInformation()
        {
            Items = new ObservableCollection<PriraVik.Desktop.Rating.Batches.BatchReply>();
            BatchProgressBarMessage = "Starting Batch";
            BatchProgressBarVisible = false;
            ProcessedItemCount = 0;
            Columns = new ObservableCollection<DataGridColumn>();
            ImportValuesToExportOrPrint = new List<Client.Infrastructure.Events.AdditionalExportField>();

            ProcessedSuccessfulCount = 0;
            ProcessedErrorCount = 0;
            ProcessedNotRatedCount = 0;
            TotalNetRate = 0;
            TotalListRate = 0;
        }
        #endregion


        #region Properties

        #region Double Properties

        public double TotalNetRate
        {
            get
            {
                return _TotalNetRate;
            }
            set
            {
                _TotalNetRate = value;
                OnPropertyChanged("TotalNetRate");
            }
        }

        public double TotalListRate
        {
            get
            {
                return _TotalListRate;
            }
            set
            {
                _TotalListRate = value;
                OnPropertyChanged("TotalListRate");
            }
        }

        #endregion

        #region Int Properties
        public int ProcessedSuccessfulCount
        {
            get
            {
                return _ProcessedSuccessfulCount;
            }
            set
            {
                _ProcessedSuccessfulCount = value;
                // Inside a setter the current method is named set_ followed by the property name,
                // so dropping the first four characters yields the property name:
                // set_ProcessedSuccessfulCount gives ProcessedSuccessfulCount. Renaming the
                // property needs no string change, but each assignment costs a reflection call.
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public int ProcessedErrorCount
        {
            get
            {
                return _ProcessedErrorCount;
            }
            set
            {
                _ProcessedErrorCount = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public int ProcessedNotRatedCount
        {
            get
            {
                return _ProcessedNotRatedCount;
            }
            set
            {
                _ProcessedNotRatedCount = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }
        #endregion

        #region List Properties
        
        /// <summary>
        /// Plain auto-property, so replacing this list raises no notification.
        /// </summary>
        public List<Client.Infrastructure.Events.AdditionalExportField> ImportValuesToExportOrPrint
        { get; set; }
        #endregion

        #region Observable Collection Properties
        public ObservableCollection<PriraVik.Desktop.Rating.Batches.BatchReply> Items
        {
            get
            {
                return _Items;
            }
            set
            {
                _Items = value;
                // Replacing the Items collection notifies; rows added to the existing collection
                // rely on its own change events.
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        #endregion

        #region String Properties
        public string BatchProgressBarMessage
        {
            get
            {
                return _BatchProgressBarMessage;
            }
            set
            {
                _BatchProgressBarMessage = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }
        #endregion

        #region Boolean Properties
        public bool BatchProgressBarVisible
        {
            get
            {
                return _BatchProgressBarVisible;
            }
            set
            {
                _BatchProgressBarVisible = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }
        #endregion

        #region Other
        public int ProcessedItemCount
        {
            get
            {
                return _ProcessedItemCount;
            }
            set
            {
                _ProcessedItemCount = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ObservableCollection<DataGridColumn> Columns
        {
            get
            {
                return _Columns;
            }
            set
            {
                _Columns = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }
        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Re-raises any change inside the column collection as a Columns property change, so a
        /// binding that watches only the property refreshes; it has an effect only while attached
        /// to the collection's CollectionChanged event.
        /// </summary>
        private void _Columns_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.OnPropertyChanged("Columns");
        }

        #endregion

    }     
}
