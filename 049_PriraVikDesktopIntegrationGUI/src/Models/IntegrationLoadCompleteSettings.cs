// The saved settings of the "Integration load values complete"
// Link event (IntegrationLoadCompleteEvent) as its popup builds them.
using System;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    [Serializable]
    public class IntegrationLoadCompleteSettings
    {
        public IntegrationLoadCompleteSettings()
        {
            ListeningGUID = "";
            DelayInMilliseconds = 1;
        }

        /// <summary>The integration (mapping type) GUID whose load completion fires the event.</summary>
        public string ListeningGUID { get; set; }

        /// <summary>The wait before the event is reported as fired.</summary>
        public int DelayInMilliseconds { get; set; }
    }
}
