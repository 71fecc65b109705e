/*
 * Bindable description of one extra input field, whose Value is always kept as a string.
 * ObjectType and AllowedValues decide how the field is shown and which typed views of the value
 * apply. Setting ObjectType to an enum, or setting any non-null AllowedValues, rebuilds
 * MultiSelectItems with one unselected MultipleItem per enum value or allowed string, so the
 * setter called last decides the list. Boolean, date and enum accessors convert to and from Value,
 * and the Selected properties read back the checked options.
 */
using PriraVik.Client.Infrastructure.EnumHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PriraVik.Beacon.GUI.Models
{
    public class AdditionalDataItem : BaseModel
    {
        private String _UniqueKey;

        public String UniqueKey
        {
            get { return _UniqueKey; }
            // Setters raise PropertyChanged through GetCurrentMethod: inside set_UniqueKey the
            // name is "set_UniqueKey", and Substring(4) leaves "UniqueKey".
            set { _UniqueKey = value; OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// These flags pick one editor per type. DateTime gives DateTimeField, and String with no
        /// allowed values gives TextBox. Any non-empty AllowedValues makes isObjectList true,
        /// whatever the type.
        /// </summary>
        public bool DateTimeField { get { if (ObjectType == typeof(DateTime)) return true; else return false; } }

        public bool TextBox { get { if (ObjectType == typeof(DateTime)) return false; else if (ObjectType == typeof(String) && (AllowedValues == null || AllowedValues.Count < 1)) return true; else return false; } }

        public bool isObjectList { get { if (AllowedValues == null || AllowedValues.Count < 1) return false; else return true; } }

        private String _Description;

        private String _Value;

        private bool _MultiSelect;

        private bool _SingleSelect;

        public bool MultiSelect
        {
            get { return _MultiSelect; }
            set
            {
                _MultiSelect = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
                // SingleSelect is derived from MultiSelect, so its change is announced here too.
                OnPropertyChanged("SingleSelect");
            }
        }

        public bool SingleSelect
        {
            get
            {
                return !MultiSelect;
            }
        }

        /// <summary>
        /// Label is false only for Boolean fields.
        /// </summary>
        public bool Label
        {
            get
            {
                if (ObjectType == typeof(Boolean)) return false;

                return true;
            }
        }

        public bool IsBool
        {
            get { return ObjectType == typeof(Boolean); }
        }

        private List<MultipleItem> _MultiSelectItems;

        private List<String> _AllowedValues;

        private Type _ObjectType;

        public bool ValueBool
        {
            get
            {
                // The comparison ignores case: "true" and "TRUE" both read as true, and anything
                // else, null included, reads as false. The setter writes "True" or "False".
                if (Value == null) return false;
                if (Value.ToUpper() == "TRUE") return true;
                return false;
            }
            set
            {
                this.Value = value.ToString();
            }
        }

        public DateTime ValueDate
        {
            get
            {
                // A null Value reads as the current time. When parsing fails, TryParse sets result
                // to DateTime.MinValue, so an empty or unparseable Value, such as the
                // constructor's empty string, reads as MinValue. The setter stores ToString in the
                // current culture's format.
                if (Value == null) return DateTime.Now;
                DateTime result = DateTime.Now;

                DateTime.TryParse(Value, out result);

                return result;
            }
            set
            {
                this.Value = value.ToString();
            }
        }

        public bool IsEnum
        {
            get
            {
                // A null ObjectType throws on IsEnum, which is caught here, giving false.
                try
                {
                    return ObjectType.IsEnum;
                }
                catch (Exception) { }

                return false;
            }
        }

        public Enum EnumValue
        {
            get
            {
                // Returns null when ObjectType or Value is null, when the type is not an enum, or
                // when Value names no member; Enum.Parse also accepts numeric strings. The setter
                // stores the member name via ToString.
                try
                {
                    if (ObjectType.IsEnum)
                    {
                        return (Enum)Enum.Parse(ObjectType, Value);
                    }
                }
                catch (Exception) { }

                return null;
            }
            set
            {
                Value = value.ToString();
            }
        }

        public List<Enum> EnumValuz
        {
            get
            {
                // Lists every member of the enum type, or returns an empty list for non-enum or
                // null types.
                try
                {
                    if (ObjectType.IsEnum)
                    {
                        List<Enum> values = new List<Enum>();
                        foreach (Enum single in Enum.GetValues(ObjectType))
                        {
                            values.Add(single);
                        }

                        return values;
                    }
                }
                catch (Exception) { }

                return new List<Enum>();
            }
        }

        public List<MultipleItem> MultiSelectItems
        {
            get { return _MultiSelectItems; }
            set { _MultiSelectItems = value; OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }

        public List<String> AllowedValues
        {
            get { return _AllowedValues; }
            set
            {
                _AllowedValues = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));

                // A non-null list, even an empty one, replaces MultiSelectItems with one
                // unselected item per string. This drops earlier selections and any enum items
                // built by ObjectType; null leaves the current items.
                if (value != null)
                {
                    this.MultiSelectItems = new List<MultipleItem>();
                    foreach (String val in _AllowedValues)
                    {
                        MultipleItem item = new MultipleItem();
                        item.Value = val;
                        MultiSelectItems.Add(item);
                    }
                }
            }
        }

        public Type ObjectType
        {
            get { return _ObjectType; }
            set
            {
                _ObjectType = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));

                // For enum types, replaces MultiSelectItems with one unselected item per enum
                // value, boxed as the enum itself; other types leave the list unchanged.
                try
                {
                    if (value != null)
                    {
                        if (value.IsEnum)
                        {
                            this.MultiSelectItems = new List<MultipleItem>();
                            foreach (var val in Enum.GetValues(ObjectType))
                            {
                                MultipleItem item = new MultipleItem();
                                item.Value = val;
                                MultiSelectItems.Add(item);
                            }
                        }
                    }
                }
                catch (Exception) { }
            }
        }

        public string Value
        {
            get { return _Value; }
            set { _Value = value; OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }

        public String Description
        {
            get { return _Description; }
            set { _Description = value; OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }

        public List<Enum> SelectedEnums
        {
            get
            {
                List<Enum> selected = new List<Enum>();
                // Works only when ObjectType is an enum, casting each selected value to Enum. If a
                // selected value is a string, as with items rebuilt from AllowedValues, the cast
                // throws and is caught, and the items gathered so far are returned.
                try
                {
                    if (ObjectType != null)
                    {
                        if (ObjectType.IsEnum && this.MultiSelectItems != null)
                        {
                            if (MultiSelectItems.Count > 0)
                            {
                                foreach (MultipleItem item in MultiSelectItems.Where(k => k.Selected == true))
                                {
                                    selected.Add((Enum)item.Value);
                                }
                            }
                        }
                    }
                }
                catch (Exception) { }

                return selected;
            }
        }

        public List<String> SelectedValues
        {
            get
            {
                // Returns ToString of each selected non-null value, so enum items appear as their
                // member names; the list is empty when MultiSelectItems is null.
                List<String> selected = new List<String>();
                try
                {
                    if (MultiSelectItems != null)
                    {
                        foreach (MultipleItem item in MultiSelectItems.Where(k => k.Selected == true))
                        {
                            if(item.Value != null)
                            selected.Add(item.Value.ToString());
                        }
                    }
                }
                catch (Exception) { }

                return selected;
            }
        }

        string timeformat = "MM/dd/yyyy HH:mm";

        public AdditionalDataItem()
        {
            // A String ObjectType leaves MultiSelectItems untouched, and the empty AllowedValues
            // list then rebuilds it as a new empty list. A new item therefore starts with no
            // options and TextBox true.
            this.MultiSelectItems = new List<MultipleItem>();
            MultiSelect = false;
            Description = "";
            Value = "";
            this.ObjectType = typeof(String);
            UniqueKey = "";
            this.AllowedValues = new List<string>();
        }

        public AdditionalDataItem Clone()
        {
            // Setting ObjectType and AllowedValues on the copy rebuilds its options unselected, so
            // the loop below replaces them with clones of this item's options, keeping their
            // selections. AllowedValues is the same list instance as the source's, while the
            // option items are new objects holding the same Value references.
            AdditionalDataItem item = new AdditionalDataItem();

            item.Description = this.Description;
            item.Value = this.Value;
            item.ObjectType = this.ObjectType;
            item.UniqueKey = this.UniqueKey;
            item.AllowedValues = this.AllowedValues;
            item.MultiSelect = this.MultiSelect;
            item.MultiSelectItems = new List<MultipleItem>();
            foreach (MultipleItem single in MultiSelectItems)
            {
                item.MultiSelectItems.Add(single.Clone());
            }

            return item;
        }
    }

    /// <summary>
    /// One selectable option: an arbitrary value, a display string and a bindable Selected flag.
    /// </summary>
    public class MultipleItem : BaseModel
    {
        private Object _Value;
        private Boolean _Selected;

        public MultipleItem Clone()
        {
            MultipleItem clone = new MultipleItem();
            clone.Value = this.Value;
            clone.Selected = this.Selected;

            return clone;
        }

        public Object Value
        {
            get { return _Value; }
            set { _Value = value; OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }

        public string DisplayedValue
        {
            // Returns empty for null; enum values go through EnumGetDescription.GetDescription,
            // and anything else through ToString.
            get {
                if (Value == null) return "";

                if (this.Value.GetType().IsEnum)
                {
                    return EnumGetDescription.GetDescription((Enum)Value);
                }
                else
                {
                    return Value.ToString();
                }
            }
        }

        public Boolean Selected
        {
            get { return _Selected; }
            set { _Selected = value; OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }

        public MultipleItem()
        {
            // A new option holds an empty string and is unselected.
            Value = "";
            Selected = false;
        }
    }
}
