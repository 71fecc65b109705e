
/*
 * Holds one user's account data: login name, full name, numeric ID, optional group ID and group
 * name, a disabled flag and a provider string. Both constructors use -42 as the ID when none is
 * given, empty strings for text fields and a null group ID.
 */
namespace PriraVik.Client.Infrastructure.Security
{
    public class User
    {

        private string _Provider;
        private int _ID;
        /// <summary>
        /// Nullable, so a user may belong to no group. GroupName is stored separately and is not
        /// derived from this ID.
        /// </summary>
        private int? _GroupId;
        private string _GroupName;
        private string _Name;
        private string _FullName;
        private bool _Disabled;

        public string Provider
        {
            get { return _Provider; }
            set { _Provider = value; }
        }

        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public int? GroupID
        {
            get { return _GroupId; }
            set { _GroupId = value; }
        }

        public string GroupName
        {
            get { return _GroupName; }
            set { _GroupName = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string FullName
        {
            get { return _FullName; }
            set { _FullName = value; }
        }

        public bool Disabled
        {
            get { return _Disabled; }
            set { _Disabled = value; }
        }



        public User()
        {
            ID = -42;
            Name = "";
            FullName = "";
            // Sets the field directly where the other lines use properties, which gives the same
            // result because the GroupID setter only stores the value.
            _GroupId = null;
            GroupName = "";
            Disabled = false;
            Provider = "";
        }

        /// <summary>
        /// Only name is required. For example, new User("x") gives ID -42, a null GroupID, Disabled
        /// false, and empty FullName, GroupName and Provider.
        /// </summary>
        public User(string name, int id = -42, string fullName = "",
                        int? groupId = null, string groupName = "",
                        bool disabled = false, string provider = "")
        {
            Name = name;
            ID = id;
            FullName = fullName;
            GroupID = groupId;
            GroupName = groupName;
            Disabled = disabled;
            Provider = provider;
        }

    }
}
