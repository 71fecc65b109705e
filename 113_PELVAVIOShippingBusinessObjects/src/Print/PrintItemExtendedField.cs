using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Print
{
    /// <summary>
    /// A key value pair holding extra information for a print item
    /// </summary>
    [Serializable]
    public class PrintItemExtendedField : BaseModel, System.ICloneable
    {
        #region Declarations

        /// <summary>
        /// Both values start as empty strings, so a new instance never holds null.
        /// </summary>
        private string _Key;
        private string _Value;

        #endregion

        #region Constructors

        public PrintItemExtendedField() 
        {
            Key = string.Empty;
            Value = string.Empty;
        }

        #endregion

        #region Properties

        public string Key
        {
            get { return _Key; }
            set
            {
                this._Key = value;
                OnPropertyChanged("Key");
            }
        }

        public string Value
        {
            get { return _Value; }
            set
            {
                this._Value = value;
                OnPropertyChanged("Value");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clone method from ICloneable Interface
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Returns the same copy as CloneObject, typed as object.
            return CloneObject();
        }

        /// <summary>
        /// CloneObject to fully clone every property in this object
        /// </summary>
        /// <returns></returns>
        public PrintItemExtendedField CloneObject()
        {
            // Strings are immutable, so copying the references gives an independent clone.
            PrintItemExtendedField _clone = new PrintItemExtendedField();

            // Null is turned into an empty string, so a clone never carries null even if the
            // source was given null.
            _clone.Key = this.Key != null ? this.Key : string.Empty;
            _clone.Value = this.Value != null ? this.Value : string.Empty;

            return _clone;
        }

        #endregion
    }
}
