/*
 * Wraps a database status with a typed Result and a record ID. A new message starts failed, with
 * RecordID -1 and an empty message.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable]
    public class DatabaseMessage<T> : PriraVik.BusinessObjects.DatabaseStatus
    {
        public int RecordID { get; set; }
        public T Result { get; set; }
        
        public DatabaseMessage() : base(true, "", "", "") {
            RecordID = -1;
            this.Status = false;
            this.Message = "";
        }
    }
}
