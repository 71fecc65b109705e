/*
 * Models one package line of a shipment: a quantity of identical parcels with per-parcel and total
 * weight and volume, dimensions, reference, articles, print status and a unique ID. Each value
 * change raises OnPropertyChanged from BaseModel. Paired setters keep the figures consistent:
 * setting Weight or Volume recomputes the total as value times Quantity, setting a total
 * recomputes the per-unit value as total divided by Quantity, and changing Quantity recomputes
 * both totals. Dimensions feed Volume through a change subscription, and the Displayed* strings
 * format values with a unit and parse typed text back. Clear sets defaults and a fresh GUID, and
 * CloneObject copies into a new instance.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.DataHelper;
using Resources = PriraVik.Languages.Resources;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [XmlType(Namespace = "BOPackage")]
    [Serializable()]
    public class Package : BaseModel, ICloneable, IDisposable
    {
        #region Private Variables

        private int _Quantity;
        private List<PELVAVIOArticle> _Articles;
        private string _PackagingDescription;
        private decimal? _Weight;
        private decimal? _Volume;
        private string _Reference;
        private decimal? _TotalWeight;
        private decimal? _TotalVolume;
        private Enums.PrintStatus _PrintStatus;
        private string _UniqueID;
        private string _PackageGroup;
        private string _ConsignmentNumber;
        private Dimension _Dimensions;
        private bool _Consolidated;
        /// <summary>
        /// Cubic centimetres per cubic metre; _Dimensions_PropertyChanged divides the Dimension
        /// volume by it, so 250000 becomes 0.25.
        /// </summary>
        private const int CubicCMinCubicM = 1000000;

        #endregion
        #region Integration

        /// <summary>
        /// Clear sets this to -1; apart from CloneObject copying it, nothing in this class assigns
        /// another value.
        /// </summary>
        [System.ComponentModel.Description("Sequence Number (Package Index)")]
        public int IntegrationPackageSequenceNumber { get; set; }
        #endregion

        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public string ConsignmentNumber
        {
            get { return _ConsignmentNumber; }
            set
            {
                _ConsignmentNumber = value;
                OnPropertyChanged("ConsignmentNumber");
            }
        }
        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public Enums.PrintStatus PrintStatus
        {
            get
            {
                return _PrintStatus;
            }
            set
            {
                _PrintStatus = value;
                OnPropertyChanged("PrintStatus");
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Detaches the handler from the current Dimensions, so that instance stops holding a
        /// reference back to this package and no longer pushes volume changes into it. Nothing else
        /// is released, and setting Dimensions again subscribes afresh.
        /// </summary>
        public void Dispose()
        {
            if (_Dimensions != null) _Dimensions.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_Dimensions_PropertyChanged);
        }

        #endregion

        #region Property: Dimensions
        
        public Dimension Dimensions
        {
            get { return _Dimensions; }
            set
            {
                // Unsubscribing from the old Dimension before replacing it keeps a discarded
                // Dimension from rewriting this package's Volume when it is edited later.
                if (_Dimensions != null) _Dimensions.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_Dimensions_PropertyChanged);
                _Dimensions = value;
                OnPropertyChanged("Dimensions");
                if (value != null)
                {
                    _Dimensions.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_Dimensions_PropertyChanged);
                    // Runs the handler once straight away, with null arguments that it ignores, so
                    // Volume reflects the new dimensions without waiting for the next Dimension
                    // change.
                    _Dimensions_PropertyChanged(null, null);
                }
            }
        }

        private void _Dimensions_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
           // Only a positive Dimension volume is converted. For example, 250000 sets Volume to
           // 0.25, and the Volume setter then also recomputes TotalVolume for the current
           // Quantity.
           if (_Dimensions != null && _Dimensions.Volume.HasValue && _Dimensions.Volume.Value > 0)
            {
                decimal maxVolume = Convert.ToDecimal(_Dimensions.Volume);
                Volume = maxVolume / Convert.ToDecimal(CubicCMinCubicM);
            }
            else
            {
                //Might have been edited to be less (or blank) so don't do anything
            } 
        }

        #endregion

        #region Custom Serialise Functions for Printer Driver
        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public string DimensionString
        {
            get
            {
                return FormatDimensions();
            }
        }

        /// <summary>
        /// Builds length x width x height from the Dimension values using their ToString, e.g. 40,
        /// 30 and 20 give "40 x 30 x 20"; a null Dimensions gives "0 x 0 x 0".
        /// </summary>
        private string FormatDimensions()
        {
            string d = "";
            if (this.Dimensions != null)
            {
                d = this.Dimensions.Length.ToString() + " x ";
                d = d + this.Dimensions.Width.ToString() + " x ";
                d = d + this.Dimensions.Height.ToString();
            }
            else
            {
                d = "0 x 0 x 0";
            }

            return d;
        }
        #endregion #region Custom Serialise Functions for Printer Driver

        #region Property: UniqueID

        /// <summary>
        /// Excluded from XML serialization. The setter is private, so outside code replaces the ID
        /// only through SetID, while Clear and CloneObject assign it internally.
        /// </summary>
        [XmlIgnore]
        public string UniqueID
        {
            get { return _UniqueID; }
            private set
            {
                _UniqueID = value;
                OnPropertyChanged("UniqueID");
            }
        }

        #endregion 

        #region Propery: Consolidated

        [Obsolete()]
        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public bool Consolidated
        {
            get { return _Consolidated; }
            set
            {
                _Consolidated = value;
                OnPropertyChanged("Consolidated");
            }
        }

        #endregion

        #region Constructor

        public Package()
            : base()
        {
            // Clear supplies every default, so a new Package and a cleared one start from the same
            // state.
            Clear();
        }

        #endregion

        #region Clear Method

        /// <summary>
        /// Resets the class to it's default values.
        /// </summary>
        public void Clear()
        {
            // Assigning Dimensions first subscribes to the new Dimension, and its handler may set
            // Volume; Volume is reset to null further down in any case.
            this.Dimensions = new Dimension();
            this.Quantity = 1;
            this.Articles = new List<PELVAVIOArticle>();
            this.PackagingDescription = "";
            // A null Weight or Volume leaves the totals untouched, because the recalculations skip
            // null values; that is why TotalWeight and TotalVolume are also set to null
            // explicitly.
            this.Weight = null;
            this.TotalWeight = null;
            this.Volume = null;
            this.TotalVolume = null;
            this.Reference = "";
            // Every Clear call issues a new GUID, so clearing an existing package also changes its
            // identity.
            this.UniqueID = System.Guid.NewGuid().ToString();
            this.PrintStatus = Enums.PrintStatus.NOT_PRINTED;
            this.PackageGroup = "";
            this.Consolidated = false;
            this.IntegrationPackageSequenceNumber = -1;
        }

        #endregion
        #region Property: TotalVolume
        [System.ComponentModel.Description("Total Volume")]
        public decimal? TotalVolume
        {
            get { return _TotalVolume; }
            // Stores the total first, then derives the per-unit Volume from it. CalculateVolume
            // may set Volume, whose setter calls CalculateTotalVolume; that call writes
            // TotalVolume only if the product differs, which ends the round trip.
            set
            {
                _TotalVolume = value;
                CalculateVolume();
                OnPropertyChanged("TotalVolume");
                OnPropertyChanged("DisplayedTotalVolume");
            }
        }
        #endregion
        #region Property: DisplayedTotalVolume
        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public string DisplayedTotalVolume
        {
            // Shows three decimals plus the localized cubic-metre label, or an empty string for
            // null; the setter strips the label off again through ParseDecimal.
            get { return FormatWeight(TotalVolume, " " + Resources.Resources.CubicMeter); }
            set { TotalVolume = ParseDecimal(value); }
        }
        #endregion
        #region TotalWeight
        [System.ComponentModel.Description("Total Weight")]
        public decimal? TotalWeight
        {
            get { return _TotalWeight; }
            set
            {
                _TotalWeight = value;
                CalculateWeight();
                OnPropertyChanged("TotalWeight");
                OnPropertyChanged("DisplayedTotalWeight");
            }
        }
        #endregion
        #region DisplayedTotalWeight
        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public string DisplayedTotalWeight
        {
            get { return FormatWeight(TotalWeight, " " + Resources.Resources.Kilogram); }
            set { TotalWeight = ParseDecimal(value); }
        }
        /// <summary>
        /// Shared by the weight and volume displays: 2.5 gives "2.500" followed by the ending, with
        /// the decimal separator taken from the current culture. Null gives an empty string, not
        /// "0.000".
        /// </summary>
        private string FormatWeight(decimal? d, string ending)
        {
            if (d.HasValue)
            {
                return d.Value.ToString("0.000") + ending;
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Inverse of FormatWeight: every character other than digits, '.', ',' and '·' is removed
        /// before decimal.TryParse, which reads with the current culture. In a culture whose
        /// decimal separator is '.', "2.500" plus a unit label parses to 2.500. Null or empty text,
        /// unparsable text and zero all yield null, so entering 0 blanks the value rather than
        /// storing 0.
        /// </summary>
        private decimal? ParseDecimal(string value)
        {
            if (string.IsNullOrEmpty(value)) return null;

            string sValue = Regex.Replace(value, "[^0-9.,·]", "");

            decimal d = 0;
            if (decimal.TryParse(sValue, out d))
            {
                if (d > 0)
                    return d;
                else
                    return null;
            }
            else
            {
                return null;
            }
        }
        #endregion
        #region Property: Reference
        [System.ComponentModel.Description("Customer Reference")]
        public string Reference
        {
            get { return _Reference; }
            set
            {
                _Reference = value;
                OnPropertyChanged("Reference");
            }
        }
        #endregion
        #region Volume
        [System.ComponentModel.Description("Volume")]
        public decimal? Volume
        {
            get { return _Volume; }
            set
            {
                // Notifies first, then CalculateTotalVolume multiplies by Quantity; a null Volume
                // leaves TotalVolume as it was.
                _Volume = value;
                OnPropertyChanged("Volume");
                OnPropertyChanged("DisplayedVolume");
                CalculateTotalVolume();
            }
        }
        #endregion
        #region DisplayedVolume
        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public string DisplayedVolume
        {
            get { return FormatWeight(Volume, " " + Resources.Resources.CubicMeter); }
            set { Volume = ParseDecimal(value); }
        }
        #endregion
        #region Property: Weight

        [System.ComponentModel.Description("Weight")]
        public decimal? Weight
        {
            get { return _Weight; }
            set
            {
                _Weight = value;
                OnPropertyChanged("Weight");
                // Here DisplayedWeight is notified only after the total is recomputed. For
                // example, Weight 2.5 with Quantity 4 sets TotalWeight to 10.0.
                CalculateTotalWeight();
                OnPropertyChanged("DisplayedWeight");
            }
        }
        #endregion
        #region DisplayedWeight
        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public string DisplayedWeight
        {
            get { return FormatWeight(Weight, " " + Resources.Resources.Kilogram); }
            set { Weight = ParseDecimal(value); }
        }
        #endregion
        #region Property: DisplayedPackage
        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public string DisplayedPackage
        {
            get
            {
                string d = "";
                // Joins the per-unit weight, the total volume, the dimension text and the
                // reference into one line; an empty weight or volume leaves its slot blank rather
                // than dropping it.
                d = this.DisplayedWeight + ": " + Resources.Resources.Volume + " " + this.DisplayedTotalVolume + " " +
                    Resources.Resources.Dimensions + ": " + FormatDimensions() + " " + Resources.Resources.Reference + ": " +
                    this.Reference;
                return d;
            }
        }
        #endregion
        #region Property: PackageGroup
        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public string PackageGroup
        {
            get { return _PackageGroup; }
            set
            {
                _PackageGroup = value;
                OnPropertyChanged("PackageGroup");
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Multiplies Weight by _Quantity and writes TotalWeight only when the result differs; that
        /// check stops the Weight-to-TotalWeight-to-Weight setter chain from recursing. For
        /// example, Weight 2.5 with Quantity 4 gives 10.0, dividing back gives 2.5 again, and the
        /// chain ends. The product passes through a string and Convert.ToDecimal, both
        /// culture-dependent.
        /// </summary>
        private void CalculateTotalWeight() //qty
        {
            decimal newTotalWeight = 0;
            if (Weight != null)
            {
                string six = string.Format("{0:0.###}", (Weight * _Quantity).ToString());
                newTotalWeight = Convert.ToDecimal(six);

                if (TotalWeight != newTotalWeight)
                {
                    TotalWeight = newTotalWeight;
                }
            }
        }

        /// <summary>
        /// Volume counterpart of CalculateTotalWeight: a null Volume does nothing; otherwise
        /// TotalVolume becomes Volume times _Quantity when that differs from the current total.
        /// </summary>
        private void CalculateTotalVolume()
        {
            decimal newTotalVolume = 0;
            if (Volume != null)
            {
                string six = string.Format("{0:0.###}", (Volume * _Quantity).ToString());
                newTotalVolume = Convert.ToDecimal(six);
                if (TotalVolume != newTotalVolume)
                {
                    TotalVolume = newTotalVolume;
                }
            }
        }

        /// <summary>
        /// Derives the per-unit Volume as TotalVolume divided by _Quantity, e.g. 0.9 over 3 gives
        /// 0.3. A null TotalVolume leaves Volume alone, and _Quantity must be at least 1, which the
        /// Quantity setter enforces.
        /// </summary>
        private void CalculateVolume()
        {
            decimal volume = 0;

            //Update the TotalVolume:qty
            if (TotalVolume != null)
            {
                string seven = string.Format("{0:0.###}", (TotalVolume / _Quantity).ToString());
                volume = Convert.ToDecimal(seven);
                if (Volume != volume)
                {
                    Volume = volume;
                }
            }
        }
        /// <summary>
        /// Weight counterpart of CalculateVolume: TotalWeight 10 with Quantity 4 gives Weight 2.5.
        /// The Weight setter then recomputes a total of 10.0, which equals 10, so the chain stops.
        /// </summary>
        private void CalculateWeight()
        {
            decimal newWeight = 0;
            if (TotalWeight != null)
            {
                string six = string.Format("{0:0.###}", (TotalWeight / _Quantity).ToString());
                newWeight = Convert.ToDecimal(six);
                if (Weight != newWeight)
                {
                    Weight = newWeight;
                }
            }
        }

        #endregion

        #region Property: PackagingDescription

        [System.ComponentModel.Description("Packaging Description")]
        public string PackagingDescription
        {
            get { return _PackagingDescription; }
            set
            {
                _PackagingDescription = value;
                OnPropertyChanged("PackagingDescription");
            }
        }

        /// <summary>
        /// Writes the backing field directly, trims the text and turns null into an empty string;
        /// unlike the PackagingDescription setter, it raises no PropertyChanged.
        /// </summary>
        public void SetPackageDescription(string s)
        {
            _PackagingDescription = (s ?? "").Trim();
        }

        #endregion

        #region Property: Quantity

        [System.ComponentModel.Description("Quantity")]
        public int Quantity
        {
            get { return _Quantity; }
            set
            {
                // Values below 1 are clamped to 1, e.g. 0 or -2 become 1, which also keeps the
                // divisions in CalculateVolume and CalculateWeight away from zero.
                if (value < 1) value = 1;
                _Quantity = value;
                OnPropertyChanged("Quantity");
                // A quantity change rescales the totals from the per-unit values, which are the
                // side kept; for example, Weight 2 with a new Quantity of 3 gives TotalWeight 6.
                CalculateTotalVolume();
                CalculateTotalWeight();
            }
        }

        #endregion

        [System.ComponentModel.Description("NOTIMPORTABLE")]
        public List<PELVAVIOArticle> Articles
        {
            get { return _Articles; }
            set
            {
                _Articles = value;
                OnPropertyChanged("Articles");
            }
        }

        #region ICloneable Members

        public object Clone()
        {
            return CloneObject("");
        }

        #endregion

        [System.ComponentModel.Description("NOTIMPORTABLE")]
        private List<PELVAVIOArticle> ClonedArticiles
        {
            // Builds a new list holding each article's CloneObject copy, so the clone shares no
            // article objects with the source; null Articles give an empty list.
            get
            {
                List<PELVAVIOArticle> t = new List<PELVAVIOArticle>();
                if (Articles != null)
                {
                    foreach (PELVAVIOArticle ta in Articles)
                    {
                        t.Add(ta.CloneObject());
                    }
                }
                return t;
            }
        }

        /// <summary>
        /// Only public way to replace UniqueID, which otherwise keeps the GUID from Clear; it
        /// raises PropertyChanged like the other setters.
        /// </summary>
        public void SetID(string id)
        {
            UniqueID = id;
        }

        /// <summary>
        /// The new Package first gets its own GUID from Clear, then UniqueID is overwritten with
        /// this package's ID. Display strings go through their setters, which reparse them; the
        /// Quantity, totals and per-unit values assigned afterwards, with the setter chains they
        /// trigger, give the final numbers. Dimensions must not be null, because its CloneObject is
        /// called without a check.
        /// </summary>
        public Package CloneObject(string id = "")
        {
            Package t = new Package();
            t.Articles = this.ClonedArticiles;
            t.Dimensions = this.Dimensions.CloneObject();
            t.DisplayedTotalVolume = this.DisplayedTotalVolume;
            t.DisplayedTotalWeight = this.DisplayedTotalWeight;
            t.DisplayedVolume = this.DisplayedVolume;
            t.DisplayedWeight = this.DisplayedWeight;
            t.PackagingDescription = this.PackagingDescription;
            t.Quantity = this.Quantity;
            t.Reference = this.Reference;
            t.TotalVolume = this.TotalVolume;
            t.TotalWeight = this.TotalWeight;
            t.UniqueID = UniqueID;
            t.Volume = this.Volume;
            t.Weight = this.Weight;
            t.PackageGroup = this.PackageGroup;
            // Round-trips the status through its name, which yields the same enum value.
            t.PrintStatus = (Enums.PrintStatus)Enum.Parse(typeof(Enums.PrintStatus), this.PrintStatus.ToString());
            t.ConsignmentNumber = this.ConsignmentNumber;
            t.Consolidated = this.Consolidated;
            t.IntegrationPackageSequenceNumber = this.IntegrationPackageSequenceNumber;
            return t;
        }
    }
}
