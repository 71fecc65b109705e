/*
 * Holds an ordered list of concatenation items and an optional ManipulateData translation. It
 * raises PropertyChanged when the Items list itself is replaced, not when items are added to it or
 * removed from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    [Serializable]
    public class Concatenations : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event is raised only when a handler is attached, and the property name is passed as
        /// a literal string, so it must match the property being changed.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

        }
         private List<ConcatenationItem> _Items;
        public List<ConcatenationItem> Items
        {
            get { return _Items; }
            set
            {
                _Items = value;
                OnPropertyChanged("Items");
            }
        }

        public Concatenations()
        {
            Items = new List<ConcatenationItem>();
        }


        public ManipulateData Translation { get; set; }
        

        /// <summary>
        /// Add and Clear both recreate the list when Items was set to null, so callers need no
        /// check of their own. Recreating it through the setter also raises PropertyChanged for
        /// Items.
        /// </summary>
        public void Add(ConcatenationItem it)
        {
            if (Items == null)
            {
                Items = new List<ConcatenationItem>();
            }
            Items.Add(it);
        }

        public void Clear()
        {
            if (Items == null)
            {
                Items = new List<ConcatenationItem>();
            }
            Items.Clear();
        }
    }
}
