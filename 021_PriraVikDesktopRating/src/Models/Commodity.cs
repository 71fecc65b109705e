/*
 * Models one commodity line for a rating screen as a bindable object, converts it to and from a
 * shipping commodity and a database commodity, and keeps per-unit and total figures in step. Every
 * setter stores its value and raises a change notice through OnPropertyChanged. The count, unit
 * value, total value, item weight and total weight setters turn null into zero and then call
 * SetValues, which derives the paired figure from NumberOfUnits. Both converting constructors
 * assign NumberOfUnits before UnitValue and ItemWeight, so the totals are computed against the
 * source count. GetItem and GetDatabaseItem map the figures back, and Validate reports missing
 * entries as text.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Desktop.Rating.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.Rating.Models
{

    public class Commodity : BaseModel
    {
        private string _ID;
        private string _Description;
        private decimal? _NumberOfUnits = null;
        private CurrencyOptions _Currency;
        private decimal? _UnitValue;
        private decimal? _ItemWeight;
        private WeightType _WeightUnits;
        private string _PartNumber;
        private string _HarmonizedCode;
        private string _MarksAndNumbers;
        private UnitOfMeasure _UnitOfMeasure;
        private DateTime? _ExportLicenseDate;

        private string _ExportLicenseNumber;
        private Country _Country;
        private decimal? _TotalValue;
        private decimal? _TotalWeight;

        public Country Country
        {
            get { return _Country; }
            set
            {
                _Country = value;
                OnPropertyChanged("Country");
            }
        }

        /// <summary>
        /// Picks Country from the supplied list. A code that matches exactly one entry wins;
        /// otherwise a single "US" entry is used. If the list is null or empty, or neither lookup
        /// finds exactly one entry, Country is left unchanged, which is null when called from a
        /// converting constructor.
        /// </summary>
        private void SetCountry(string code, List<Country> _Countries)
        {
            if (_Countries == null)
                return;

            if (_Countries.Count == 0)
                return;

            // Requiring a count of exactly one treats duplicate codes as no match, so the Single
            // call below cannot throw.
            if (_Countries.Count(k => k.Code == code) == 1)
            {
                this.Country = _Countries.Single(k => k.Code == code);
                return;
            }

            if (_Countries.Count(k => k.Code == "US") == 1)
            {
                this.Country = _Countries.Single(k => k.Code == "US");
                return;
            }
        }

        public string ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }

        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }
        /// <summary>
        /// Null becomes 0, and then both totals are rederived from the unchanged per-unit figures.
        /// Example: with UnitValue 2.50 and ItemWeight 1.2, setting 3 units gives TotalValue 7.50
        /// and TotalWeight 3.6. A count of 0 lasts only until SetValues runs, which rewrites it to
        /// 1.
        /// </summary>
        public decimal? NumberOfUnits
        {
            get { return _NumberOfUnits; }
            set
            {
                if (!value.HasValue)
                {
                    decimal y = 0; value = y;
                }

                _NumberOfUnits = value;
                OnPropertyChanged("NumberOfUnits");

                // Before UnitValue and ItemWeight are first assigned, both are still null, so a
                // count set that early triggers no recomputation.
                if (UnitValue.HasValue)
                    SetValues(UnitValue.Value, FieldSetTypes.UnitValue);

                if (ItemWeight.HasValue)
                    SetValues(ItemWeight.Value, FieldSetTypes.Weight);
            }
        }
        /// <summary>
        /// Null becomes 0, so the HasValue test below always passes, and TotalValue is recomputed
        /// as UnitValue times the count.
        /// </summary>
        public decimal? UnitValue
        {
            get { return _UnitValue; }
            set
            {
                if (!value.HasValue)
                {
                    decimal y = 0; value = y;
                }
                _UnitValue = value;
                OnPropertyChanged("UnitValue");

                if (value.HasValue)
                    SetValues(UnitValue.Value, FieldSetTypes.UnitValue);
            }
        }
        /// <summary>
        /// Setting the total derives the unit value from it. Example: TotalValue 10 with 4 units
        /// gives UnitValue 2.5. The per-unit figure is stored unrounded.
        /// </summary>
        public decimal? TotalValue
        {
            get { return _TotalValue; }
            set
            {
                if (!value.HasValue)
                {
                    decimal y = 0; value = y;
                }

                _TotalValue = value;
                OnPropertyChanged("TotalValue");

                if (value.HasValue)
                    SetValues(TotalValue.Value, FieldSetTypes.TotalValue);
            }
        }
        public CurrencyOptions Currency
        {
            get { return _Currency; }
            set
            {
                _Currency = value;
                OnPropertyChanged("Currency");
            }
        }
        /// <summary>
        /// Null becomes 0, and TotalWeight is then recomputed as ItemWeight times the count.
        /// </summary>
        public decimal? ItemWeight
        {
            get { return _ItemWeight; }
            set
            {
                if (!value.HasValue)
                {
                    decimal y = 0; value = y;
                }

                _ItemWeight = value;
                OnPropertyChanged("ItemWeight");
                SetValues(value.Value, FieldSetTypes.Weight);
            }
        }
        /// <summary>
        /// Setting the total weight derives the per-item weight. Example: TotalWeight 12 with 3
        /// units gives ItemWeight 4.
        /// </summary>
        public decimal? TotalWeight
        {
            get { return _TotalWeight; }
            set
            {
                if (!value.HasValue)
                {
                    decimal y = 0; value = y;
                }
                _TotalWeight = value;
                OnPropertyChanged("TotalWeight");
                SetValues(value.Value, FieldSetTypes.TotalWeight);
            }
        }
        public WeightType WeightUnits
        {
            get { return _WeightUnits; }
            set
            {
                _WeightUnits = value;
                OnPropertyChanged("WeightUnits");
            }
        }
        public string HarmonizedCode
        {
            get { return _HarmonizedCode; }
            set
            {
                _HarmonizedCode = value;
                OnPropertyChanged("HarmonizedCode");
            }
        }
        public string PartNumber
        {
            get { return _PartNumber; }
            set
            {
                _PartNumber = value;
                OnPropertyChanged("PartNumber");
            }
        }
        public string MarksAndNumbers
        {
            get { return _MarksAndNumbers; }
            set
            {
                _MarksAndNumbers = value;
                OnPropertyChanged("MarksAndNumbers");
            }
        }
        public string ExportLicenseNumber
        {
            get { return _ExportLicenseNumber; }
            set
            {
                _ExportLicenseNumber = value;
                OnPropertyChanged("ExportLicenseNumber");
            }
        }
        public DateTime? ExportLicenseDate
        {
            get { return _ExportLicenseDate; }
            set
            {
                _ExportLicenseDate = value;
                OnPropertyChanged("ExportLicenseDate");
            }
        }
        public UnitOfMeasure UnitOfMeasure
        {
            get { return _UnitOfMeasure; }
            set
            {
                _UnitOfMeasure = value;
                OnPropertyChanged("UnitOfMeasure");
            }
        }

        /// <summary>
        /// Trace of the order: NumberOfUnits becomes 0 with nothing to recompute. UnitValue then
        /// becomes 0, and SetValues raises the count to 1 and sets TotalValue to 0. TotalValue and
        /// ItemWeight then settle the remaining figures at 0, so a new commodity has one unit and
        /// all-zero values.
        /// </summary>
        public Commodity()
        {
            this.ID = "";
            this.Description = "";
            this.NumberOfUnits = null;
            this.Currency = CurrencyOptions.USD;
            this.UnitValue = null;
            this.TotalValue = null;
            this.ItemWeight = null;
            this.WeightUnits = 0;
            // The default country is built here, not taken from a country list.
            this.Country = new Country("US", "United States", true);
            this.PartNumber = "";
            this.HarmonizedCode = "";
            this.MarksAndNumbers = "";
            this.UnitOfMeasure = UnitOfMeasure.NONE;
            this.ExportLicenseDate = null;
            this.ExportLicenseNumber = "";
        }

        /// <summary>
        /// Copies a database commodity. Text fields come first, then the license, country and unit
        /// of measure, and the numeric figures last in a fixed order.
        /// </summary>
        public Commodity(BusinessObjects.Commodity c, List<Country> _Countries)
        {
            this.ID = c.ID;
            this.Description = c.Description;
            this.MarksAndNumbers = c.MarksAndNumbers;
            this.PartNumber = c.PartNumber;
            this.HarmonizedCode = c.HarmonizedCode;

            // Keeps the expiry only if it is later than this moment one day ago. Example: at 10:00
            // today, an expiry at 00:00 today is kept and one at 00:00 yesterday becomes null.
            if (c.ExportLicenseInfo.ExpireDate != null && c.ExportLicenseInfo.ExpireDate.Value > DateTime.Now.AddDays(-1))
                this.ExportLicenseDate = c.ExportLicenseInfo.ExpireDate;
            else
                this.ExportLicenseDate = null;

            this.ExportLicenseNumber = c.ExportLicenseInfo.LicenseNumber;

            SetCountry(c.CountryOfManufacture, _Countries);

            UnitOfMeasure unitOfMeasure = UnitOfMeasure.NONE;
            // Maps the unit of measure by member name. TryParse always writes its out argument, so
            // a name that does not parse leaves the enum's zero value, not the NONE set just
            // above.
            Enum.TryParse(c.UnitsOfMeasure.MemberName(), out unitOfMeasure);
            UnitOfMeasure = unitOfMeasure;

            // The count must be assigned before UnitValue and ItemWeight, whose setters multiply
            // by it. Example: 4 units at 2.50 gives TotalValue 10. A source count of 0 is raised
            // to 1 when UnitValue is assigned.
            this.NumberOfUnits = Convert.ToDecimal(c.NumberOfUnits);

            this.UnitValue = c.UnitValue.Amount;
            this.ItemWeight = Convert.ToDecimal(c.ItemWeight.Weight);
        }

        /// <summary>
        /// Names which side of a per-unit/total pair was just set, so SetValues knows which partner
        /// to derive.
        /// </summary>
        private enum FieldSetTypes { Weight, TotalWeight, UnitValue, TotalValue }

        /// <summary>
        /// Derives the partner of the named field from the count. It writes only backing fields, so
        /// no setter runs again and the setters cannot recurse into each other. It then raises
        /// change notices for all four figures so bound views refresh whichever one changed.
        /// </summary>
        private void SetValues(decimal value, FieldSetTypes field)
        {
            int default_unit = 1;
            decimal convert = 1M;

            // A missing or zero count is stored as 1 directly in the field, bypassing the
            // NumberOfUnits setter. The divisor is therefore never zero, so the divisions below
            // cannot throw.
            if (NumberOfUnits == null || NumberOfUnits == 0)
            {
                _NumberOfUnits = default_unit;
                OnPropertyChanged("NumberOfUnits");
            }
            else
                convert = NumberOfUnits.Value;

            switch (field)
            {
                case FieldSetTypes.TotalValue:
                    this._UnitValue = (TotalValue / convert);
                    break;
                case FieldSetTypes.TotalWeight:
                    this._ItemWeight = (TotalWeight / convert);
                    break;
                case FieldSetTypes.UnitValue:
                    this._TotalValue = (_UnitValue * convert);
                    break;
                case FieldSetTypes.Weight:
                    this._TotalWeight = (_ItemWeight * convert);
                    break;
            }

            OnPropertyChanged("UnitValue");
            OnPropertyChanged("ItemWeight");
            OnPropertyChanged("TotalWeight");
            OnPropertyChanged("TotalValue");
        }

        /// <summary>
        /// Copies a shipping commodity the same way as the database constructor, but reads the
        /// export license from flat fields and maps the unit of measure through ToString.
        /// </summary>
        public Commodity(BusinessObjects.Shipping.Commodity c, List<Country> _Countries)
        {
            this.ID = c.ID;
            this.Description = c.Description;
            this.MarksAndNumbers = c.MarksAndNumbers;
            this.PartNumber = c.PartNumber;
            this.HarmonizedCode = c.HarmonizedCode;

            if (c.ExportLicenseExpireDate != null && c.ExportLicenseExpireDate.Value > DateTime.Now.AddDays(-1))
                this.ExportLicenseDate = c.ExportLicenseExpireDate;
            else
                this.ExportLicenseDate = null;

            this.ExportLicenseNumber = c.ExportLicenseNumber;

            SetCountry(c.CountryOfManufacture, _Countries);

            UnitOfMeasure unitOfMeasure = UnitOfMeasure.NONE;
            Enum.TryParse(c.UnitsOfMeasure.ToString(), out unitOfMeasure);
            UnitOfMeasure = unitOfMeasure;

            this.NumberOfUnits = Convert.ToDecimal(c.NumberOfUnits);

            this.UnitValue = c.UnitValue.Amount;
            this.ItemWeight = Convert.ToDecimal(c.ItemWeight.Weight);
        }

        /// <summary>
        /// Builds a shipping commodity from the current values. It reads Country.Code directly, so
        /// Country must not be null.
        /// </summary>
        public BusinessObjects.Shipping.Commodity GetItem()
        {
            var c = new BusinessObjects.Shipping.Commodity();
            c.CountryOfManufacture = this.Country.Code;
            c.CustomsValue = new BusinessObjects.Shipping.Money();
            // The customs value carries the total, which is the unit value times the count, not
            // the unit value itself.
            if (TotalValue != null)
                c.CustomsValue.Amount = TotalValue.Value;

            c.Description = this.Description;

            // Without a license date, the expiry is left at whatever the new shipping commodity
            // starts with.
            if (this.ExportLicenseDate != null)
                c.ExportLicenseExpireDate = this.ExportLicenseDate.Value;

            c.ExportLicenseNumber = this.ExportLicenseNumber;
            c.HarmonizedCode = this.HarmonizedCode;
            c.ID = this.ID;

            c.ItemWeight = new BusinessObjects.Shipping.Weights();
            if (this.ItemWeight != null)
                c.ItemWeight.Weight = System.Convert.ToDouble(this.ItemWeight.Value);

            c.MarksAndNumbers = this.MarksAndNumbers;

            // A null count is sent as 0.
            if (this.NumberOfUnits.HasValue)
                c.NumberOfUnits = Convert.ToDouble(this.NumberOfUnits.Value);
            else
                c.NumberOfUnits = 0;

            c.PartNumber = this.PartNumber;
            // Both sides use the shipping UnitOfMeasure, so the value passes through without
            // conversion.
            c.UnitsOfMeasure = this.UnitOfMeasure;

            c.UnitValue = new BusinessObjects.Shipping.Money();
            if (this.UnitValue != null)
                c.UnitValue.Amount = this.UnitValue.Value;

            return c;
        }

        /// <summary>
        /// Builds a database commodity with the same mapping as GetItem, but places the license
        /// fields in a nested ExportLicense object.
        /// </summary>
        public BusinessObjects.Commodity GetDatabaseItem()
        {
            BusinessObjects.Commodity c = new PriraVik.BusinessObjects.Commodity();
            c.CountryOfManufacture = this.Country.Code;
            c.CustomsValue = new PriraVik.BusinessObjects.Money();
            if (TotalValue != null)
                c.CustomsValue.Amount = TotalValue.Value;

            c.Description = this.Description;

            c.ExportLicenseInfo = new PriraVik.BusinessObjects.ExportLicense();
            if (this.ExportLicenseDate != null)
                c.ExportLicenseInfo.ExpireDate = this.ExportLicenseDate.Value;

            c.ExportLicenseInfo.LicenseNumber = this.ExportLicenseNumber;
            c.HarmonizedCode = this.HarmonizedCode;
            c.ID = this.ID;

            c.ItemWeight = new BusinessObjects.Weights();
            if (this.ItemWeight != null)
                c.ItemWeight.Weight = System.Convert.ToDouble(this.ItemWeight.Value);

            c.MarksAndNumbers = this.MarksAndNumbers;

            if (this.NumberOfUnits.HasValue)
                c.NumberOfUnits = Convert.ToDouble(this.NumberOfUnits.Value);
            else
                c.NumberOfUnits = 0;

            c.PartNumber = this.PartNumber;

            // Converts by name into the database enum. A name missing from that enum leaves its
            // zero value, because TryParse overwrites the NOT_APPLICABLE start value.
            BusinessObjects.Enums.UnitOfMeasure uom = BusinessObjects.Enums.UnitOfMeasure.NOT_APPLICABLE;
            Enum.TryParse(this.UnitOfMeasure.ToString(), out uom);
            c.UnitsOfMeasure = uom;

            c.UnitValue = new BusinessObjects.Money();
            if (this.UnitValue != null)
                c.UnitValue.Amount = this.UnitValue.Value;

            return c;
        }

        /// <summary>
        /// Returns an empty string when every check passes; otherwise it returns one message line
        /// per failed check, each ending in "\n". A unit value below 0.000001 fails, so the default
        /// of 0 is rejected.
        /// </summary>
        public string Validate()
        {
            string result = "";

            if (this.Country == null || this.Country.Code == "")
                result += "The Country of manufacture is a required entry.\n";

            if (this.Description == null || this.Description.Trim() == "")
                result += "Description is a required entry.\n";

            if (this.UnitOfMeasure == PriraVik.BusinessObjects.Shipping.UnitOfMeasure.NONE)
                result += "Unit of measure must be selected.\n";

            if (!this.UnitValue.HasValue || this.UnitValue.Value < .000001M)
                result += "Unit value must be populated with a valid number.\n";

            return result;
        }
    }
}
