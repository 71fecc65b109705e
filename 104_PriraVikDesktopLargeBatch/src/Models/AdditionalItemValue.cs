/*
 * Holds one extended data item together with the value entered for it, and raises change
 * notifications so a bound view can update. TextField and ComboField choose the input control: a
 * free text box when the item has no allowed values, and a combo box otherwise.
 */
using System;
using System.Linq;
using System.Windows;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.LargeBatch.Models
{
    public class AdditionalItemValue: BaseModel
    {
        ExtendedDataItem _Item;
        string _Value;
        bool _IsSet;
        bool _IsNotSet;


        public ExtendedDataItem Item
        {
            get { return this._Item; }
            set
            {
                this._Item = value;
                this.OnPropertyChanged("Item");
            }
        }

        public bool IsSet
        {
            get { return this._IsSet; }
            set
            {
                this._IsSet = value;
                this.OnPropertyChanged("IsSet");
            }
        }

        /// <summary>
        /// Visible only when AllowedValues is empty. Its test is the exact complement of
        /// ComboField's, so for a given item exactly one of the two is Visible.
        /// </summary>
        public Visibility TextField
        {
            get
            {
                if (Item.AllowedValues.Count < 1) return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        public Visibility ComboField
        {
            get
            {
                if (Item.AllowedValues.Count > 0) return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }


        public string Value
        {
            get { return this._Value; }
            set
            {
                this._Value = value;
                this.OnPropertyChanged("Value");
            }
        }


        public AdditionalItemValue()
        {
            this._Item = new Client.Infrastructure.Services.ExtendedDataItem();
            this._Value = "";
            this._IsSet = false;
            this._IsNotSet = true;
        }

        /// <summary>
        /// Wraps an existing item. Value starts empty and IsSet false, the same as in the
        /// parameterless constructor.
        /// </summary>
        public AdditionalItemValue(ExtendedDataItem items)
        {
            this._Item = items;
            this._Value = "";
            this._IsSet = false;
            this._IsNotSet = true;
        }
    }
}
