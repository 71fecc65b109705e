/*
 * Models the pieces of a concatenated output value: each ConcatenationItem is either literal typed
 * text or a source column with its own manipulations. Concatenations holds the ordered list and
 * raises a change notification when the whole list is replaced. ConversionItem is a key/value
 * pair; a list of these is the stored setting for a text conversion translation.
 */
using PriraVik.DataHelper.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// Used to build the concatenation/resulting output item
    /// Will consist of either a text value (as typed) or a
    /// data column which will include a translation
    /// </summary>
    [Serializable]
    public class ConcatenationItem
    {
        /// <summary>
        /// Chooses which member Name reads. The String type uses TextValue; any other value uses
        /// ColumnValue and its manipulations.
        /// </summary>
        public ConcatendatedItemType ItemType { get; set; }
        public string TextValue { get; set; }
        public DataColumn ColumnValue { get; set; }
        /// <summary>
        /// A fresh GUID string from the constructor identifies the item; equal text or column
        /// values never share an ID.
        /// </summary>
        public string ID { get; set; }
        public string Name
        {
            get
            {
                if (ItemType == ConcatendatedItemType.String)
                {
                    return this.TextValue;
                }
                else
                {
                    try
                    {
                        // Example: a column named "Phone" whose manipulations render as
                        // "UpperCase()" gives "Phone(UpperCase())". An empty rendering gives just
                        // "Phone".
                        string name = "";
                        name = this.ColumnValue.SourceColumnName;
                        string val = this.ColumnValue.Manipulations.ValToString;
                        if (val.Length > 0)
                        {
                            name = name + "(" + val + ")";
                        }
                        return name;
                    }
                    catch (Exception)
                    {
                    }
                }
                return "";
            }
        }
        public ConcatenationItem()
        {
            // Defaults to an empty literal but still creates a column, so switching ItemType later
            // does not leave Name reading a null column.
            ItemType = ConcatendatedItemType.String;
            TextValue = "";
            ColumnValue = new DataColumn();
            ID = Guid.NewGuid().ToString();
        }
    }

    [Serializable()]
    public class Concatenations : INotifyPropertyChanged
    {
        List<ConcatenationItem> _Items;

        /// <summary>
        /// The field: target puts NonSerialized on the generated delegate field, so BinaryFormatter
        /// skips subscribers. After deserialization the event is null until someone subscribes
        /// again, which the null check below allows for.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public List<ConcatenationItem> Items {
            get { return _Items; }
            // Only replacing the whole list raises "Items". Adding to or clearing the existing
            // list changes it without any notification.
            set { _Items = value; OnPropertyChanged("Items"); } }

        /// <summary>
        /// Inializes the class items on load
        /// </summary>
        public Concatenations()
        {
            Items = new List<ConcatenationItem>();
        }

        public ManipulateData Translation { get; set; }

        #region Method Casts

        public void Add(ConcatenationItem it)
        {
            // Items can be set to null through its setter, so the list is recreated first. This
            // recreation raises the "Items" notification.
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
        #endregion
    }

    [Serializable]
    public class ConversionItem
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public ConversionItem()
        {
            Key = "";
            Value = "";
        }

        public ConversionItem(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
