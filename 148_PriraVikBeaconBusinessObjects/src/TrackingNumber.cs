using System;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    [Serializable]
    public class TrackingNumber
    {
        /// <summary>
        /// Tracking Number of the package.
        /// </summary>
        [Description("Number")]
        public string Number { get; set; }


        /// <summary>
        /// What form of a tracking number was entered.
        /// </summary>       
        [Description("Form Code")]
        public string FormCode { get; set; }

        /// <summary>
        /// Both fields start empty, not null, so a request built with defaults carries an empty
        /// tracking number.
        /// </summary>
        public TrackingNumber()
        {
            Number = "";
            FormCode = "";
        }
    }
}
