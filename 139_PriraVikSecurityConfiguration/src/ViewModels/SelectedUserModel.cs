/*
 * Wraps a User with a bindable IsSelected flag for selection lists by copying the user's fields
 * into a new object.
 */
using PriraVik.Security.Configuration.Models;

namespace PriraVik.Security.Configuration.ViewModels
{
    public class SelectedUserModel : User
    {
        bool _IsSelected;

        public bool IsSelected
        {
            get { return _IsSelected; }
            set { _IsSelected = value; OnPropertyChanged("IsSelected"); }
        }

        /// <summary>
        /// IsSelected is assigned through its property, so a change notice is raised even at
        /// construction; it is false unless the caller passes true.
        /// </summary>
        public SelectedUserModel(User u, bool isSelected = false)
        {
            this.FullName = u.FullName;
            this.GroupID = u.GroupID;
            this.ID = u.ID;
            this.Password = u.Password;
            this.UserName = u.UserName;
            this.GroupName = u.GroupName;
            IsSelected = isSelected;
        }
    }
}
