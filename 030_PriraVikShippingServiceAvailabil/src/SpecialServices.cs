/*
 * Records, per shipping service, which special services may be offered, for which shipment types
 * and destinations, and which other special services block them. SpecialServiceOptions.AddOption
 * finds or appends the SpecialServiceOption for a special service type and attaches one
 * SpecialServiceShipmentType on each call. SpecialServiceConstraint separately pairs a special
 * service type with a constraint kind and is copied by OptionType.CloneObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using System.Xml.Serialization;

namespace PriraVik.Shipping.ServiceAvailability
{
    [Serializable]
    public class SpecialServiceOptions
    {
        public ServiceType ServiceType { get; set; }
        public List<SpecialServiceOption> Options { get; set; }

        public SpecialServiceOptions()
        {
            ServiceType = ServiceType.Ground;
            Options = new List<SpecialServiceOption>();
        }


        /// <summary>
        /// Every call appends a new shipment-type entry, even if one for the same optionType
        /// already exists. Blocked options are merged without duplicates, and the custom name is
        /// overwritten each time.
        /// </summary>
        public void AddOption( SpecialServiceTypes t , ServiceOptionType optionType = ServiceOptionType.Domestic, string customName = null, List<string> supportedCountries = null, List<string> deniedCountries = null ,List<SpecialServiceTypes> blockedOptions = null)
        {
            SpecialServiceOption so = new SpecialServiceOption();
            if (Options != null && Options.Count( kl => kl.Option == t) > 0)
            {
                so = Options.FirstOrDefault(kl => kl.Option == t);
            }
            else
            {
                Options.Add(so);
            }

            so.Option = t;
            SpecialServiceShipmentType ssst = new SpecialServiceShipmentType() { ShipmentType = optionType };
            // Supported countries take priority over denied ones, and the given list is stored
            // directly, not copied.
            if (supportedCountries != null && supportedCountries.Count > 0)
            {
                ssst.DestinationConstraints = new CountryConstraints() { Code = supportedCountries, Type = ConstraintType.Allowed };
            }
            else if (deniedCountries != null && deniedCountries.Count > 0)
            {
                ssst.DestinationConstraints = new CountryConstraints() { Code = deniedCountries, Type = ConstraintType.Denied };
            }

            // When neither list is given, the constructor's empty rule has no codes and is dropped
            // to null here. The OriginConstraints default stays an empty object.
            if (ssst.DestinationConstraints != null && ssst.DestinationConstraints.Code != null && ssst.DestinationConstraints.Code.Count < 1)
            {
                ssst.DestinationConstraints = null;
            }

            so.AllowedTypes.Add(ssst);

            if (blockedOptions != null && blockedOptions.Count > 0)
            {
                if (so.BlockedByOptions == null)
                {
                    so.BlockedByOptions = new List<SpecialServiceTypes>();
                }

                foreach (SpecialServiceTypes ssn in blockedOptions)
                {
                    if (!so.BlockedByOptions.Contains(ssn))
                    {
                        so.BlockedByOptions.Add(ssn);
                    }

                }
            }

              so.CustomName = customName;

              // Empty names and empty blocking lists are stored as null.
              if (string.IsNullOrEmpty(so.CustomName))
              {
                  so.CustomName = null;
              }

              if (so.BlockedByOptions != null && so.BlockedByOptions.Count < 1)
              {
                  so.BlockedByOptions = null;
              }


        }

    }


    /// <summary>
    /// Defaults to option type NONE with empty destination and origin rules.
    /// </summary>
    public class SpecialServiceShipmentType
    {
        public ServiceOptionType ShipmentType { get; set; }
        public CountryConstraints DestinationConstraints { get; set; }
        public CountryConstraints OriginConstraints { get; set; }

        public SpecialServiceShipmentType()
        {
            ShipmentType = ServiceOptionType.NONE;
            DestinationConstraints = new CountryConstraints();
            OriginConstraints = new CountryConstraints();
        }
    }

    [Serializable]
    public class SpecialServiceOption
    {
        public SpecialServiceTypes Option { get; set; }
        public string CustomName { get; set; }
        public List<SpecialServiceShipmentType> AllowedTypes { get; set; }
        public List<SpecialServiceTypes> BlockedByOptions { get; set; }

        public SpecialServiceOption()
        {
            AllowedTypes = new List<SpecialServiceShipmentType>();
            BlockedByOptions = new List<SpecialServiceTypes>();
            CustomName = "";
        }
    }


    [Serializable]
    public class SpecialServiceConstraint
    {
        public SpecialServiceTypes Type { get; set; }
        public SpecialServiceConstraintType Constraint { get; set; }


        /// <summary>
        /// New constraints default to Blocked.
        /// </summary>
        public SpecialServiceConstraint()
        {
            Constraint = SpecialServiceConstraintType.Blocked;
        }

        /// <summary>
        /// Copies both enum values into a new instance, so the copy shares nothing with the source.
        /// </summary>
        public SpecialServiceConstraint CloneObject()
        {
            return new SpecialServiceConstraint()
            {
                Constraint = this.Constraint, Type = this.Type
            };
        }

    }


}
