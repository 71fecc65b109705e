/*
 * Wraps any object as a bindable list entry with an owner, an editable flag and a generated string
 * identity; every setter raises a property-change notification through BaseObject.
 */
using System;

namespace PriraVik.Desktop.Databases.Models
{
    public class DatabaseItem : BaseObject
    {
        private object _Item;
        private string _ID;
        private bool _editable;

        private string _Owner;
        public string Owner
        {
            get { return _Owner; }
            set { _Owner = value; OnPropertyChanged("Owner"); }
        }

        public bool Editable
        {
            get { return _editable; }
            set { _editable = value; OnPropertyChanged("Editable"); }
        }

        public string ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        public object Item
        {
            get { return _Item; }
            set { _Item = value; OnPropertyChanged("Item"); }
        }

        public DatabaseItem(object item, bool editable = true)
        {
            // Each instance gets a new GUID string, so two items wrapping the same object still
            // have distinct IDs; assigning ID later replaces it.
            ID = Guid.NewGuid().ToString();
            Item = item;
            Editable = editable;
        }
    }
}
