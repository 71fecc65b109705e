using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The e-mailed return label part of a shipment reply.
    /// </summary>
    [Serializable]
    public class EmailLabelDetail : ICloneable
    {
        public EmailLabelDetail CloneObject()
        {
            return (EmailLabelDetail)MemberwiseClone();
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
