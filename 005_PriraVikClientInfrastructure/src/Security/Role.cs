/*
 * Holds a role's name and numeric ID, and is marked serializable.
 */
using System;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.Security
{
    [System.Serializable()]
    public class Role
    {
        private string _Name;
        private int _ID;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }


        /// <summary>
        /// A role built without arguments gets an empty name rather than null, and ID -1.
        /// </summary>
        public Role()
        {

            Name = "";
            ID = -1;

        }

        public Role(string name, int id)
        {

            Name = name;
            ID = id;

        }

    }
}
