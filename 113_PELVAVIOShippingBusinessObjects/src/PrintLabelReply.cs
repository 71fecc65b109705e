/*
 * Serializable label reply type with no data members; Clone and CloneObject duplicate it via
 * ReflectionCopy.DeepCopy, and CloneObject casts the result to PrintLabelReply.
 */
using System;
using System.Xml.Serialization;
using PriraVik.BusinessObjects;
using PriraVik.DataHelper.BusinessObjects;


namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class PrintLabelReply : ICloneable
    {
        #region Constructor
        public PrintLabelReply()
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

        public PrintLabelReply CloneObject()
        {
            return (PrintLabelReply)ReflectionCopy.DeepCopy(this);
        }
    }
}
