using System.Xml.Serialization;
using PriraVik.DataHelper;
using PELVAVIO.Shipping.BusinessObjects.Values;
using PriraVik.BusinessObjects.DataHandling;
using PELVAVIO.Shipping.BusinessObjects.Custom;
using PriraVik.BusinessObjects.Shipping.Shipment;
using PELVAVIO.Shipping.BusinessObjects.Utils;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// Holds no state yet; only the parameterless constructor exists, which keeps it creatable by
    /// serializers and containers.
    /// </summary>
    public class DocumentsToPrint
    {
        

        public DocumentsToPrint() { }

    }
}
