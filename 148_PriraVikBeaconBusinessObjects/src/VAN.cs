/*
 * Models a scan record that adds a delivery route number and a delivery day to BaseScan. The
 * constructor presets an empty route, the AutoSelect day and fixed track codes.
 */
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    ///     Description:          Tracking string clerded from page 157&158
    ///     VAN Industry
    /// </summary>
    public class VAN : BaseScan
    {
        [Description("Delivery Route Number")]
        public string DeliveryRouteNumber { get; set; }

        [Description("Delivery Day Code")]
        public VanScanDeliveryDayType DeliveryDay { get; set; }

        public VAN()
        {
            DeliveryRouteNumber = "";
            DeliveryDay = VanScanDeliveryDayType.AutoSelect;
            TrackType = "11";
            TrackExceptionType = "";
            QualificationMarks = "";
        }
    }
}
