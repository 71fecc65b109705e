/*
 * Holds an export declaration's type, number, city and optional date, with a change notification
 * on each setter and copies made through ReflectionCopy.DeepCopy.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable]
    public class ExportDeclarationDocument : BaseModel, ICloneable
    {
        private ExportDeclaration _DeclarationType;
        private string _Number;
        private string _CityName;
        private DateTime? _Date;

        /// <summary>
        /// Sets the backing fields directly, so construction raises no change notifications. The
        /// document starts with type NONE, empty text and no date.
        /// </summary>
        public ExportDeclarationDocument()
        {
            _DeclarationType = ExportDeclaration.NONE;
            _Number = "";
            _CityName = "";
            _Date = null;
        }

        /// <summary>
        /// True for any declaration type except NONE. Because it is derived, changing
        /// DeclarationType raises a notification for DeclarationType only, not for Enabled.
        /// </summary>
        public bool Enabled { get { return (DeclarationType != PELVAVIO.Shipping.BusinessObjects.ExportDeclaration.NONE); } }
        public object Clone()
        {
            return this.CloneObject();
        }

        public ExportDeclarationDocument CloneObject()
        {
            return (ExportDeclarationDocument)ReflectionCopy.DeepCopy(this);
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

        public ExportDeclaration DeclarationType
        {
            get { return _DeclarationType; }
            set
            {
                _DeclarationType = value;
                OnPropertyChanged("DeclarationType");
            }
        }
    }
}
