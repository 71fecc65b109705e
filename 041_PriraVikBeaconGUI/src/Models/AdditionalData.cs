/*
 * Bindable model pairing one processed shipment with its list of additional data items. The
 * database ID and tracking number are read through the shipment's record.
 */
using System.Collections.Generic;
using System.Reflection;

namespace PriraVik.Beacon.GUI.Models
{
    public class AdditionalData : BaseModel
    {
        private List<AdditionalDataItem> _DataItems;
        private ProcessItem _Shipment;

        public List<AdditionalDataItem> DataItems
        {
            get { return _DataItems; }
            // Inside a setter GetCurrentMethod returns set_DataItems, so Substring(4) yields the
            // property name "DataItems".
            set { _DataItems = value; OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }

        public ProcessItem Shipment
        {
            get { return _Shipment; }
            set { _Shipment = value; OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Requires Shipment and its Record to be non-null; the constructor's ProcessItem starts
        /// with a null Record.
        /// </summary>
        public int? DatabaseID
        {
            get
            {
                return Shipment.Record.DatabaseID;
            }
        }

        public string TrackingNumber { get { return Shipment.Record.TrackingNumber; } }

        public AdditionalData()
        {
            Shipment = new ProcessItem();
            DataItems = new List<AdditionalDataItem>();
        }
    }
}
