using System.Collections.Generic;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// What the shipping screen hands a batch run besides its records: the printers the labels go
    /// to, whether city/state/ZIP is checked, and the senders a return may ship back to.
    /// </summary>
    public class BatchAdditionalSettings
    {
        public Printer Printers { get; set; }
        public bool CityStZipCheckEnabled { get; set; }
        public List<Sender> ReturnAddresses { get; set; }

        public BatchAdditionalSettings()
        {
            ReturnAddresses = new List<Sender>();
        }
    }
}
