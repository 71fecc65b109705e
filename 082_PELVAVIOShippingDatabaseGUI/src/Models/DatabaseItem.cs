/*
 * Wraps an arbitrary object for the database views with a generated ID, an owner name and an
 * editable flag, and raises PropertyChanged through BaseModel on every set, even when the new
 * value equals the old one.
 */
using System;

namespace PELVAVIO.Shipping.Database.GUI.Models
{
    /// <summary>
    /// DatabaseItem.cs
    /// </summary>
    public class DatabaseItem : BaseModel
    {
        private object _Item;
        private string _ID;
        private bool _editable;
        private string _Owner; 

        /// <summary>
        /// Owner
        /// </summary>
        public string Owner
        {
            get { return _Owner; }
            set { _Owner = value; OnPropertyChanged("Owner"); }
        }
        /// <summary>
        /// Editable Prop
        /// </summary>
        public bool Editable
        {
            get { return _editable; }
            set { _editable = value; OnPropertyChanged("Editable"); }
        }


        /// <summary>
        /// ID
        /// </summary>
        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }
        /// <summary>
        /// Item
        /// </summary>
        public object Item
        {
            get
            {
                return _Item;
            }
            set
            {
                _Item = value;
                OnPropertyChanged("Item");
            }
        }

        /// <summary>
        /// DatabaseItem
        /// </summary>
        /// <param name="item">object</param>
        public DatabaseItem(object item, bool Editable = true)
        {
            // The ID is a fresh GUID string for each construction, so two items wrapping the same
            // object still get different IDs. Assigning through the properties here raises change
            // notifications before any listener can have subscribed.
            ID = Guid.NewGuid().ToString();
            this.Item = item;
            this.Editable = Editable;
        }
    }
}
