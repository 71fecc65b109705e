using PriraVik.BusinessObjects.UserProfile;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Interface
{
    /// <summary>
    /// Performs the load process of Profiles from the PriraVik end
    /// </summary>
    public interface ILoadProfilesAsyncOperation
    {
        /// <summary>
        /// ObservableCollection raises change notifications, so bound views follow adds and
        /// removes; the setter allows replacing the whole collection.
        /// </summary>
        ObservableCollection<Profile> Profiles { get; set; }         // Profiles stored at PriraVik
        Profile SelectedDefaultProfile { get; set; }                 // Default Profile

        /// <summary>
        /// This method gets the Action that has to be performed based on the currently selected Profile
        /// and updates the Profiles based on the action.
        /// </summary>
        Task UpdateProfileList();

    }
}
