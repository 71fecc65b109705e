using System;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Settings
{
    /// <summary>
    /// What a web service call needs: the account's credentials and proxy (of
    /// WebServiceSettings), whether the proxy is on, the binding's receive time-out and largest
    /// message, and the job's own settings.
    /// </summary>
    public class WSSettings : PriraVik.BusinessObjects.WebServiceSettings
    {
        public WSSettings()
        {
            RecieveTimeOut = TimeSpan.FromSeconds(600);
            MaxLength = int.MaxValue;
            JobSettingsXML = "";
            SPODDownloadPath = "";
        }

        public bool ProxyEnabled { get; set; }
        public PriraVik.BusinessObjects.ProxyTypes ProxyType { get; set; }
        public TimeSpan RecieveTimeOut { get; set; }
        public int MaxLength { get; set; }
        public string JobSettingsXML { get; set; }
        public string SPODDownloadPath { get; set; }
    }
}
