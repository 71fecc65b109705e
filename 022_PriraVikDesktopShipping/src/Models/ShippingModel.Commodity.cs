/*
 * Presentation model for one commodity line of a shipment. Every property setter raises a change
 * notification, and the class converts to and from two business-object shapes. Unit value is
 * linked to total value, and item weight to total weight, through SetValues: setting a per-unit
 * figure recomputes its total from the unit count, setting a total recomputes the per-unit figure,
 * and changing the count recomputes the totals that have a per-unit figure. Numeric setters store
 * null as 0, and SetValues raises a zero count to 1, so a fresh object ends with one unit and zero
 * amounts. The constructors copy a business object in, GetItem and GetDatabaseItem copy it back
 * out, and Validate reports missing required fields as one message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// Encapsulate the properties associated with the commodity ship detail.
    /// </summary>
    public class Commodity : PriraVik.BusinessObjects.Shipping.BaseModel
    {
        private string _ID;
        private string _Description;
        private decimal? _NumberOfUnits;
        private PriraVik.BusinessObjects.Shipping.CurrencyOptions _Currency;
        private decimal? _UnitValue;
        private decimal? _ItemWeight;
        private PriraVik.BusinessObjects.Shipping.WeightType _WeightUnits;
        private string _PartNumber;
        private string _HarmonizedCode;
        private string _MarksAndNumbers;
        private PriraVik.BusinessObjects.Shipping.UnitOfMeasure _UnitOfMeasure;
        private DateTime? _ExportLicenseDate;
        private string _SmartPostURL;
        private string _ExportLicenseNumber;
        private PriraVik.BusinessObjects.Country _Country;
        /// <summary>
        /// Totals are stored next to the per-unit fields rather than computed on read. SetValues
        /// writes whichever side was not just set straight into these fields, so the setters do not
        /// call each other in a loop.
        /// </summary>
        private decimal? _TotalValue;
        private decimal? _TotalWeight;

        #region Properties

        public PriraVik.BusinessObjects.Country Country
        {
            get { return _Country; }
            set
            {
                _Country = value;
                this.OnPropertyChanged("Country");
            }
        }
        /// <summary>
        /// Picks the list entry whose Code equals code only when exactly one entry matches.
        /// Otherwise it falls back to a single "US" entry. With a null or empty list, or no unique
        /// match of either kind, Country keeps its current value. For example, code "CA" with two
        /// "CA" entries and one "US" entry selects the "US" entry.
        /// </summary>
        private void SetCountry(string code, List<PriraVik.BusinessObjects.Country> _Countries)
        {
            if (_Countries == null) return;
            if (_Countries.Count == 0) return;
            if (_Countries.Count(k => k.Code == code) == 1) Country = _Countries.Single(k => k.Code == code);
            else if (_Countries.Count( k=> k.Code == "US") == 1) Country = _Countries.Single( k=> k.Code == "US");
        }

        public string ID
        {
            get { return _ID; }
            set 
            {
                _ID = value;
                this.OnPropertyChanged("ID"); 
            }
        }

        public string Description
        {
            get { return _Description; }
            set 
            { 
                _Description = value;
                this.OnPropertyChanged("Description");
            }
        }

        public decimal? NumberOfUnits
        {
            get { return _NumberOfUnits; }
            set 
            {
                // A cleared count is stored as 0. The recalculations below then keep the unit
                // value and item weight and rebuild both totals, and if either one runs, SetValues
                // replaces the 0 with 1. Example: with unit value 2.50 and item weight 3, setting
                // the count to 4 gives total value 10 and total weight 12.
                if (!value.HasValue) value = 0;
                _NumberOfUnits = value;
                this.OnPropertyChanged("NumberOfUnits");
                if( UnitValue.HasValue ) SetValues( UnitValue.Value, FieldSetTypes.UnitValue );
                if (ItemWeight.HasValue) SetValues(ItemWeight.Value, FieldSetTypes.Weight);
            }
        }

        public decimal? UnitValue
        {
            get { return _UnitValue; }
            set 
            { 
                // A null is stored as 0. The total value then becomes unit value times the count:
                // 2.50 with 4 units gives 10.
                if (!value.HasValue) value = 0;
                _UnitValue = value;
                this.OnPropertyChanged("UnitValue");
                if (value.HasValue) SetValues( UnitValue.Value, FieldSetTypes.UnitValue );
            }
        }

        public decimal? TotalValue
        {
            get { return _TotalValue; }
            set
            {
                // The total is divided back over the count, so 20 over 4 units gives a unit value
                // of 5. The count itself changes only when it is 0; it then becomes 1, and the
                // unit value equals the total.
                if (!value.HasValue) value = 0;
                _TotalValue = value;
                this.OnPropertyChanged("TotalValue");
                if (value.HasValue) SetValues( TotalValue.Value, FieldSetTypes.TotalValue );
            }
        }

        public PriraVik.BusinessObjects.Shipping.CurrencyOptions Currency
        {
            get { return _Currency; }
            set 
            {
                _Currency = value;
                this.OnPropertyChanged("Currency");
            }
        }

        public decimal? ItemWeight
        {
            get { return _ItemWeight; }
            set 
            { 
                // Same pairing as UnitValue, applied to weight: TotalWeight becomes item weight
                // times the count.
                if (!value.HasValue) value = 0;
                _ItemWeight = value;
                this.OnPropertyChanged("ItemWeight");
                SetValues( value.Value, FieldSetTypes.Weight );
            }
        }

        public decimal? TotalWeight
        {
            get { return _TotalWeight; }
            set
            {
                // ItemWeight becomes total weight divided by the count, so 12 over 4 units gives
                // 3.
                if (!value.HasValue) value = 0;
                _TotalWeight = value;
                this.OnPropertyChanged("TotalWeight");
                SetValues( value.Value, FieldSetTypes.TotalWeight );
            }
        }

        public PriraVik.BusinessObjects.Shipping.WeightType WeightUnits
        {
            get { return _WeightUnits; }
            set 
            {
                _WeightUnits = value;
                this.OnPropertyChanged("WeightUnits");
            }
        }

        public string HarmonizedCode
        {
            get { return _HarmonizedCode; }
            set 
            {
                _HarmonizedCode = value;
                this.OnPropertyChanged("HarmonizedCode");
            }
        }

        public string PartNumber
        {
            get { return _PartNumber; }
            set
            {
                _PartNumber = value;
                this.OnPropertyChanged("PartNumber");
            }
        }

        public string MarksAndNumbers
        {
            get { return _MarksAndNumbers; }
            set 
            { 
                _MarksAndNumbers = value;
                this.OnPropertyChanged("MarksAndNumbers");
            }
        }

        public string ExportLicenseNumber
        {
            get { return _ExportLicenseNumber; }
            set
            {
                _ExportLicenseNumber = value;
                this.OnPropertyChanged("ExportLicenseNumber");
            }
        }

        public DateTime? ExportLicenseDate
        {
            get { return _ExportLicenseDate; }
            set 
            {
                _ExportLicenseDate = value;
                this.OnPropertyChanged("ExportLicenseDate");
            }
        }

        public PriraVik.BusinessObjects.Shipping.UnitOfMeasure UnitOfMeasure
        {
            get { return _UnitOfMeasure; }
            set 
            {
                _UnitOfMeasure = value;
                this.OnPropertyChanged("UnitOfMeasure");
            }
        }

        public string SmartPostURL
        {
            get { return _SmartPostURL; }
            set 
            { 
                _SmartPostURL = value;
                this.OnPropertyChanged("SmartPostURL");
            }
        }
        #endregion

        #region Constructors

        public Commodity()
        {
            // These assignments go through the setters, so their order matters. NumberOfUnits is
            // set while UnitValue and ItemWeight are still null, so it stores 0 without any
            // recalculation. The later UnitValue, TotalValue and ItemWeight assignments each call
            // SetValues, which raises the count to 1 and leaves every amount and weight at 0,
            // TotalWeight included.
            ID = "";
            Description = "";
            NumberOfUnits = null;
            Currency = BusinessObjects.Shipping.CurrencyOptions.USD;
            UnitValue = null;
            TotalValue = null;
            ItemWeight = null;
            WeightUnits = BusinessObjects.Shipping.WeightType.LB;
            Country = new PriraVik.BusinessObjects.Country("US", "United States", true);
            PartNumber = "";
            HarmonizedCode = "";
            MarksAndNumbers = "";
            UnitOfMeasure = PriraVik.BusinessObjects.Shipping.UnitOfMeasure.NONE;
            ExportLicenseDate = null;
            SmartPostURL = "";
            ExportLicenseNumber = "";
        }

        /// <summary>
        /// Constructs a presentation model from a business object.
        /// </summary>
        public Commodity(PriraVik.BusinessObjects.Commodity c, List<PriraVik.BusinessObjects.Country> _Countries)
        {
            this.ID = c.ID;
            this.Description = c.Description;
            this.MarksAndNumbers = c.MarksAndNumbers;
            this.PartNumber = c.PartNumber;
            this.SmartPostURL = c.SmartPostDescriptiveURL;
            this.HarmonizedCode = c.HarmonizedCode;

            // An expiry date is kept only if it is later than this moment one day ago. An older or
            // missing date leaves ExportLicenseDate null, and then neither conversion method
            // writes an expiry date.
            if (c.ExportLicenseInfo.ExpireDate != null && c.ExportLicenseInfo.ExpireDate > DateTime.Now.AddDays(-1))
                this.ExportLicenseDate = c.ExportLicenseInfo.ExpireDate;
            else
                this.ExportLicenseDate = null;


            this.ExportLicenseNumber = c.ExportLicenseInfo.LicenseNumber;

            // Country is not set before this call in this constructor, so with no match and no
            // "US" entry it stays null, and GetItem and GetDatabaseItem then write no country
            // code.
            SetCountry( c.CountryOfManufacture, _Countries);

            PriraVik.BusinessObjects.Shipping.UnitOfMeasure uom = PriraVik.BusinessObjects.Shipping.UnitOfMeasure.NONE;
            // The unit of measure is matched by member name between the two enum types, not by
            // numeric value.
            Enum.TryParse(PriraVik.BusinessObjects.EnumNames.MemberName(c.UnitsOfMeasure), out uom);
            this.UnitOfMeasure = uom; 
            // The count is assigned before UnitValue and ItemWeight so that their setters compute
            // the totals with the real count. For example, 3 units, unit value 4 and item weight 2
            // give total value 12 and total weight 6. A count of 0 becomes 1 during the first of
            // those recalculations.
            this.NumberOfUnits = Convert.ToDecimal(c.NumberOfUnits);
            this.UnitValue = c.UnitValue.Amount;  
            this.ItemWeight = Convert.ToDecimal(c.ItemWeight.Weight); 

        }
        private enum FieldSetTypes { Weight, TotalWeight, UnitValue, TotalValue };
        /// <summary>
        /// Recomputes the partner of the field just set by dividing or multiplying by the count d.
        /// It writes backing fields directly, so no setter runs again. A null or zero count is
        /// first replaced with 1, which keeps the divisions below from dividing by zero.
        /// </summary>
        private void SetValues( decimal value, FieldSetTypes field )
        {
            Int32 _count = 1;
            decimal d = 1;
            if (NumberOfUnits == null || NumberOfUnits == 0)
            {
                _NumberOfUnits = _count;
                OnPropertyChanged("NumberOfUnits");
            }
            else
                d = NumberOfUnits.Value;

            // TotalValue and TotalWeight divide to get per-unit figures; UnitValue and Weight
            // multiply to get totals. With d = 4, a total value of 10 gives a unit value of 2.5,
            // and a unit value of 2.5 gives a total of 10.
            switch(field)
            {
                case FieldSetTypes.TotalValue:
                    _UnitValue = TotalValue == null ? (decimal?)null : TotalValue.Value / d; break;
                case FieldSetTypes.TotalWeight:
                    _ItemWeight = TotalWeight == null ? (decimal?)null : TotalWeight.Value / d; break;
                case FieldSetTypes.UnitValue:
                    _TotalValue = _UnitValue == null ? (decimal?)null : _UnitValue.Value * d; break;
                case FieldSetTypes.Weight:
                    _TotalWeight = _ItemWeight == null ? (decimal?)null : _ItemWeight.Value * d; break;
            }

            // All four notifications are raised whichever field changed, so bound views refresh
            // both the per-unit and the total side.
            OnPropertyChanged("UnitValue");
            OnPropertyChanged("ItemWeight");
            OnPropertyChanged("TotalWeight");
            OnPropertyChanged("TotalValue");
        }

        /// <summary>
        /// Constructs a presentation model from a shipping business object.
        /// </summary>
        public Commodity(PriraVik.BusinessObjects.Shipping.Commodity c, List<PriraVik.BusinessObjects.Country> _Countries)
        {
            // Unlike the other constructor, this one copies no SmartPost URL, so SmartPostURL
            // stays null.
            this.ID = c.ID;
            this.Description = c.Description;
            this.MarksAndNumbers = c.MarksAndNumbers;
            this.PartNumber = c.PartNumber;
            this.HarmonizedCode = c.HarmonizedCode;

            // Same expiry rule as the other constructor, here reading the expiry directly from the
            // shipping object.
            if (c.ExportLicenseExpireDate != null && c.ExportLicenseExpireDate > DateTime.Now.AddDays(-1) )
                this.ExportLicenseDate = (DateTime)c.ExportLicenseExpireDate;
            else
                this.ExportLicenseDate = null;


            this.ExportLicenseNumber = c.ExportLicenseNumber;

            SetCountry(c.CountryOfManufacture, _Countries);

            PriraVik.BusinessObjects.Shipping.UnitOfMeasure uom = PriraVik.BusinessObjects.Shipping.UnitOfMeasure.NONE;
            // ToString gives the member name, or the number for a value that has no name, and that
            // text is parsed into the shipping enum.
            Enum.TryParse(c.UnitsOfMeasure.ToString(), out uom);
            this.UnitOfMeasure = uom; 
            this.NumberOfUnits = Convert.ToDecimal(c.NumberOfUnits);
            this.UnitValue = c.UnitValue.Amount; 
            this.ItemWeight = Convert.ToDecimal(c.ItemWeight.Weight); 
        }


        /// <summary>
        /// Puts the presentation model in business object form.
        /// </summary>
        public PriraVik.BusinessObjects.Shipping.Commodity GetItem()
        {
            PriraVik.BusinessObjects.Shipping.Commodity s = new PriraVik.BusinessObjects.Shipping.Commodity();

            // A null Country is written as a null code.
            s.CountryOfManufacture = Country == null ? null : Country.Code;

            // CustomsValue takes the total value, not the unit value. The Money and Weights
            // objects are always created, and they get amounts only when the values are present.
            s.CustomsValue = new PriraVik.BusinessObjects.Shipping.Money();
            if (TotalValue.HasValue)
                s.CustomsValue.Amount = TotalValue.Value;
            s.Description = Description;

            if (ExportLicenseDate.HasValue)
                s.ExportLicenseExpireDate = Convert.ToDateTime(ExportLicenseDate.Value);

            s.ExportLicenseNumber = ExportLicenseNumber;
            s.HarmonizedCode = HarmonizedCode;
            s.ID = ID;

            s.ItemWeight = new PriraVik.BusinessObjects.Shipping.Weights();
            if( ItemWeight.HasValue)
                s.ItemWeight.Weight = (double)ItemWeight.Value;

            s.MarksAndNumbers = MarksAndNumbers;

            // A missing count is written as 0.
            if( NumberOfUnits.HasValue)
                s.NumberOfUnits = Convert.ToDouble(NumberOfUnits.Value);
            else s.NumberOfUnits = 0;
                  
            s.PartNumber = PartNumber;

            // The target uses the same shipping enum type, so the unit of measure is assigned
            // without conversion.
            s.UnitsOfMeasure = UnitOfMeasure;

            s.UnitValue = new PriraVik.BusinessObjects.Shipping.Money();
            if(UnitValue.HasValue)
                s.UnitValue.Amount = UnitValue.Value;

            return s;
        }

        /// <summary>
        /// Puts the presentation model in database business object form.
        /// </summary>
        public PriraVik.BusinessObjects.Commodity GetDatabaseItem()
        {
            // Mirrors GetItem for the database shape. That shape nests the license in an
            // ExportLicense object and also carries SmartPostURL.
            PriraVik.BusinessObjects.Commodity s = new PriraVik.BusinessObjects.Commodity();

            s.CountryOfManufacture = Country == null ? null : Country.Code;

            s.CustomsValue = new PriraVik.BusinessObjects.Money();            
            if(TotalValue.HasValue)
                s.CustomsValue.Amount = TotalValue.Value;
            
            s.Description = Description;

            // The license object is always created. Its expiry is set only when a date is present,
            // while the license number is always copied.
            s.ExportLicenseInfo = new PriraVik.BusinessObjects.ExportLicense();
            if(ExportLicenseDate.HasValue)
                s.ExportLicenseInfo.ExpireDate = Convert.ToDateTime(ExportLicenseDate.Value);
            s.ExportLicenseInfo.LicenseNumber = ExportLicenseNumber;
            
            s.HarmonizedCode = HarmonizedCode;
            s.ID = ID;

            s.ItemWeight = new PriraVik.BusinessObjects.Weights();

            if (ItemWeight.HasValue)
                s.ItemWeight.Weight =  (double)ItemWeight.Value;

            s.MarksAndNumbers = MarksAndNumbers;

            if( NumberOfUnits.HasValue)
                s.NumberOfUnits = Convert.ToDouble(NumberOfUnits.Value);
            else s.NumberOfUnits = 0;
            
            s.PartNumber = PartNumber;

            s.SmartPostDescriptiveURL = SmartPostURL;

            // Converted by member name into the database enum type, the reverse of the first
            // constructor's conversion.
            PriraVik.BusinessObjects.Enums.UnitOfMeasure uom = PriraVik.BusinessObjects.Enums.UnitOfMeasure.NONE;
            Enum.TryParse(UnitOfMeasure.ToString(), out uom);            
            s.UnitsOfMeasure = uom;

            s.UnitValue = new PriraVik.BusinessObjects.Money();
            if (UnitValue.HasValue)
                s.UnitValue.Amount = UnitValue.Value;

            return s;
        }
        #endregion

        #region Validation
        /// <summary>
        /// Validates the commodity fields and converts any error messages
        /// to a concatenated string.
        /// </summary>
        public string Validate()
        {
            // Returns an empty string when nothing is missing. Otherwise it returns the header
            // followed by one field name per line, with the final newline trimmed. Example: a
            // blank description and no unit of measure give the header, then "Description" and
            // "Unit Of Measure" on separate lines.
            string header = "The following Commodity fields are required:\n";
            string msg = "";
            if ( Description == null || Description.Trim() == "")
                msg += "Description\n";
            if ( UnitOfMeasure == BusinessObjects.Shipping.UnitOfMeasure.NONE)
                msg += "Unit Of Measure\n";
            // A unit value below 0.000001 counts as missing, so the 0 that the setters store in
            // place of null fails here.
            if (!UnitValue.HasValue ||  UnitValue.Value < 0.000001M)
            {
                msg += "Unit Value\n"; 
            }
            if (Country == null || Country.Code == "")
                msg += "Country/Terr Of Manuf\n";
            if( msg != "")
                msg = header + msg;
            return msg.Trim();
        }
        #endregion
    }
}
