/*
 * Abstract base for special-service options: each carries an option type and an enabled flag, and
 * both setters raise change notifications. A code and a description are derived from the current
 * option type through ReflectionCopy. The constructor starts every instance disabled with type
 * NONE, and subclasses such as ATRDocumentation set their own type afterwards in their
 * constructors.
 */
using System;
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable]
    public abstract class BaseSpecialService : BaseModel
    {
        #region Constructors
        public BaseSpecialService()
        {
            Enabled = false;
            OptionType = Enums.SpecialServiceTypes.NONE;
        }
        #endregion
        #region Properties
        bool _Enabled;
        Enums.SpecialServiceTypes _OptionType;

        [Description("NOTIMPORTABLE")]
        public Enums.SpecialServiceTypes OptionType
        {
            get { return _OptionType; }
            set { _OptionType = value; OnPropertyChanged("OptionType"); }
        }
        /// <summary>
        /// Recomputed on every read; setting OptionType raises no notification for this property or
        /// for SpecialServiceDescription.
        /// </summary>
        public string OptionTypeCode
        {
            get
            {
                return ReflectionCopy.GetPELVAVIOConversion(OptionType);
            }
        }
        public string SpecialServiceDescription
        {
            get
            {
                return ReflectionCopy.GetDescription(OptionType);
            }
        }
        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; OnPropertyChanged("Enabled"); }
        }
        #endregion
    }
}
