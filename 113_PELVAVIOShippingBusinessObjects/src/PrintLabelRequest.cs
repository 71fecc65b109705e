/*
 * Serializable label request type with no data members; Clone and CloneObject duplicate it via
 * ReflectionCopy.DeepCopy, and CloneObject casts the result to PrintLabelRequest.
 */
using System;
using System.Xml.Serialization;
using PriraVik.BusinessObjects;
using PriraVik.DataHelper.BusinessObjects;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class PrintLabelRequest : ICloneable
    {
        #region Constructor
        public PrintLabelRequest()
            : base()
        {
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return CloneObject();
        }

        #endregion

        public PrintLabelRequest CloneObject()
        {
            return (PrintLabelRequest)ReflectionCopy.DeepCopy(this);
        }
    }
}
