// The strongly-typed access to the module's resources: the encrypted test and target sign-in
// values that WizardPopupViewModel decrypts. The project has no .resx for them, so reading one
// fails as a missing resource does.
namespace PriraVik.DatabaseCopy.Desktop.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("PriraVik.DatabaseCopy.Desktop.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string TestUserName => GetString("TestUserName");
        internal static string TestPassword => GetString("TestPassword");
        internal static string PriravikUserID => GetString("PriravikUserID");
        internal static string PriravikPassword => GetString("PriravikPassword");

        private static string GetString(string name)
        {
            return ResourceManager.GetString(name, Culture);
        }
    }
}
