// A role in the role lists of the Security screen, selectable for
// moving between a user's or group's roles and the roles not given.
using PriraVik.Security.Configuration.Models;

namespace PriraVik.Security.Configuration.ViewModels
{
    public class RoleViewModel : RoleModel
    {
        private bool _IsSelected;

        public bool IsSelected
        {
            get { return _IsSelected; }
            set { _IsSelected = value; OnPropertyChanged("IsSelected"); }
        }

        public RoleViewModel(int id, string roleName, bool isSelected)
            : base(id, roleName)
        {
            IsSelected = isSelected;
        }
    }
}
