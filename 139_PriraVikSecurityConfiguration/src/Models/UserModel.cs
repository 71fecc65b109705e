/*
 * Holds a user account's login and display names, numeric ID, group membership, provider and
 * disabled flag, raising a change notification on each property set so that views bound to it stay
 * current.
 */
using System;

namespace PriraVik.Security.Configuration.Models
{
    public class UserModel : baseObject
    {
        private string _userName;
        private string _fullName;
        private int _ID;
        /// <summary>
        /// Nullable so that a user can be held with no group at all; the constructor starts it as
        /// null.
        /// </summary>
        private Nullable<int> _GroupID;
        private string _GroupName;
        private bool _Disabled;
        private string _Provider;

        public string Provider
        {
            get { return _Provider; }
            set { _Provider = value; OnPropertyChanged("Provider"); }
        }

        public bool Disabled { 
            get { return _Disabled; }
            set { _Disabled = value; OnPropertyChanged("Disabled"); }
        }

        public string GroupName { 
            get { return _GroupName; }
            set { _GroupName = value; OnPropertyChanged("GroupName"); }
        }

        public Nullable<int> GroupID { 
            get { return _GroupID; }
            set { _GroupID = value; OnPropertyChanged("GroupID"); }
        }

        public int ID { 
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        public string UserName {
            get { return _userName; }
            set { _userName = value; OnPropertyChanged("UserName"); }
        }

        public string FullName
        {
            get { return _fullName;}
            set { _fullName = value; OnPropertyChanged("FullName"); }
        }

        /// <summary>
        /// Sets the defaults through the setters, so each raises its notification; Provider is not
        /// set here and starts as null, while the other strings start empty.
        /// </summary>
        public UserModel()
        {
            ID = -1;
            UserName = "";
            FullName = "";
            GroupID = null;
            GroupName = "";
            Disabled = false;
        }
    }
}
