/*
 * Bindable model of a database scope: a DatabasesType selector, a name and an ID, with a
 * DisplayName built from them. Defaults are Name "Default", ID -1 and the Global scope.
 */
namespace PriraVik.Beacon.GUI.Models
{
    public class DatabaseType : BaseModel
    {
        private DatabasesType _addressType;

        private int _id;

        private string _name;

        /// <summary>
        /// DisplayName is derived from this value, so its change is raised too.
        /// </summary>
        public DatabasesType SelectedType
        {
            get { return _addressType; }

            set
            {
                _addressType = value;
                OnPropertyChanged("SelectedType");
                OnPropertyChanged("DisplayName");
            }
        }

        public string Name
        {
            get { return _name; }

            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public int ID
        {
            get { return _id; }

            set
            {
                _id = value;
                OnPropertyChanged("ID");
            }
        }

        public DatabaseType()
        {
            Name = "Default";

            ID = -1;

            this.SelectedType = DatabasesType.Global;
        }

        /// <summary>
        /// Global and GlobalUserGroup map to fixed labels and ignore Name. User and Group read as
        /// "Type: Name"; for example, Group with Name "Ops" gives "Group: Ops".
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (_addressType == DatabasesType.Global) return "Global";

                if (_addressType == DatabasesType.GlobalUserGroup) return "User, Groups, Global";

                return _addressType.ToString() + ": " + Name;
            }
        }
    }
}
