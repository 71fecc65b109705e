// An entry of the group drop-downs (name and id; -42 is "Select Group").
namespace PriraVik.Security.Configuration.Models
{
    public class GroupItem : baseObject
    {
        private string _Name;
        private int _ID;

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

        public GroupItem(string name = "", int id = -42)
        {
            Name = name;
            ID = id;
        }
    }
}
