/*
 * A serializable, cloneable pairing of an enum value with a display description. Setters raise
 * change notifications, while the constructors write the fields directly and so raise none.
 */
using System;
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    [Serializable()]
    public class TranslatedCombo : BaseModel, ICloneable
    {
        private string _Description;
        private Enum _Enum;
        public TranslatedCombo()
        {
            // Leaves the enum null and the description empty.
            _Description = "";
        }
        public TranslatedCombo(Enum e, string d)
        {
            _Enum = e;
            // A null description becomes an empty string, and surrounding whitespace is trimmed,
            // so " Box " is stored as "Box".
            _Description = (d??"").Trim();
        }

        public TranslatedCombo(Enum e)
        {
            _Enum = e;

            // The description falls back to the enum's own name; e must not be null here, or
            // ToString throws.
            _Description = e.ToString();
        }
        public Enum Enum
        {
            get
            {
                return _Enum;
            }
            set
            {
                _Enum = value;
                OnPropertyChanged("Enum");
            }
        }
        public string Description { get { return _Description; } set { _Description = value; OnPropertyChanged("Description"); } }

        public object Clone()
        {
            // Returns the result of CloneObject, so both clone forms give the same copy.
            return this.CloneObject();
        }

        public TranslatedCombo CloneObject()
        {
            return (TranslatedCombo)ReflectionCopy.DeepCopy(this);
        }
    }
}
