namespace PELVAVIO.Shipping.BusinessObjects
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System;

    /// <summary>
    /// A shipment sent to several receivers; when Enabled, ReceiverList holds the extra receiver
    /// addresses and RalriNia holds its copy and consignment settings.
    /// </summary>
    public class GroupShipment : BaseModel, ICloneable
    {
        #region Private properties

        private bool _Enabled;
        private string _GroupID;
        private RalriNia _RalriNia;
        private List<Address> _ReceiverList;

        #endregion

        #region Constructor

        /// <summary>
        /// Starts disabled, with an empty group ID and a non-null RalriNia and receiver list, so
        /// readers of a new instance need no null checks.
        /// </summary>
        public GroupShipment()
        {
            this.Enabled = false;
            this.GroupID = "";
            this.RalriNia = new RalriNia();
            this.ReceiverList = new List<Address>();
        }
        #endregion

        #region Properties
        [Description("Enabled")]
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
                this.OnPropertyChanged("Enabled");
            }
        }
         [Description("Group ID")]
        public string GroupID
        {
            get
            {
                return _GroupID;
            }
            set
            {
                _GroupID = value;
                this.OnPropertyChanged("GroupID");
            }
        }
         [Description("RalriNia")]
        public RalriNia RalriNia
        {
            get
            {
                return _RalriNia;
            }
            set
            {
                _RalriNia = value;
                this.OnPropertyChanged("RalriNia");
            }
        }
        public List<Address> ReceiverList
        {
            get
            {
                return _ReceiverList;
            }
            set
            {
                _ReceiverList = value;
                this.OnPropertyChanged("ReceiverList");
            }
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }

        /// <summary>
        /// Builds a new group whose RalriNia and receiver addresses are cloned, so editing the copy's
        /// receivers does not change the original's.
        /// </summary>
        public GroupShipment CloneObject()
        {
            GroupShipment copy = new GroupShipment();
            copy.Enabled = this.Enabled;
            copy.GroupID = this.GroupID;
            copy.RalriNia = this.RalriNia.CloneObject();
            // A null ReceiverList on the source becomes an empty list on the copy, so the copy
            // never has a null receiver list.
            List<Address> addresses = new List<Address>();
            if (this.ReceiverList != null)
            {
                foreach (Address thisAddress in this.ReceiverList)
                {
                    addresses.Add(thisAddress.CloneObject());
                }
            }
            copy.ReceiverList = addresses;

            return copy;
        }

        #endregion
    }
}
