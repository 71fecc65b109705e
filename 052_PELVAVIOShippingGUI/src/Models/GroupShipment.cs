/*
 * Holds the settings for one shipment group: an enabled flag, a group ID, receivers, payment
 * types, a RalriNia object and an international flag. Each property raises a change notice when
 * set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Models
{
    public class GroupShipment : BaseModel, ICloneable
    {
        private bool _Enabled;
        private string _GroupID;
        private ObservableCollection<Address> _ReceiverList;
        private List<Payment> _PaymentTypeList;
        private RalriNia _RalriNia;
        private bool _IntlShipment;

        
        public bool Enabled { get { return _Enabled; } set { _Enabled = value; OnPropertyChanged("Enabled"); } }
        /// <summary>
        /// 货件分组
        /// </summary>
        public string GroupID { get { return _GroupID; } set { _GroupID = value; OnPropertyChanged("GroupID"); } }
        /// <summary>
        /// 收件人联系人
        /// </summary>
        public ObservableCollection<Address> ReceiverList { get { return _ReceiverList; } set { _ReceiverList = value; OnPropertyChanged("ReceiverList"); } }
        /// <summary>
        /// 支付方式
        /// </summary>
        public List<Payment> PaymentTypeList { get { return _PaymentTypeList; } set { _PaymentTypeList = value; OnPropertyChanged("PaymentTypeList"); } }

        /// <summary>
        /// Every collection and the RalriNia object start non-null, so bindings and CloneObject can
        /// use them before anything is assigned.
        /// </summary>
        public GroupShipment()
        {
            Enabled = false;
            GroupID = "";
            ReceiverList = new ObservableCollection<Address>();
            PaymentTypeList = new List<Payment>();
            RalriNia = new RalriNia();
            IntlShipment = false;
        }
        /// <summary>
        /// RalriNia
        /// </summary>
        public RalriNia RalriNia { get { return _RalriNia; } set { _RalriNia = value; OnPropertyChanged("RalriNia"); } }
        /// <summary>
        /// 国际货件
        /// </summary>
        public bool IntlShipment { get { return _IntlShipment; } set { _IntlShipment = value; OnPropertyChanged("IntlShipment"); } }
        /// <summary>
        /// Provides ICloneable by returning the typed CloneObject result.
        /// </summary>
        public object Clone()
        {
            return this.CloneObject();
        }

        /// <summary>
        /// The receiver and payment lists are shared with the source rather than copied, so
        /// changing them in the clone also changes the original. Only RalriNia is copied deeply.
        /// </summary>
        public GroupShipment CloneObject()
        {
            GroupShipment p = new GroupShipment();
            p.Enabled = Enabled;
            p.GroupID = GroupID;
            p.PaymentTypeList = this.PaymentTypeList;
            p.ReceiverList = this.ReceiverList;
            // This needs RalriNia to be non-null, because the call is made on it directly.
            p.RalriNia = RalriNia.CloneObject();
            p.IntlShipment = IntlShipment;
            return p;
        }
    }
}
