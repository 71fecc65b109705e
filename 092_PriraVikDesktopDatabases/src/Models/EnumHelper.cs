/*
 * Turns enum values into display items. GetEnumList walks a type's values and pairs each with
 * GetEnumDescription's text. That method looks up a resource string named by the enum type and
 * member in the shared language resources, falling back to the member name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.Databases.Models
{
    public static class EnumHelper
    {
       
        /// <summary>
        /// Items come in Enum.GetValues order, ascending by value; a value that several names share
        /// appears once.
        /// </summary>
        public static List<EnumListItem> GetEnumList(Type t)
        {
            var rtn = new List<EnumListItem>();
            // Enum.GetValues throws ArgumentException when t is not an enum type.
            foreach (var item in Enum.GetValues(t).Cast<object>().Distinct())
            {
                var description = GetEnumDescription((Enum)item);

                rtn.Add(new EnumListItem()
                {
                    Value = (Enum)item,
                    Description = description
                });

            }

            return rtn;
        }

        public static string GetEnumDescription(Enum e)
        {
            try
            {
                // For example, member Air of an enum Modes builds the resource name "Modes_Air".
                var str = e.GetType().Name + "_" + e;
                var type = typeof(PriraVik.Languages.Resources.Resources);
                // A new ResourceManager is built on every call, and GetString looks up the current
                // UI culture.
                var manager = new System.Resources.ResourceManager(type.FullName, type.Assembly);
                var name = manager.GetString(str);
                // A missing or empty resource, or an exception during lookup, yields the plain
                // member name; a found string is returned trimmed.
                if (string.IsNullOrEmpty(name)) return e.ToString();
                return name.Trim();
            }
            catch (Exception)
            {
                return e.ToString();
            }
        }
    }

    [Serializable]
    public class EnumListItem : BaseObject
    {
        private Enum _Value;
        private string _Description;

        public EnumListItem()
        {
            Value = null;
            _Description = "";
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; OnPropertyChanged("Description"); }
        }

        public Enum Value
        {
            get { return _Value; }
            set { _Value = value; OnPropertyChanged("Value"); }
        }

        /// <summary>
        /// True for an enum whose text equals Value's text, or for an EnumListItem that matches;
        /// otherwise the base comparison decides. A null argument or null Value gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (null == obj || null == Value) return false;

            if (obj.GetType().IsEnum)
            {
                if (obj.ToString() == Value.ToString())
                    return true;
            }
            else if (obj.GetType() == typeof(EnumListItem))
            {
                var en = (EnumListItem)obj;
                if (en.Value == Value)
                    return true;
            }

            return base.Equals(obj);
        }
    }
}
