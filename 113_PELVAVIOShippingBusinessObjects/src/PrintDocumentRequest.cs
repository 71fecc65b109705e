/*
 * Serializable request type with no data members; Clone and CloneObject copy it through
 * ReflectionCopy.DeepCopy, and the typed CloneObject casts the result back to
 * PrintDocumentRequest.
 */
using System;
using System.Xml.Serialization;
using PriraVik.BusinessObjects;
using PriraVik.DataHelper.BusinessObjects;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class PrintDocumentRequest : ICloneable
    {
        #region Constructor
        public PrintDocumentRequest()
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

        public PrintDocumentRequest CloneObject()
        {
            return (PrintDocumentRequest)ReflectionCopy.DeepCopy(this);
        }
    }
}
