/*
 * Holds tracking options as a serializable container: an image path, a default TrackingType and
 * two on/off switches. Each is a plain field-backed property with no checks, and the constructor
 * fixes the starting state.
 */
using System;
using PriraVik.MIBEVIO.BusinessObjects.Enums;

namespace PriraVik.Desktop.MIBEVIO.Models
{
    [Serializable]
    public class MIBEVIO_TrackSettings : BaseModel
    {
        private string _tracking_ImagePath;

        private TrackingType _tracking_defaultMethod;

        private bool _tracking_DetailScans;

        private bool _tracking_TrackUsingThirdPartyAccounts;


        /// <summary>
        /// Stored exactly as given; nothing here checks that the path exists or is well formed.
        /// </summary>
        public string tracking_ImagePath
        {
            get { return _tracking_ImagePath; }
            set { _tracking_ImagePath = value; }
        }

        public TrackingType tracking_defaultMethod
        {
            get { return _tracking_defaultMethod; }
            set { _tracking_defaultMethod = value; }
        }

        public bool tracking_DetailScans
        {
            get { return _tracking_DetailScans; }
            set { _tracking_DetailScans = value; }
        }

        public bool tracking_TrackUsingThirdPartyAccounts
        {
            get { return _tracking_TrackUsingThirdPartyAccounts; }
            set { _tracking_TrackUsingThirdPartyAccounts = value; }
        }

        /// <summary>
        /// A new instance starts with an empty path rather than null, the
        /// TRACKING_NUMBER_OR_DOORTAG method, and both switches off.
        /// </summary>
        public MIBEVIO_TrackSettings()
        {
            tracking_ImagePath = string.Empty;
            tracking_defaultMethod = TrackingType.TRACKING_NUMBER_OR_DOORTAG;
            tracking_DetailScans = false;
            tracking_TrackUsingThirdPartyAccounts = false;
        }

    }
}
