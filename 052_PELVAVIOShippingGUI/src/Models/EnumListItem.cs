/*
 * A bindable pairing of an enum value and its display text, as produced by EnumHelper.GetEnumList.
 */
using System;
using System.ComponentModel;

namespace PELVAVIO.Shipping.GUI.Models
{
    [System.Serializable]
    public class EnumListItem :PELVAVIO.Shipping.BusinessObjects.BaseModel
    {
        public EnumListItem()
        {
            this.Value = null;
            this._Description = "";

        }
        private Enum _Value;

        private string _Description;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; OnPropertyChanged("Description"); }
        }
        public Enum Value
        {
            get { return _Value; }
            set {
                _Value = value; OnPropertyChanged("Value"); }
        }
        /// <summary>
        /// An item never equals anything while its Value is null. It matches a plain enum value
        /// whose name is the same as its own value's name, or another EnumListItem with an equal
        /// Value. Anything else falls back to base.Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || Value == null)
                return false;
            else
            {
                if (obj.GetType().IsEnum)
                {
                    if (obj.ToString() == Value.ToString()) return true;
                }
                else if (obj.GetType() == typeof(EnumListItem))
                {
                    EnumListItem e = (EnumListItem)obj;
                    if (e.Value == Value) return true;
                }
                return base.Equals(obj);
            }
        }
    }
}
