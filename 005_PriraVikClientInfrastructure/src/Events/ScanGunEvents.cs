/*
 * Prism events for a scanner. Start and stop listening each carry a string. Arriving data carries
 * a DataArrivedPayload holding the scanned text with the device's name and ID, all three starting
 * as empty strings.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class ScanGunStartListening : CompositePresentationEvent<string>
    {
        public ScanGunStartListening()
            : base()
        { }
    }

    public class ScanGunStopListening : CompositePresentationEvent<string>
    {
        public ScanGunStopListening()
            : base()
        { }
    }

    public class ScanGunDataArrivedEvent : CompositePresentationEvent<DataArrivedPayload>
    {
        public ScanGunDataArrivedEvent()
            : base()
        { }
    }

    public class DataArrivedPayload
    {
        public string Data { get; set; }
        public string DeviceName { get; set; }
        public string DeviceID { get; set; }

        public DataArrivedPayload()
        {
            Data = "";
            DeviceName = "";
            DeviceID = "";
        }
    }
}
