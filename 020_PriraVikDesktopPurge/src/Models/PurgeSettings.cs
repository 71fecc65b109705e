/*
 * Holds the purge configuration that PurgeService reads and writes as XML. It covers when
 * automatic purging runs, the time of day for timed purges, an age in days for each of three data
 * sets, and the date each set was last purged. Every property setter raises a change notification
 * by name, and CloneObject gives a detached copy.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Purge.Enums;
using System;
using System.ComponentModel;

namespace PriraVik.Desktop.Purge.Models
{
    public class PurgeSettings : BaseModel
    {
       private AutoPurgeType _AutoPurgeType;
        private DateTime _PurgeTime;
        private int _ShippingPurgeInterval;
        private int _PELVAVIOShippingPurgeInterval;
        private int _PickupsPurgeInterval;
        
        private DateTime _ShippingLastPurgedDate;
        private DateTime _PELVAVIOShippingLastPurgedDate;
        private DateTime _PickupsLastPurgedDate;

        /// <summary>
        /// XmlSerializer calls this parameterless constructor, so any value absent from the XML
        /// file keeps the default set here.
        /// </summary>
        public PurgeSettings()
        {
            this.ShippingLastPurgedDate = new DateTime(1900, 1, 1);
            this.PickupsLastPurgedDate = new DateTime(1900, 1, 1);
            this.PELVAVIOShippingLastPurgedDate = new DateTime(1900, 1, 1);

            // Each interval is an age in days, not a gap between runs. PurgeService deletes rows
            // dated on or before midnight today minus the interval.
            this.PELVAVIOShippingPurgeInterval = 90;
            this.ShippingPurgeInterval = 15;
            this.PickupsPurgeInterval = 14;
            // A time-only string parses to midnight on the current date; the timer uses only the
            // time of day.
            this.PurgeTime = Convert.ToDateTime("00:00");
            this.AutoPurgeType = AutoPurgeType.AtStartup;
        }


        /// <summary>
        /// Copies all eight values into a new instance. Loading always goes through this clone, so
        /// a property left out here would be reset to its constructor default on every
        /// LoadSettings.
        /// </summary>
        public PurgeSettings CloneObject()
        {
            PurgeSettings ret = new PurgeSettings();
            ret.PickupsLastPurgedDate = this.PickupsLastPurgedDate;
            ret.PickupsPurgeInterval = this.PickupsPurgeInterval;
            ret.ShippingLastPurgedDate = this.ShippingLastPurgedDate;
            ret.ShippingPurgeInterval = this.ShippingPurgeInterval;
            ret.PELVAVIOShippingLastPurgedDate = this.PELVAVIOShippingLastPurgedDate;
            ret.PELVAVIOShippingPurgeInterval = this.PELVAVIOShippingPurgeInterval;
            ret.PurgeTime = this.PurgeTime;
            ret.AutoPurgeType = this.AutoPurgeType;
            return ret;
        }

        public AutoPurgeType AutoPurgeType
        {
            get
            {
                return _AutoPurgeType;
            }
            set
            {
                _AutoPurgeType = value;
                // The string must match the property name exactly; if the property is renamed
                // without updating it, listeners stop receiving changes for it.
                OnPropertyChanged("AutoPurgeType");
            }
        }


        public DateTime PurgeTime
        {
            get
            {
                return _PurgeTime;
            }
            set
            {
                _PurgeTime = value;
                OnPropertyChanged("PurgeTime");
            }
        }

        [Description("Number of Days Between Purging of Shipping Tables")]
        public int ShippingPurgeInterval
        {
            get
            {
                return _ShippingPurgeInterval;
            }
            set
            {
                _ShippingPurgeInterval = value;
                OnPropertyChanged("ShippingPurgeInterval");
            }
        }

        /// <summary>
        /// Used the same way for PELVAVIOShipmentItems; the default is 90 days.
        /// </summary>
        [Description("Number of Days Between Purging of PELVAVIO Shipping Tables")]
        public int PELVAVIOShippingPurgeInterval
        {
            get
            {
                return _PELVAVIOShippingPurgeInterval;
            }
            set
            {
                _PELVAVIOShippingPurgeInterval = value;
                OnPropertyChanged("PELVAVIOShippingPurgeInterval");
            }
        }

        [Description("Number of Days Between Purging of Pickups Table")]
        public int PickupsPurgeInterval
        {
            get
            {
                return _PickupsPurgeInterval;
            }
            set
            {
                _PickupsPurgeInterval = value;
                OnPropertyChanged("PickupsPurgeInterval");
            }
        }


        /// <summary>
        /// PurgeService sets this only after its section's deletes return, and always to today's
        /// date with no time part.
        /// </summary>
        [Description("Date Shipping Tables Were Last Purged")]
        public DateTime ShippingLastPurgedDate
        {
            get
            {
                return _ShippingLastPurgedDate;
            }
            set
            {
                _ShippingLastPurgedDate = value;
                OnPropertyChanged("ShippingLastPurgedDate");
            }
        }

        [Description("Date PELVAVIO Shipping Tables Were Last Purged")]
        public DateTime PELVAVIOShippingLastPurgedDate
        {
            get
            {
                return _PELVAVIOShippingLastPurgedDate;
            }
            set
            {
                _PELVAVIOShippingLastPurgedDate = value;
                OnPropertyChanged("PELVAVIOShippingLastPurgedDate");
            }
        }

        [Description("Date Pickups Table Was Last Purged")]
        public DateTime PickupsLastPurgedDate
        {
            get
            {
                return _PickupsLastPurgedDate;
            }
            set
            {
                _PickupsLastPurgedDate = value;
                OnPropertyChanged("PickupsLastPurgedDate");
            }
        }
    }
}
