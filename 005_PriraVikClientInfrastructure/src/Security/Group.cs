/*
 * Holds a group's name and numeric ID plus an optional parent group, so groups can be linked
 * upward through Parent.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;


namespace PriraVik.Client.Infrastructure.Security
{
    public class Group
    {
        private Group _Parent;
        private int _ID;
        private string _Name;

        public Group Parent
        {
            get { return _Parent; }
            set { _Parent = value; }
        }

        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public Group()
        {
            // When no ID is given, both constructors store -1, and a null Parent means the group
            // has no parent.
            ID = -1;
            Name = "";
            Parent = null;

        }

        public Group(string name, int id = -1, Group parent = null)
        {
            ID = id;
            Parent = parent;
            Name = name;
        }
    }
}
