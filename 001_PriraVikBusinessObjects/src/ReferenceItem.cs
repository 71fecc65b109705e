using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// A stored reference value (receipt, PO, routing number, ...) that can be picked on a
    /// shipment. ReferenceName is the ID shown to the user.
    /// </summary>
    [Serializable]
    public class ReferenceItem
    {
        [Description("NOTIMPORTABLE")]
        public int? DatabaseID { get; set; }

        [Description("NOTIMPORTABLE")]
        public int? UserID { get; set; }

        [Description("NOTIMPORTABLE")]
        public int? GroupID { get; set; }

        [Description("Reference ID")]
        public string ReferenceName { get; set; }

        [Description("Reference Value")]
        [RequiredField]
        public string Value { get; set; }

        [Description("Reference Type")]
        public ReferenceType Type { get; set; }

        public ReferenceItem()
        {
            ReferenceName = "";
            Value = "";
            Type = ReferenceType.Receipt;
        }

        /// <summary>
        /// Returns the problems found, or an empty string when the value can be stored.
        /// </summary>
        public string Validate()
        {
            string errors = "";
            Strings.ValidateString(Value, 1, 39, ref errors, "Reference Value");
            return errors;
        }
    }
}
