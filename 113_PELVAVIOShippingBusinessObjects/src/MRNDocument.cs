/*
 * Holds an MRN document's kind, number, city and optional date, each raising a change notification
 * when set, with copies made through ReflectionCopy.DeepCopy.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class MRNDocument : BaseModel
    {
        private MRN _TRN_MRN;
        private string _Number;
        private string _CityName;
        private DateTime? _Date;

        /// <summary>
        /// Writes the backing fields directly, so no notifications fire during construction. The
        /// document starts with TRN_MRN NONE, empty text and no date.
        /// </summary>
        public MRNDocument()
        {
            _TRN_MRN = MRN.NONE;
            _Number = "";
            _CityName = "";
            _Date = null;
        }

        /// <summary>
        /// Derived on each read: any TRN_MRN other than NONE enables the document. No separate
        /// Enabled notification is raised when TRN_MRN changes.
        /// </summary>
        public bool Enabled { get { return (TRN_MRN != PELVAVIO.Shipping.BusinessObjects.MRN.NONE); } }

        public object Clone()
        {
            return this.CloneObject();
        }

        public MRNDocument CloneObject()
        {
            return (MRNDocument)ReflectionCopy.DeepCopy(this);
        }


        public DateTime? Date
        {
            get { return _Date; }
            set
            {
                _Date = value;
                OnPropertyChanged("Date");
            }
        }

        public string CityName
        {
            get { return _CityName; }
            set
            {
                _CityName = value;
                OnPropertyChanged("CityName");
            }
        }

        public string Number
        {
            get { return _Number; }
            set
            {
                _Number = value;
                OnPropertyChanged("Number");
            }
        }

        public MRN TRN_MRN
        {
            get { return _TRN_MRN; }
            set
            {
                _TRN_MRN = value;
                OnPropertyChanged("TRN_MRN");
            }
        }     
    }
}
