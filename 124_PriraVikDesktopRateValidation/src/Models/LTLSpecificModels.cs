/*
 * Defines plain data holders: a message with an ID and a notification array, the notification
 * entries themselves, and a meter request with meter, key, password, location and status fields.
 * Constructors give every string property a non-null starting value, so callers can read them
 * without null checks.
 */
using System;

namespace PriraVik.Desktop.RateValidation.Models
{
    public class FACTORMessage
    {
        private string _ID;
        private FACTORNotification[] _Notifications;

        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }
        public FACTORNotification[] Notifications
        {
            get
            {
                return _Notifications;
            }
            set
            {
                _Notifications = value;
            }
        }
        public FACTORMessage()
        {
            ID = "";
           
            // The array has one slot, but its element is null until a FACTORNotification is
            // assigned to it.
            Notifications = new FACTORNotification[1];
        }
    }
    public class FACTORNotification
    {
        private string _Message;
        private string _TypeCode;
        private string _ClassCode;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }
        public string TypeCode
        {
            get { return _TypeCode; }
            set { _TypeCode = value; }
        }
        public string ClassCode
        {
            get { return _ClassCode; }
            set { _ClassCode = value; }
        }
        public FACTORNotification()
        {
            Message = "";
            // New notifications start with fixed type and class code strings rather than empty
            // ones.
            TypeCode = "11";
            ClassCode = "4";
        }
    }

    public class MeterRequest
    {
        public bool Error { get; set; }
        public string Message { get; set; }
        public string MeterNumber { get; set; }
        public string UserKey { get; set; }
        public string UserPassword { get; set; }
        public string PriraVikLocationCode { get; set; }
        /// <summary>
        /// DatabaseID is nullable and the constructor leaves it unset, so null, not zero, is its
        /// starting value.
        /// </summary>
        public int? DatabaseID { get; set; }

        public MeterRequest()
        {
            Error = false;
            Message = "";
            MeterNumber = "";
            UserKey = "";
            UserPassword = "";
            PriraVikLocationCode = "";
        }
    }


}
