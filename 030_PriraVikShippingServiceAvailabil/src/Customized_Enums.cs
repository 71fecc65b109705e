/*
 * Defines the request and reply shapes for a shipping service availability check, plus the small
 * building blocks they share. AvailabilityRequest carries origin and destination Locations and the
 * package, service and value choices, and it derives whether the shipment is domestic.
 * AvailabilityReply returns lists of BaseENUM wrappers, each pairing an enum value with its
 * display text, along with an error flag and a message. OptionType and CountryConstraints hold
 * per-option country rules and can be deep-copied through CloneObject. The static Paths class
 * resolves the module's folders, creating them when they are read, and stores a menu-visibility
 * flag as the presence of a file.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using System.Runtime.CompilerServices;
using System.IO;
using System.Xml.Serialization;

namespace PriraVik.Shipping.ServiceAvailability
{
    /// <summary>
    /// Starts in a success state with empty, non-null lists, so a caller can append results and
    /// only has to set Error and Message when something fails.
    /// </summary>
    public class AvailabilityReply
    {
        public List<BaseENUM<PriraVik.BusinessObjects.Shipping.ServiceType>> Services { get; set; }
        public List<BaseENUM<PriraVik.BusinessObjects.Shipping.PackageTypes>> PackageTypes { get; set; }
        public List<BaseENUM<PriraVik.BusinessObjects.Shipping.SpecialServiceTypes>> SpecialServices { get; set; }
        public List<BaseENUM<PriraVik.BusinessObjects.Shipping.PaymentTypes>> PaymentTypes { get; set; }
        public List<BaseENUM<PriraVik.BusinessObjects.Shipping.WeightType>> WeightTypes { get; set; }
        public List<BaseENUM<PriraVik.BusinessObjects.Shipping.DimensionMeasurementType>> DimensionTypes { get; set; }

        public bool InternationalDocumentOrCommoditiesRequired { get; set; }

        public bool Error { get; set; }
        public string Message { get; set; }

        public AvailabilityReply()
        {
            Message = "SUCCESS";
            Error = false;
            Services = new List<BaseENUM<PriraVik.BusinessObjects.Shipping.ServiceType>>();
            PackageTypes = new List<BaseENUM<PriraVik.BusinessObjects.Shipping.PackageTypes>>();
            SpecialServices = new List<BaseENUM<PriraVik.BusinessObjects.Shipping.SpecialServiceTypes>>();
            PaymentTypes = new List<BaseENUM<PriraVik.BusinessObjects.Shipping.PaymentTypes>>();
            WeightTypes = new List<BaseENUM<PriraVik.BusinessObjects.Shipping.WeightType>>();
            DimensionTypes = new List<BaseENUM<PriraVik.BusinessObjects.Shipping.DimensionMeasurementType>>();
            InternationalDocumentOrCommoditiesRequired = false;
        }
    }

    public class AvailabilityRequest
    {
        [Description("Recipient / Destination")]
        public Location Destination { get; set; }
        
        [Description("Sender / Origin")]
        public Location Origin { get; set; }
        
        [Description("Weight")]
        public PriraVik.BusinessObjects.Shipping.Weights Weight { get; set; }
        
        [Description("Package Type")]
        public PriraVik.BusinessObjects.Shipping.PackageTypes PackageType { get; set; }
        
        [Description("Service Type")]
        public PriraVik.BusinessObjects.Shipping.ServiceType ServiceType { get; set; }
        
        [Description("Declared Value")]
        public Money DeclaredValue { get; set; }
        
        [Description("Document or Commodity")]
        public PriraVik.BusinessObjects.Shipping.InternationalCommodityType DocumentOrCommodity { get; set; }
        
        [Description("Selected Special Services")]
        public List<PriraVik.BusinessObjects.Shipping.SpecialServiceTypes> SelectedSpecialServices { get; set; }
        
        [Description("Shipment Type")]
        public PriraVik.BusinessObjects.Shipping.ShipmentType ShipmentType { get; set; }


        public List<AdditionalServiceOfferings> AllowedSubService { get; set; }

        public string AlternateSettingsFolder { get; set; }

        /// <summary>
        /// True when either side has no Location or no country code, so incomplete input counts as
        /// domestic. Otherwise the codes are compared after trimming and upper-casing: destination
        /// "ca " and origin "CA" both become "CA" and give true.
        /// </summary>
        public bool Domestic
        {
            get
            {
                if (Destination == null || Destination.CountryCode == null)
                {
                    return true;
                }
                if (Origin == null || Origin.CountryCode == null)
                {
                    return true;
                }
                return Destination.CountryCode.Trim().ToUpper() == Origin.CountryCode.Trim().ToUpper();
            }

        }

        /// <summary>
        /// These defaults describe a ground shipment in a ten kilogram box, declared as
        /// commodities, between two Locations that both default to "US". A fresh request therefore
        /// reports Domestic as true.
        /// </summary>
        public AvailabilityRequest()
        {
            AlternateSettingsFolder = "";
            Destination = new Location();
            Origin = new Location();
            Weight = new PriraVik.BusinessObjects.Shipping.Weights();
            
            PackageType = PriraVik.BusinessObjects.Shipping.PackageTypes.TenKgBox;
            ServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.Ground;
            DeclaredValue = new PriraVik.BusinessObjects.Shipping.Money();
        DocumentOrCommodity = PriraVik.BusinessObjects.Shipping.InternationalCommodityType.Commodities;
        }

    }

    /// <summary>
    /// Pairs a value with the text shown for it. Description is worked out on each read, except for
    /// an override kept in _ServiceDescription.
    /// </summary>
    public class BaseENUM<T>
    {
        public T Value { get; set; }

        /// <summary>
        /// Resolution order: a null value gives an empty string, and a non-enum value gives its
        /// ToString(). An enum value gives the trimmed override if one was set, else the trimmed
        /// text from EnumGetDescription, else the enum member name.
        /// </summary>
        public string Description
        {
            get 
            {
                if (Value == null)
                {
                    return "";
                }

                // The as-cast yields null for any value that is not an enum, so only enum values
                // reach the description lookup.
                if (Value as Enum != null)
                {
                    Enum e = Value as Enum;
                    if (string.IsNullOrEmpty(_ServiceDescription))
                    {
                        string s = PriraVik.Client.Infrastructure.EnumHelpers.EnumGetDescription.GetDescription(e);
                        if (string.IsNullOrEmpty(s))
                        {
                            return Value.ToString();
                        }

                        return s.Trim();
                    }

                    return _ServiceDescription.Trim();
                }

                
                return Value.ToString(); 
            }
            // Null or empty input is ignored, so an override, once set, can be replaced but not
            // cleared through this setter.
            set 
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _ServiceDescription = value.Trim();
                }
            }
        }

        private string _ServiceDescription;

    }

    /// <summary>
    /// Pairs an option value with a display override, destination country rules and rules against
    /// other special services, tagged with the shipment type it applies to.
    /// </summary>
    [Serializable]
    public class OptionType<T>
    {
        public T Type { get; set; }
        public string CustomDescription { get; set; }
        public CountryConstraints DestinationConstraints { get; set; }
        public List<SpecialServiceConstraint> OptionConstraints { get; set; }
        public ServiceOptionType ShipmentType { get; set; }

        public OptionType()
        {
            ShipmentType = ServiceOptionType.Undefined;
            CustomDescription = "";
            OptionConstraints = new List<SpecialServiceConstraint>();
            DestinationConstraints = new CountryConstraints();
        }

        /// <summary>
        /// Copies Type by assignment and rebuilds both constraint containers through their own
        /// CloneObject, so edits to the copy's constraints do not reach the source. When the source
        /// holds null for either container, the copy keeps the empty, non-null default set by the
        /// constructor instead.
        /// </summary>
        public OptionType<T> CloneObject()
        {
            OptionType<T> item = new OptionType<T>();
            item.Type = Type;
            item.CustomDescription = CustomDescription;
            if (DestinationConstraints != null)
            {
                item.DestinationConstraints = DestinationConstraints.CloneObject();
            }
            if (OptionConstraints != null)
            {
                item.OptionConstraints = new List<SpecialServiceConstraint>();
                foreach (SpecialServiceConstraint ic in OptionConstraints)
                {
                    item.OptionConstraints.Add(ic.CloneObject());
                }
            }

            // Parsing the enum's own name back through Enum.Parse returns the same
            // ServiceOptionType value.
            item.ShipmentType = ((ServiceOptionType)System.Enum.Parse(ShipmentType.GetType(), ShipmentType.ToString()));
            return item;
        }
        
    }


    /// <summary>
    /// Defaults to country "US" with empty strings elsewhere, so code reading these fields meets no
    /// null until a caller assigns one.
    /// </summary>
    [Serializable]
    public class Location
    {
        public string CountryCode { get; set; }
        public string StateCode { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        
        public bool Residential { get; set; }

        public Location()
        {
            CountryCode = "US";
            StateCode = "";
            PostalCode = "";
            City = "";
            Residential = false;
        }

    }

    /// <summary>
    /// A list of country codes plus whether that list names the allowed or the denied countries;
    /// Type defaults to Allowed.
    /// </summary>
    [Serializable]
    public class CountryConstraints : ICloneable
    {
        public List<string> Code { get; set; }
        public ConstraintType Type { get; set; }

        public CountryConstraints()
        {
            Code = new List<string>();
            Type = ConstraintType.Allowed;
        }

        /// <summary>
        /// Formats as the type name, a colon, then the codes joined by commas. For example, Type
        /// Denied with codes CA and MX gives "Denied:CA,MX". A null or empty code list gives an
        /// empty string, not just the type.
        /// </summary>
        public override string ToString()
        {
            if (Code == null || Code.Count < 1)
            {
                return "";
            }

            string s = "";
            s = Type.ToString() + ":";


            foreach ( string c in Code)
            {
                s += c +",";
            }

            // Removes the comma left after the last code.
            if (s.EndsWith(","))
            {
                s = s.Substring(0, s.Length - 1);
            }
        
            return s;
        }

        /// <summary>
        /// Builds a fresh list and copies the codes into it, so adding or removing codes on the
        /// copy leaves the source list untouched. A null source list yields an empty one.
        /// </summary>
        public CountryConstraints CloneObject()
        {
            CountryConstraints cc = new CountryConstraints();
            if (Code != null)
            {
                cc.Code.AddRange(Code.ToArray());
            }
            
            cc.Type = ((ConstraintType)System.Enum.Parse(Type.GetType(), Type.ToString()));
            return cc;
        }

        #region ICloneable Members

        /// <summary>
        /// ICloneable entry point; returns the same deep copy as CloneObject, typed as object.
        /// </summary>
        public object Clone()
        {
            return CloneObject();
        }

        #endregion
    }

    /// <summary>
    /// Holds folder and flag locations for this module. Each folder getter creates its directory if
    /// it is absent, so reading a path changes the file system.
    /// </summary>
    public static class Paths
    {
        /// <summary>
        /// Built from the infrastructure's Paths.SettingsPath, not from SettingsPath below, so
        /// reading it creates no module folder.
        /// </summary>
        public static string DisplayOnMenuPath
        {
            get
            {
                return PriraVik.Client.Infrastructure.Paths.SettingsPath + "SrvAvVis.cfg";
            }
        }
    
        /// <summary>
        /// The flag is only the presence of the file; its content, the time it was last enabled, is
        /// never read.
        /// </summary>
        public static bool DisplayOnMenu
        {
            get
            {
                if (File.Exists(DisplayOnMenuPath))
                {
                    return true;
                }

                return false;
            }
            // Always deletes any existing file first, then writes a new one only when enabling.
            // Setting false removes the flag, and setting true refreshes it.
            set
            {
                if (File.Exists(DisplayOnMenuPath))
                {
                    File.Delete(DisplayOnMenuPath);
                }

                if (value)
                {
                    File.WriteAllText(DisplayOnMenuPath, System.DateTime.Now.ToString());
                }

            }

        }

        public static string SettingsPath
        {
            get
            {
                string s = PriraVik.Client.Infrastructure.Paths.CoreLibraryPath + "ServiceAvailability\\";
                if (!Directory.Exists(s))
                {
                    Directory.CreateDirectory(s);
                }

                // Also creates a fixed folder at the root of drive C when it is missing; the
                // returned path does not include it.
                if (!Directory.Exists("C:\\ServiceAvailability\\"))
                {
                    Directory.CreateDirectory("C:\\ServiceAvailability\\");
                }
                return s.Trim();
            }
        }

        /// <summary>
        /// A subfolder of the module folder under the core library path, created on demand like
        /// SettingsPath.
        /// </summary>
        public static string ToInstallPath
        {
            get
            {
                string s = PriraVik.Client.Infrastructure.Paths.CoreLibraryPath + "ServiceAvailability\\ToInstall\\";
                if (!Directory.Exists(s))
                {
                    Directory.CreateDirectory(s);
                }

                return s.Trim();
            }
        }

    }

}
