/*
 * Turns enum values into display items. GetEnumList walks every value of a type and pairs it with
 * text from GetEnumDescription, which looks up a resource keyed by type and value name and falls
 * back to the value's own name. EnumListItem holds each pair and raises change notifications. Its
 * Equals matches either another item or a bare enum value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using PriraVik.Languages.Resources;

namespace PriraVik.Desktop.GUI.PELVAVIO.Import.Models
{
    public static class EnumHelper
    {
        public static List<EnumListItem> GetEnumList(Type t)
        {
            List<EnumListItem> list = new List<EnumListItem>();

            foreach (Enum item in Enum.GetValues(t))
            {
                string description = EnumHelper.GetEnumDescription(item);

                list.Add(new EnumListItem()
                {
                    Value = item,
                    Description = description
                });
            }
            return list;
        }
   
        public static string GetEnumDescription(Enum e)
        {
            try
            {
                var enumType = e.GetType();
                // Keys take the form TypeName_ValueName, so ImportResultType.Fail is looked up as
                // "ImportResultType_Fail".
                string resourceKey = enumType.Name + "_" + e.ToString();

                var resClass = typeof(Resources);
                // A new ResourceManager is built on each call, and GetString below uses the
                // current UI culture.
                ResourceManager resourceManager = new ResourceManager(resClass.FullName, resClass.Assembly);

 

                string r = resourceManager.GetString(resourceKey);
                // A missing or empty entry falls back to the enum name; found text is trimmed.
                if (string.IsNullOrEmpty(r))
                    return e.ToString();
                else
                    return r.Trim();
            }
            catch (Exception ex)
            {
                // Any lookup failure also yields the plain enum name.
                return e.ToString();
            }
        }


    }

    [Serializable]
    public class EnumListItem : BaseModel
    {
        private Enum _Value;
        private string _Description;

        public EnumListItem()
        {
            this.Value = null;
            this._Description = "";
        }

        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }
        public Enum Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null || this.Value == null)
                return false;

            // A bare enum matches when its name equals this item's value name; the two enum types
            // are not compared.
            if (obj.GetType().IsEnum)
            {
                if (obj.ToString() == this.Value.ToString())
                    return true;
            }
            else if (obj.GetType() == typeof(EnumListItem))
            {
                EnumListItem el = (EnumListItem)obj;
                if (object.Equals(el.Value, this.Value))
                    return true;
            }
            // Otherwise equality falls back to reference identity, since BaseModel does not
            // override Equals.
            return base.Equals(obj);
        }

    }
}
