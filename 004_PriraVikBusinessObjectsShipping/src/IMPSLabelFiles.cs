/*
 * Contract pairing an open ship index string with a list of tracking numbers, plus Clear.
 */
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Shipping
{
    public interface IMPSLabelFiles
    {
        string OpenShipIndex { get; set; }
        List<string> TrackingNumbers { get; set; }

        void Clear();
    }
    
}
