using PriraVik.Desktop.Client.ViewModels;

namespace PriraVik.Desktop.Client.Models
{
    /// <summary>
    /// A database save level the user picks: Global, all levels, a user or a group (ID is the user's
    /// or the group's id, -1 for Global).
    /// </summary>
    public class DatabaseType : BaseViewModel
    {
        private DatabasesType _SelectedType = DatabasesType.Global;
        private string _Name = "Default";
        private int _ID = -1;

        public DatabasesType SelectedType { get { return _SelectedType; } set { _SelectedType = value; OnPropertyChanged("SelectedType"); OnPropertyChanged("DisplayName"); } }
        public string Name { get { return _Name; } set { _Name = value; OnPropertyChanged("Name"); OnPropertyChanged("DisplayName"); } }
        public int ID { get { return _ID; } set { _ID = value; OnPropertyChanged("ID"); } }

        public string DisplayName
        {
            get
            {
                if (_SelectedType == DatabasesType.Global) return "Global";
                if (_SelectedType == DatabasesType.GlobalUserGroup) return Name;
                return _SelectedType + ": " + Name;
            }
        }
    }
}
