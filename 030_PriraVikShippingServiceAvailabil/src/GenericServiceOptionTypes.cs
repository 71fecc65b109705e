/*
 * Keeps a per-service list of options of any type T, each with an optional display name,
 * special-service constraints and a destination country rule. Modify is an upsert keyed on the
 * option value: it updates the matching entry or appends a new one, then sets empty settings to
 * null.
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
    public class GenericServiceOptionTypes<T>
    {
        public ServiceType ServiceType { get; set; }

        public List<OptionType<T>> Options { get; set; }

        public GenericServiceOptionTypes()
        {
            ServiceType = ServiceType.Ground;
            Options = new List<OptionType<T>>();
        }

        /// <summary>
        /// Equality is tested with object.Equals, so enum values match by value. If several entries
        /// match, the loop keeps the last one.
        /// </summary>
        public void Modify(T itemValue, 
                            string customName = null, 
                            List<SpecialServiceConstraint> specialServiceConstraints = null, 
                            List<string> supportedCountries = null, 
                            List<string> deniedCountries = null)
        {
            if (Options == null)
            {
                Options = new List<OptionType<T>>();
            }

            OptionType<T> bi =  new OptionType<T>();
            // add becomes true when an existing entry was found, and only a new entry is appended
            // to Options.
            bool add = false;
            foreach (OptionType<T> bi1 in Options)
            {
                if (object.Equals(bi1.Type, itemValue))
                {
                    bi = bi1;
                    add = true;
                }
            }

            if (!add)
            {
                Options.Add(bi);
            }
            
            bi.Type = itemValue;
            bi.CustomDescription = customName;
            // Stores the caller's list itself, not a copy, so later changes to that list show up
            // in the option.
            bi.OptionConstraints = specialServiceConstraints;
            if (bi.DestinationConstraints == null)
            {
                bi.DestinationConstraints = new CountryConstraints();
            }
            // Supported countries win over denied ones. When neither list has entries, the
            // existing destination rule is kept unchanged.
            if (supportedCountries != null && supportedCountries.Count > 0)
            {
                bi.DestinationConstraints.Code = new List<string>();
                bi.DestinationConstraints.Code.AddRange(supportedCountries);
                bi.DestinationConstraints.Type = ConstraintType.Allowed;
            }
            else if (deniedCountries != null && deniedCountries.Count > 0)
            {
                bi.DestinationConstraints.Code = new List<string>();
                bi.DestinationConstraints.Code.AddRange(deniedCountries);
                bi.DestinationConstraints.Type = ConstraintType.Denied;
            }

            // Empty constraint lists, empty names and destination rules with no codes are all set
            // to null, so an entry carries only the settings actually given.
            if (bi.OptionConstraints == null || bi.OptionConstraints.Count < 1)
            {
                bi.OptionConstraints = null;
            }
            if (string.IsNullOrEmpty(bi.CustomDescription))
            {
                bi.CustomDescription = null;
            }

            if (bi.DestinationConstraints != null)
            {
                if (bi.DestinationConstraints.Code == null || bi.DestinationConstraints.Code.Count < 1)
                {
                    bi.DestinationConstraints = null;
                }
            }
        
        }

    }
}
