/*
 * Holds the hub ID, hub name and endorsement type for a SmartPost shipment, where each setter
 * calls OnPropertyChanged with its property's name and Clear resets all three values.
 */
using PriraVik.BusinessObjects.Shipping;
namespace PriraVik.Desktop.Shipping.Models
{
    using BusinessObjects.Shipping;
    using System.ComponentModel;

    public class SmartPost : BaseModel
    {
        private SmartPostEndorsementTypes _EndorsementType;

        /// <summary>
        /// Nullable, so "no hub chosen" stays distinct from every real ID, including zero.
        /// </summary>
        private int? _HubID;
        private string _HubName;

        [Description("Endorsement")]
        public SmartPostEndorsementTypes EndorsementType
        {
            get
            {
                return _EndorsementType;
            }
            set
            {
                // Raises a change notification so a bound view refreshes when the endorsement changes.
                _EndorsementType = value;
                OnPropertyChanged("EndorsementType");
            }
        }

        [Description("Hub ID")]
        public int? HubID
        {
            get
            {
                return _HubID;
            }
            set
            {
                _HubID = value;
                // The property name is passed as a literal string, so it must be edited by hand if
                // the property is renamed.
                OnPropertyChanged("HubID");
            }
        }

        [Description("Hub Name")]
        public string HubName
        {
            get
            {
                return _HubName;
            }
            set
            {
                _HubName = value;
                OnPropertyChanged("HubName");
            }
        }

        /// <summary>
        /// Calling Clear here means a new instance starts in the same state as a reset one.
        /// </summary>
        public SmartPost()
        {
            Clear();
        }

        public void Clear()
        {
            // Assigning through the properties rather than the fields makes each reset raise its
            // own change notification.
            HubID = null;
            HubName = "";
            EndorsementType = SmartPostEndorsementTypes.NONE;
        }
    }
}
