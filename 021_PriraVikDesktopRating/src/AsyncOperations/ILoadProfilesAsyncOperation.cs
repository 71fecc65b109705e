/*
 * Contract for loading rating profiles: a clear-button flag that callers set before LoadProfiles,
 * plus the profile list, the selection and the shell product code it produces.
 */
using PriraVik.BusinessObjects.UserProfile;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace PriraVik.Desktop.Rating.AsyncOperations
{
    public interface ILoadProfilesAsyncOperation
    {
        bool IsClearButtonPressed { get; set; }
        ObservableCollection<Profile> RatingProfiles { get; set; }

        string ShellProductCode { get; set; }
        Profile SelectedRatingProfile { get; set; }
        Task LoadProfiles();
    }
}
