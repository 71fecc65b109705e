/*
 * Holds purge settings for one database: a purge type, a numeric threshold, and the database's
 * name and unique ID. Description attributes on each member supply readable labels.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// Each member's Description attribute holds its label, for example None is labelled Disabled.
    /// </summary>
    public enum PurgeItemType
    {
        [Description ( "Disabled" )]
        None,
        [Description ( "Maximum number of records" )]
        MaximumNumberOfRecords,
        [Description ( "Maximum number of days" )]
        MaximumNumberOfDays,
    }

    public class PurgeSettingsItem
    {
        public PurgeSettingsItem ()
        {
            // A new item starts at None with a threshold of 60.
            PurgeType = PurgeItemType.None;
            MaximumThreshold = 60;
        }
 
        [Description ( "Purge Type" )]
        public PurgeItemType PurgeType { get; set; }

        [Description ( "Purge Max Amount" )]
        public int MaximumThreshold { get; set; }

        [Description ( "Database Name" )]
        public string DatabaseName { get; set; }

        [Description ( "Database Unique ID" )]
        public string DatabaseUniqueID { get; set; }
    }
}
