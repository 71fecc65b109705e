/*
 * Wraps any label element for the designer, adding a selection flag and a random GUID string as
 * ID, and raising PropertyChanged when each changes. When the wrapped object is a BaseLabelItem,
 * every property change inside it is re-raised as a change of Item, so bindings on the wrapper
 * refresh when the element itself is edited.
 */
using System;
using System.ComponentModel;
using System.Windows;
using PriraVik.Label.PaperLabel;

namespace PriraVik.Label.PaperLabelDesigner.Models
{
    public class LabelItem : INotifyPropertyChanged
    {
        private Object _item;
        private string _ID;
        private bool _isSelected;
        public Object Item
        {
            get { return _item; }
            set { _item = value; OnPropertyChanged("Item");
            // Only BaseLabelItem elements get this forwarding; other objects raise Item only when
            // Item is reassigned.
            if (_item is BaseLabelItem)
            {
                ((BaseLabelItem)Item).PropertyChanged += new PropertyChangedEventHandler(LabelItem_PropertyChanged);
            }
            }
        }

        void LabelItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Item");
        }

        public Boolean isSelected
        {
            get { return (_isSelected); }
            set { _isSelected = value; OnPropertyChanged("isSelected"); }
        }

        public string ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        public LabelItem(Object o)
        {
            this.Item = o;
            // Each wrapper gets its own GUID, so two wrappers around one object still have
            // distinct IDs.
            this.ID = Guid.NewGuid().ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(String propertyname)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyname));
            }
        }
    }
}
