/*
 * Serializable reply type with no data members; Clone and CloneObject copy it through
 * ReflectionCopy.DeepCopy, and the typed CloneObject casts the result back to PrintDocumentReply.
 */
using System;
using System.Xml.Serialization;
using PriraVik.BusinessObjects;
using PriraVik.DataHelper.BusinessObjects;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class PrintDocumentReply : ICloneable
    {
        #region Constructor
        public PrintDocumentReply()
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

        public PrintDocumentReply CloneObject()
        {
            return (PrintDocumentReply)ReflectionCopy.DeepCopy(this);
        }
    }
}
