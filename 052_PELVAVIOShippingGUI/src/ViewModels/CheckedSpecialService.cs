/*
 * Wraps one special-service type as a bindable item with a display description and a Selected
 * flag, and each property raises a change notification when it is set.
 */
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public class CheckedSpecialService : BaseModel
    {
        bool _Selected;
        SpecialServiceTypes _Type;
        string _Description;

        /// <summary>
        /// Uses the enum member's name as the description, while the other constructor takes
        /// caller-supplied text. Type is stored through its field, so construction raises no Type
        /// notification.
        /// </summary>
        public CheckedSpecialService(SpecialServiceTypes t)
        {
            _Type = t;
            Description = t.ToString();
        }

        public CheckedSpecialService(SpecialServiceTypes t, string desc)
        {
            _Type = t;
            Description = desc;
        }

        public SpecialServiceTypes Type
        {
            get { return _Type; }
            set { _Type = value; OnPropertyChanged("Type"); }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; OnPropertyChanged("Description"); }
        }

        public bool Selected
        {
            get { return _Selected; }
            set { _Selected = value; OnPropertyChanged("Selected"); }
        }
    }
}
