using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Client.Infrastructure.Authentication
{
    /// <summary>
    /// Every property can be set freely; nothing keeps them consistent with IsAuthenticated.
    /// </summary>
    public class User : IUser
    {
        #region Fields

        private string _UserName;
        List<Group> _Groups;
        bool _isAuthenticated;
        private int? _UserId;
        private string _fullName;
        private bool _isPriraVikUser = false;

        private Group _ParentGroup;
        private string _authenticationProvider;
        #endregion
        #region Properties
        /// <summary>
        /// Where are we getting our user info from?
        /// </summary>
        public string AuthenticationProvider
        {
            get
            {
                return _authenticationProvider;
            }
            set
            {
                _authenticationProvider = value;
            }
        }
        /// <summary>
        ///  Primary Group
        /// </summary>
        public Group ParentGroup
        {
            get
            {
                return _ParentGroup;
            }
            set
            {
                _ParentGroup = value;
            }
        }
        /// <summary>
        /// Currently working with a PriraVik associate?
        /// </summary>
        public bool IsPriraVikUser
        {
            get
            {
                return _isPriraVikUser;
            }
            set
            {
                _isPriraVikUser = value;
            }
        }
        /// <summary>
        /// The PriraVik Associate Full Name
        /// </summary>
        public string FullName
        {
            get
            {
                return _fullName;
            }
            set
            {
                _fullName = value;
            }
        }
        /// <summary>
        /// Identifier of the current Authenticated User
        /// </summary>
        public int? UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                _UserId = value;
            }
        }
        /// <summary>
        /// Is the current User authorized to access the application?
        /// </summary>
        public bool IsAuthenticated
        {
            get
            {
                return _isAuthenticated;
            }
            set
            {
                _isAuthenticated = value;
            }
        }
        /// <summary>
        /// Groups this User is a member of
        /// </summary>
        public List<Group> Groups
        {
            get
            {
                return _Groups;
            }
            set
            {
                _Groups = value;
            }
        }
        /// <summary>
        /// Gets or sets Authenticated User Name
        /// </summary>
        public string UserName
        {
            get
            {
                return _UserName;
            }

            set
            {
                _UserName = value;
            }
        }

        #endregion
        #region Public Methods
        /// <summary>
        /// Returns the user to the signed-out state. ParentGroup is not touched here, so it keeps
        /// whatever was last assigned.
        /// </summary>
        public void Clear()
        {
            UserName = "";
            IsAuthenticated = false;
            // Signed-out users show this placeholder name instead of an empty one.
            FullName = "Unauthenticated";
            // Null, not zero, marks that no user id is known.
            UserId = null;
            // A fresh empty list, so callers can enumerate Groups without a null check; a list
            // handed out earlier keeps its entries.
            Groups = new List<Group>();
            IsPriraVikUser = false;
            AuthenticationProvider = "";
        }

        #endregion
        /// <summary>
        /// Starts signed out, so a new instance never reports IsAuthenticated or a UserId before
        /// one is set.
        /// </summary>
        public User() { Clear(); }
    }
}
