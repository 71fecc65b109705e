using System;

namespace PriraVik.Desktop.BackupRestore.Models
{
    [Serializable()]
    public class ReferenceItemBackup
    {
        public string UniqueName { get; set; }
        /// <summary>
        /// The value of the reference item that already exists on the object model for the package in question
        /// </summary>
        /// <value>Actual reference value</value>
        public string Value { get; set; }
        /// <summary>
        /// To identity the actual reference item, valid entries are PO, INV, PN, DP, ATN, BOL, SHP, PUR, CUST etc.
        /// </summary>
        public string ReferenceName { get; set; }
        /// <summary>
        /// This is the type of customer reference number as defined in models.Enums
        /// </summary>
        /// <remarks>Does not need to be inserted by the user, a method in this class will insert the value based on the Reference Name( see list above)</remarks>
        public BusinessObjects.Enums.ReferenceType Type { get; set; }
        /// <summary>
        /// Type starts as A0. Nothing in this class derives it from ReferenceName, so the two can
        /// disagree unless both are set.
        /// </summary>
        public ReferenceItemBackup()
        {
            Value = "";
            Type = BusinessObjects.Enums.ReferenceType.A0;
            ReferenceName = "";
        }
    }

}
