/*
 * Holds one option as a pair of an OptionType value and a string Value, with each setter storing
 * the value and passing the property name to OnPropertyChanged inherited from BaseModel.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Print
{
    [Serializable]
    public class CustomOption : BaseModel
    {
        #region Declarations

        private CustomOptionType _OptionType;
        private string _Value;

        #endregion

        #region Constructors

        public CustomOption() 
        {
            // Both values are assigned through the properties, so a new instance starts at None
            // and an empty string instead of null, and notifications already fire during
            // construction.
            this.OptionType = CustomOptionType.None;
            this.Value = string.Empty;
        }
        #endregion

        #region Properties

        public CustomOptionType OptionType
        {
            get { return _OptionType; }
            set
            {
                this._OptionType = value;
                OnPropertyChanged("OptionType");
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
    }
}
