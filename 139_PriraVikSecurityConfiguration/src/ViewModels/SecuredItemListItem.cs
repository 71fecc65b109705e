// A secured item given to the role being edited, as the role's
// list shows it (key, database id, description).
using PriraVik.Security.Configuration.Models;

namespace PriraVik.Security.Configuration.ViewModels
{
    public class SecuredItemListItem : baseObject
    {
        private string _Name;
        private int _ID;
        private string _Description;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; OnPropertyChanged("Name"); }
        }

        public int ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; OnPropertyChanged("Description"); }
        }

        public SecuredItemListItem(string name, int id, string description)
        {
            Name = name;
            ID = id;
            Description = description;
        }
    }
}
