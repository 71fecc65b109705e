/*
 * Reports the outcome of deleting one consignment: its number, an optional database ID, whether it
 * was deleted, and a message.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class DeleteReply : ICloneable
    {
        public string ConsignmentNumber { get; set; }
        public int? DatabaseID { get; set; }
        public bool Deleted { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// A fresh reply reads as not deleted, with no database ID and empty text.
        /// </summary>
        public DeleteReply()
        {
            ConsignmentNumber = "";
            DatabaseID = null;
            Deleted = false;
            Message = "";
        }

        public object Clone()
        {
            return this.CloneObject();
        }

        public DeleteReply CloneObject()
        {
            return (DeleteReply)ReflectionCopy.DeepCopy(this);
        }
    }
}
