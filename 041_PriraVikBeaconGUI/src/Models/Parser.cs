/*
 * Serializable bindable pair of a type name and a display name. Both start as empty strings, and
 * each raises PropertyChanged under its literal name.
 */
namespace PriraVik.Beacon.GUI.Models
{
    [System.Serializable()]
    public class Parser : BaseModel
    {
        private string _TypeName;
        private string _Name;

        public string TypeName
        {
            get { return _TypeName; }
            set
            {
                _TypeName = value; OnPropertyChanged("TypeName");
            }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; OnPropertyChanged("Name"); }
        }

        public Parser()
        {
            TypeName = "";
            Name = "";
        }
    }
}
