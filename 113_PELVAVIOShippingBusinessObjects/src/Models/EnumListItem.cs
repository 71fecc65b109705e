using System;
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// EnumListItem converts an Enum to a list of description like the one used in the BoxItem
    /// </summary>
    [Serializable]
    public class EnumListItem : BaseModel
    {
        /// <summary>
        /// Enum Value
        /// </summary>
        private Enum _Value;

        /// <summary>
        /// Description
        /// </summary>
        string _Description;

        public EnumListItem()
            : base()
        {
            // A new item has no value, and Equals always returns false until a value is set.
            Value = null;
            _Description = "";
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return _Description; }
            set { _Description = value; OnPropertyChanged("Description"); }
        }

        /// <summary>
        /// Gets or sets the enum value.
        /// </summary>
        /// <value>The value.</value>
        public Enum Value
        {
            get { return _Value; }
            set { _Value = value; OnPropertyChanged("Value"); }
        }

        /// <summary>
        /// checks if the object in question is the same as this instance
        /// </summary>
        /// <param name="obj">object to comapre to</param>
        /// <returns>true if they are the same, false otherwise</returns>
        public override bool Equals(object obj)
        {
            // first check for nulls
            if (obj == null || Value == null) return false;

            // next check for a straight enum comparison */
            if (obj.GetType().IsEnum)
            {
                // A raw enum matches by name only, so values with the same name in different enum
                // types are treated as equal.
                if (obj.ToString() == Value.ToString()) return true;
            }
            else
            {   // we might have received a different object of this type
                // in wich case we check the enum type rather than the object
                // and then see if they are the same enum value
                if (obj.GetType() == typeof(EnumListItem))
                {
                    EnumListItem el = (EnumListItem)obj;
                    // Another item matches when both hold equal values of the same enum type.
                    if (Value.Equals(el.Value)) return true;
                }
            }

            // Otherwise, equality falls back to the base comparison. GetHashCode is not overridden
            // to match this Equals.
            return base.Equals(obj);
        }
    }
}
