/*
 * Holds a shipment's payment details: account type, account number and payment type, with each
 * setter raising OnPropertyChanged from BaseModel under the property's name. The constructor
 * starts both enums at NONE and the account number empty. CloneObject and Clone pass the whole
 * object to ReflectionCopy.DeepCopy and cast the result back to Payment.
 */
using System;
using PriraVik.BusinessObjects;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class Payment : BaseModel, ICloneable
    {

        #region Propertiies

        private Enums.PELVAVIOAccountType _AccountType;
        public Enums.PELVAVIOAccountType AccountType
        {
            get { return _AccountType; }
            set
            {
                _AccountType = value;
                OnPropertyChanged("AccountType");
            }
        }


        private string _AccountNumber;
        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                _AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }

        private Enums.PaymentTypes _PaymentType;
        public Enums.PaymentTypes PaymentType
        {
            get { return _PaymentType; }
            set
            {
                _PaymentType = value;
                OnPropertyChanged("PaymentType");
            }
        }

        #endregion

        #region Constructor
        public Payment()
            : base()
        {
            // An empty string rather than null, so AccountNumber returns a string before one is
            // entered.
            AccountNumber = "";
            PaymentType = Enums.PaymentTypes.NONE;
            AccountType = Enums.PELVAVIOAccountType.NONE;
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return CloneObject();
        }

        #endregion

        public Payment CloneObject()
        {
            return (Payment)ReflectionCopy.DeepCopy(this);
        }

    }
}
