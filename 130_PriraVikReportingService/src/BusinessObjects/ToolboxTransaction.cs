/*
 * Describes one recorded module transaction: database id, module identity, version and type,
 * payload text and timestamp, plus extra dynamic properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#pragma warning disable CS1591
#pragma warning disable IDE1006 // Naming Styles

namespace PriraVik.Reporting.Service.BusinessObjects
{
    public class ToolboxTransaction
    {
        public int DatabaseID { get; set; }
        public string ModuleID { get; set; }
        public string ModuleVersion { get; set; }
        public string ModuleType { get; set; }
        public string Data { get; set; }
        public DateTimeOffset TransactionDateTime { get; set; }

        /// <summary>
        /// IgnoreDataMember keeps these properties out of data-contract serialization; the list
        /// starts empty, not null.
        /// </summary>
        [IgnoreDataMember]
        public ICollection<DynamicProperty> DynamicTransactionProperties { get; set; } = new List<DynamicProperty>();

        public ToolboxTransaction()
        {
            ModuleID = "";
            ModuleType = "";
            ModuleVersion = "";
            Data = "";
            // Casting local DateTime.Now applies the machine's current UTC offset.
            TransactionDateTime = (DateTimeOffset)DateTime.Now;
        }
    }
}
