/*
 * Holds a role's ID and name with change notification; built without arguments, the ID defaults to
 * -42 and the name to an empty string.
 */
namespace PriraVik.Security.Configuration.Models
{
    public class RoleModel : baseObject
    {
        private int _ID;
        private string _RoleName;

        public int ID { 
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        public string RoleName { 
            get { return _RoleName; }
            set { _RoleName = value; OnPropertyChanged("RoleName"); }
        }


        public RoleModel(int id=-42, string name="")
        {
            ID = id;
            RoleName = name;
        }
    }
}
