using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The international part of a shipment reply.
    /// </summary>
    [Serializable]
    public class InternationalReply : ICloneable
    {
        public InternationalReply CloneObject()
        {
            return (InternationalReply)MemberwiseClone();
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
