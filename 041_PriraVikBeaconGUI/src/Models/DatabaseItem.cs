/*
 * Bindable wrapper that gives any object a GUID-string ID, an owner name and an editable flag.
 * Each setter raises PropertyChanged under its own literal name.
 */
using System;

namespace PriraVik.Beacon.GUI.Models
{
    public class DatabaseItem : BaseModel
    {
        private Object _Item;
        private String _ID;
        private bool _editable;
        private string _Owner;

        public String Owner
        {
            get { return _Owner; }
            set { _Owner = value; OnPropertyChanged("Owner"); }
        }

        public bool Editable
        {
            get { return _editable; }
            set { _editable = value; OnPropertyChanged("Editable"); }
        }

        public String ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        public Object Item
        {
            get { return _Item; }
            set { _Item = value; OnPropertyChanged("Item"); }
        }

        /// <summary>
        /// Every instance gets a new GUID string as its ID, so two wrappers of the same object
        /// still differ. Editable defaults to true, and Owner starts null.
        /// </summary>
        public DatabaseItem(Object item, bool editable = true)
        {
            ID = Guid.NewGuid().ToString();

            Item = item;

            Editable = editable;
        }
    }
}
