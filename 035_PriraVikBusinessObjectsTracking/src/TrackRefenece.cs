/*
 * Pairs one reference value with its ReturnedTrackingIdenfitiers type and formats it as "name:
 * value", with the name coming from EnumGetDescription. A new instance is typed
 * FREE_FORM_REFERENCE with an empty value.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using PriraVik.Client.Infrastructure.EnumHelpers;

namespace PriraVik.BusinessObjects.Tracking
{
    [Serializable]
    public class TrackRefenece 
    {
        [Description("Reference Enumeration Type")]
        public ReturnedTrackingIdenfitiers Type
        {
            get;
            set;
        }

        [Description("Reference Value")]
        public string Value
        {
            get;
            set;
        }

        [Description("Reference Type")]
        public string ReferenceFormattedName
        {
            get
            {
                // Any exception from the description lookup is swallowed, and the generic label
                // "Reference" is used instead.
                try
                {
                   return EnumGetDescription.GetDescription(Type);
                }
                catch (Exception)
                {
                }
                return "Reference";
            }
        }

        public TrackRefenece()
        {
            Type = ReturnedTrackingIdenfitiers.FREE_FORM_REFERENCE;
            Value = "";
        }

        public string FormattedString
        {
            get
            {
                // A null Value yields just the label and ": "; otherwise the value is trimmed, so
                // " 7 " becomes "Label: 7".
                if (Value == null)
                    return ReferenceFormattedName + ": ";
                else
                    return ReferenceFormattedName + ": " + Value.Trim();
            }
        }
    }
}
