// Registers the three profile popups and the configuration screen item whose view model is
// ProfilesPopupViewModel. 060's "Basic User Profile" opens ProfilesPopupViewModel by type name,
// and 008's configuration screen looks for that item ("Advanced User Profile").
using System.Windows.Media.Imaging;
using Microsoft.Practices.Prism.Modularity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.UserProfiles.GUI.ViewModels;
using PriraVik.Desktop.UserProfiles.GUI.Views;
using Unity;

namespace PriraVik.Desktop.UserProfiles.GUI
{
    [Module(ModuleName = ModuleName)]
    public class UserProfilesModule : IBaseModule
    {
        public const string ModuleName = "User Profiles";

        private IUnityContainer _container;

        public UserProfilesModule(IUnityContainer container)
        {
            _container = container;
        }

        public string ModuleUniqueGUID
        {
            get { return "5b0d2f6e-4c1a-4f7e-9a57-0e6f3c2d8b14"; }
        }

        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string ModuleDisplayName
        {
            get { return ModuleName; }
        }

        public BitmapFrame MenuDisplayImage
        {
            get { return null; }
        }

        public void RegisterModuleSecurity()
        {
        }

        public void Initialize()
        {
            _container.RegisterType<IProfilesPopupView, ProfilesPopupView>();
            _container.RegisterType<IProfilesPopupViewModel, ProfilesPopupViewModel>();
            _container.RegisterType<IProfileAddClonePopupView, ProfileAddClonePopupView>();
            _container.RegisterType<IProfileAddClonePopupViewModel, ProfileAddClonePopupViewModel>();
            _container.RegisterType<IProfileSettingsPopupView, ProfileSettingsPopupView>();
            _container.RegisterType<IProfileSettingsPopupViewModel, ProfileSettingsPopupViewModel>();

            _container.Resolve<IConfigurationScreenService>().Add(new ConfigurationScreenItem
            {
                Name = ModuleName,
                ImagePackPath = "/PriraVik.Desktop.UserProfiles.GUI;component/Views/Images/ShippingProfile.png",
                ViewModelType = typeof(ProfilesPopupViewModel),
                Enabled = true
            });
        }
    }
}
