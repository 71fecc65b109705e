using System.Collections.Generic;
using PriraVik.DataHelper.Translation;
using Unity;

namespace PriraVik.Client.Infrastructure.Integration
{
    /// <summary>
    /// The C# translation scripts saved globally in the settings store; the shell loads them at
    /// sign-in and the export and Link screens run them.
    /// </summary>
    public class Translations : ITranslations
    {
        private readonly IUnityContainer _container;

        public Translations(IUnityContainer container)
        {
            _container = container;
            Scripts = new List<CustomTranslation>();
        }

        public List<CustomTranslation> Scripts { get; private set; }

        public void Load(string payload = "")
        {
            Services.SettingFile search = new Services.SettingFile();
            search.ObjectSubType = typeof(CustomTranslation).FullName;
            search.ObjectType = typeof(CustomTranslation).FullName;
            search.UserLevel = Services.SettingFile.SaveLevel.global;
            Scripts = _container.Resolve<Services.ISettingsFileStore>().GetAll<CustomTranslation>(search, null) ?? new List<CustomTranslation>();
        }
    }
}
