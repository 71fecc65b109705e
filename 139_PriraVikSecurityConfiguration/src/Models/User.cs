/*
 * Extends UserModel with a password held as a SecureString, which the constructor starts empty so
 * Password is not null unless reassigned.
 */
using System.Security;

namespace PriraVik.Security.Configuration.Models
{
    public class User:UserModel
    {
        private System.Security.SecureString _password;
        public System.Security.SecureString Password { 
            get { return _password; }
            set { _password = value; OnPropertyChanged("Password"); }
        }

        public User(): base()
        {
            Password = new SecureString();
        }

    }
}
