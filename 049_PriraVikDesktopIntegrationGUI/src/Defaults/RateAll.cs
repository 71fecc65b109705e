/*
 * Builds a fixed set of batch rating defaults. The constructor fills Fields with BatchDefaultField
 * entries, and each entry ties a label and a group heading to an object path and a starting value.
 * The boolean entries switch rate, detail and service items on or off. The two entries at the end
 * seed the shipment's package type and package weight. Callers read or replace the list through
 * Fields, and BatchGUID returns a constant identifier.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Integration.Business.Services;

using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.GUI.Defaults
{
    /// <summary>
    /// Each instance builds its own list in the constructor, so edits to one RateAll's Fields do
    /// not reach another instance.
    /// </summary>
    public class RateAll :IBatchDefaults
    {
        /// <summary>
        /// Backing store for Fields. InitializeList sets it before the constructor returns, so it
        /// stays non-null unless a caller assigns null through the setter.
        /// </summary>
        List<BatchDefaultField> _Fields;
        /// <summary>
        /// Returns the same literal on every call, so every RateAll instance reports one
        /// identifier.
        /// </summary>
        public string BatchGUID
        {
            get { return @"BatchRate_All_ID_20151104"; }
        }
        public List<BatchDefaultField> Fields
        {
            get { return _Fields; }
            set { _Fields = value; }
        }
        /// <summary>
        /// Heading strings copied into GroupName. Entries that share a string fall into the same
        /// group, so editing one text moves every entry that uses it.
        /// </summary>
        string _OptionalDefaults = "Optional Defaults";
        string _returnedServices = "Supported Services";
        string _displayedRates = "Displayed Rates";
        string _displayedDetailed = "Displayed Details";


        /// <summary>
        /// Prefix for every boolean entry's path. For example, "-&gt;" + "BatchDisplayedCharges" +
        /// "-&gt;" + "NetChargeVisible" gives "-&gt;BatchDisplayedCharges-&gt;NetChargeVisible".
        /// </summary>
        string displayedChargeStart = "->" + "BatchDisplayedCharges" + "->";
        string displayedServiceStart = "->" + "BatchDisplayedServiceTypes" + "->";


        public RateAll()
        {
            InitializeList();
        }

        /// <summary>
        /// Assigns a fresh list on each call, so the Add calls below fix the order of the entries.
        /// Every entry sets Optional to false.
        /// </summary>
        void InitializeList()
        {
            Fields = new List<BatchDefaultField>();
            
            // The net and multiweight rates start visible. The list and one-rate entries that
            // follow start hidden.
            Fields.Add(new BatchDefaultField()
            {
                CustomDescription = "Net Rate",
                GroupName = _displayedRates,
                ObjectPath = displayedChargeStart + "NetChargeVisible",
                Optional = false,
                Value = true
            });
            
            Fields.Add(new BatchDefaultField()
            {
                CustomDescription = "MultiWeight Rate",
                GroupName = _displayedRates,
                ObjectPath = displayedChargeStart + "MultiWeightChargeVisible",
                Optional = false,
                Value = true
            });

            Fields.Add(new BatchDefaultField()
            {
                CustomDescription = "List Rate",
                GroupName = _displayedRates,
                ObjectPath = displayedChargeStart + "ListChargeVisible",
                Optional = false,
                Value = false
            });

            Fields.Add(new BatchDefaultField()
            {
                CustomDescription = "One Rate",
                GroupName = _displayedRates,
                ObjectPath = displayedChargeStart + "OneRateChargeVisible",
                Optional = false,
                Value = false
            });

             // Billed weight is the only detail entry that starts true. The next two detail
             // entries start false.
             Fields.Add(new BatchDefaultField()
            {
                CustomDescription = "Billed Weight",
                GroupName = _displayedDetailed,
                ObjectPath = displayedChargeStart + "BilledWeightVisible",
                Optional = false,
                Value = true
            });
            
            
             Fields.Add(new BatchDefaultField()
            {
                CustomDescription = "Zone",
                GroupName = _displayedDetailed,
                ObjectPath = displayedChargeStart + "RateZoneVisible",
                Optional = false,
                Value = false
            });

             Fields.Add(new BatchDefaultField()
            {
                CustomDescription = "Zone",
                GroupName = _displayedDetailed,
                ObjectPath = displayedChargeStart + "TransitTimeVisible",
                Optional = false,
                Value = false
            });


            // Every service entry starts false, and its path is built from displayedChargeStart
            // like the rate entries above.
            Fields.Add(new BatchDefaultField()
            {
                CustomDescription = "Express Freight",
                GroupName = _returnedServices,
                ObjectPath = displayedChargeStart + "DomesticExpressFreightVisible",
                Optional = false,
                Value = false
            });

            Fields.Add(new BatchDefaultField()
            {
                CustomDescription = "Express",
                GroupName = _returnedServices,
                ObjectPath = displayedChargeStart + "DomesticExpressVisible",
                Optional = false,
                Value = false
            });

            Fields.Add(new BatchDefaultField()
            {
                CustomDescription = "Ground",
                GroupName = _returnedServices,
                ObjectPath = displayedChargeStart + "GroundVisible",
                Optional = false,
                Value = false
            });

            Fields.Add(new BatchDefaultField()
            {
                CustomDescription = "Home Delivery",
                GroupName = _returnedServices,
                ObjectPath = displayedChargeStart + "HomeDeliveryVisible",
                Optional = false,
                Value = false
            });

            Fields.Add(new BatchDefaultField()
            {
                CustomDescription = "PriraVik Freight",
                GroupName = _returnedServices,
                ObjectPath = displayedChargeStart + "LTLFreightVisible",
                Optional = false,
                Value = false
            });

            Fields.Add(new BatchDefaultField()
            {
                CustomDescription = "International Express Freight",
                GroupName = _returnedServices,
                ObjectPath = displayedChargeStart + "InternationalExpressFreightVisible",
                Optional = false,
                Value = false
            });

             Fields.Add(new BatchDefaultField()
            {
                CustomDescription = "Express International",
                GroupName = _returnedServices,
                ObjectPath = displayedChargeStart + "InternationalExpressVisible",
                Optional = false,
                Value = false
            });


            // Resolves the package-type enum from its full name at run time, then parses its
            // CustomerPackaging member. Enum.Parse throws if that name is not a member, or if the
            // resolved type is null.
            var packging = Enum.Parse(GetTypes.ReturnType("PriraVik.BusinessObjects.Shipping.PackageTypes"), "CustomerPackaging");
            
            // Unlike the boolean entries, this one sets ObjectType to the same enum type as its
            // boxed Value. Its path addresses the shipment rather than the display prefix.
            Fields.Add(new BatchDefaultField()
            {
                CustomDescription = "",
                GroupName = _OptionalDefaults,
                ObjectPath = "->Shipment->PackageType",
                Optional = false,
                Value = packging,
                ObjectType = GetTypes.ReturnType("PriraVik.BusinessObjects.Shipping.PackageTypes")
            });
            
            // Weight starts with no value. ObjectType records nullable decimal as the type for
            // this null entry.
            Fields.Add(new BatchDefaultField()
            {
                CustomDescription = "",
                GroupName = _OptionalDefaults,
                ObjectPath = "->Shipment->Packages->Weight",
                Optional = false,
                Value = null,
                ObjectType = typeof(decimal?)
            });
        }
    }
}
