/*
 * Holds a certificate of origin type and number, both raising change notifications, and derives
 * whether the document is in use from the type alone. The constructor starts with type NONE and an
 * empty number, so a new document reports Enabled as false.
 */
using System;
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable]
    public class CertificateOfOriginDocument : BaseModel, ICloneable
    {
        #region Constructors
        public CertificateOfOriginDocument()
            :base()
        {
            CertificateOfOrigin = PELVAVIO.Shipping.BusinessObjects.CertificateOfOrigin.NONE;
            Number = "";
        }
        #endregion
        #region Properties
        private CertificateOfOrigin _CertificateOfOrigin;
        private string _Number;

        /// <summary>
        /// True for any type other than NONE, whatever the Number holds; it has no setter and
        /// raises no notification of its own.
        /// </summary>
        public bool Enabled { get { return CertificateOfOrigin != PELVAVIO.Shipping.BusinessObjects.CertificateOfOrigin.NONE; } }
        /// <summary>
        /// Getter and setter for the certificate of origin number.
        /// </summary>
        [Description("Certificate of Origin Number")]
        public string Number
        {
            get { return _Number; }
            set { _Number = value; OnPropertyChanged("Number"); }
        }
        [Description("Certificate of Origin Type")]
        public CertificateOfOrigin CertificateOfOrigin 
        {
            get { return _CertificateOfOrigin; }
            set { _CertificateOfOrigin = value; OnPropertyChanged("CertificateOfOrigin"); }
        }

        #endregion
        #region ICloneable members

        public object Clone()
        {
            return CloneObject();
        }
        #endregion
        #region Methods
        /// <summary>
        /// The clone method.
        /// </summary>
        public CertificateOfOriginDocument CloneObject()
        {
            // Only the type and the number are copied, which is the whole state because Enabled is
            // derived from the type.
            CertificateOfOriginDocument cod = new CertificateOfOriginDocument();
            cod.CertificateOfOrigin = CertificateOfOrigin;
            cod.Number = Number;
            return cod;
        }
        #endregion
    }
}
