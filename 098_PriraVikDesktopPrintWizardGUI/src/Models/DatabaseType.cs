// This module's save-level entry, as the other screen modules hold
// their own (041, 052, 092): the scope (global, user, group) and its id and name.
using System.ComponentModel;

namespace PriraVik.Desktop.PrintWizard.GUI.Models
{
    public class DatabaseType : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private DatabasesType _selectedType;
        private int _id;
        private string _name;

        public DatabasesType SelectedType
        {
            get { return _selectedType; }
            set { _selectedType = value; OnPropertyChanged("SelectedType"); OnPropertyChanged("DisplayName"); }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged("Name"); OnPropertyChanged("DisplayName"); }
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; OnPropertyChanged("ID"); }
        }

        public DatabaseType()
        {
            Name = "Default";
            ID = -1;
            SelectedType = DatabasesType.Global;
        }

        /// <summary>"Global", "User, Groups, Global", or the scope and name, e.g. "Group: Ops".</summary>
        public string DisplayName
        {
            get
            {
                if (_selectedType == DatabasesType.Global) return "Global";
                if (_selectedType == DatabasesType.GlobalUserGroup) return "User, Groups, Global";
                return _selectedType.ToString() + ": " + Name;
            }
        }
    }
}
