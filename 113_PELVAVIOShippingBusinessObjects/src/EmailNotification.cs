/*
 * Holds three notification flags, for sender, recipient and delivery, and reports the notification
 * as enabled when any of them is set.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class EmailNotification : BaseModel, ICloneable
    {
        private bool _Sender;
        private bool _Recipient;
        private bool _Delivery;

        /// <summary>
        /// Computed on each read, so Delivery alone being true still gives true. Setting a flag
        /// raises only that flag's change notification, not one for Enabled.
        /// </summary>
        public bool Enabled { get { return (_Sender || _Recipient || _Delivery); } }

        public bool Recipient
        {
            get { return _Recipient; }
            set
            {
                _Recipient = value;
                OnPropertyChanged("Recipient");
            }
        }

        public bool Sender
        {
            get { return _Sender; }
            set
            {
                _Sender = value;
                OnPropertyChanged("Sender");
            }
        }

        public bool Delivery
        {
            get { return _Delivery; }
            set
            {
                _Delivery = value;
                OnPropertyChanged("Delivery");
            }
        }

        public object Clone()
        {
            return this.CloneObject();
        }

        public EmailNotification CloneObject()
        {
            return (EmailNotification)ReflectionCopy.DeepCopy(this);
        }
    }
}
