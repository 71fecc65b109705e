using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// URSA (including PDX) provides carrier assignment and routing codes required by PriraVik
    /// hubs to process domestic express packages. Specific requirements for your hub may differ.
    /// </summary>
    [Serializable]
    public class Ursa : ICloneable
    {
        
        private string _URSAPrefix;
        private string _URSACode;
        #region Accessors
        [Description("URSA Prefix")]
        public string URSAPrefix
        {
            get
            {
                return _URSAPrefix;
            }
            set
            {
                _URSAPrefix = value;
            }
        }
        [Description("URSA Code")]
        public string URSACode
        {
            get
            {
                return _URSACode;
            }
            set
            {
                _URSACode = value;
            }
        }
        #endregion

        /// <summary>
        /// Both codes start as "" so that clones and callers never see null.
        /// </summary>
        public Ursa()
        {            
            this.URSACode = "";
            this.URSAPrefix = "";
        }

        #region ICloneable Members

        /// <summary>
        /// Both members are strings, so the copy is independent of this instance.
        /// </summary>
        public Ursa CloneObject()
        {
            Ursa U = new Ursa();
            U.URSACode = this.URSACode;
            U.URSAPrefix = this.URSAPrefix;
            return U;
        }

        public object Clone()
        {
            return this.CloneObject();
        }

        #endregion
    }
}
