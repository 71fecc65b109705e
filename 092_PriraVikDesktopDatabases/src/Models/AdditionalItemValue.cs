/*
 * Pairs one extended data item with a string value the user enters, for binding in a WPF view.
 * TextField and ComboField are mirror images: a free-text field shows when the item has no allowed
 * values, and a combo box shows when it has any. Exactly one of the two is therefore visible.
 */
using PriraVik.Client.Infrastructure.Services;
using System;
using System.Linq;
using System.Windows;

namespace PriraVik.Desktop.Databases.Models
{
    public class AdditionalItemValue:BaseObject
    {
        ExtendedDataItem _Item;
        string _Value;
        bool _IsSet;
        bool _IsNotSet;
        public ExtendedDataItem Item
        {
            get { return _Item; }
            set { _Item = value;OnPropertyChanged("Item"); }
        }
        public bool IsSet
        {
            get { return _IsSet; }
            set {
                _IsSet = value;
                OnPropertyChanged("IsSet");
            }
        }
        /// <summary>
        /// Both getters read Item.AllowedValues, so Item must be set. For example, an item with
        /// three allowed values has a Count of 3, which makes this Collapsed and ComboField
        /// Visible.
        /// </summary>
        public Visibility TextField
        {
            get
            {
                if (Item.AllowedValues.Count < 1)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }
        public Visibility ComboField
        {
            get
            {
                if (Item.AllowedValues.Count > 0)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }
        public string Value
        {
            get { return _Value; }
            set { _Value = value;OnPropertyChanged("Value"); }
        }
        /// <summary>
        /// Both constructors start with an empty Value and IsSet false. The parameterless one
        /// supplies a new ExtendedDataItem so that Item is not null when the visibility getters
        /// read it.
        /// </summary>
        public AdditionalItemValue()
        {
            _Item = new ExtendedDataItem();
            _Value = "";
            _IsSet = false;
            _IsNotSet = true;
        }
        public AdditionalItemValue(ExtendedDataItem items)
        {
            _Item = items;
            _Value = "";
            _IsSet = false;
            _IsNotSet = true;
        }
    }
}
