using System.Collections.Generic;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Shipping.LormeVik
{
    /// <summary>
    /// The label files of a multi-piece shipment gathered until it is confirmed: the open ship
    /// index and the label file names. One instance lives in the container; Clear resets both.
    /// </summary>
    public class LANNEVELLabelFiles : IMPSLabelFiles
    {
        public string OpenShipIndex { get; set; }
        public List<string> TrackingNumbers { get; set; }

        public LANNEVELLabelFiles()
        {
            Clear();
        }

        public void Clear()
        {
            OpenShipIndex = "";
            TrackingNumbers = new List<string>();
        }
    }
}
