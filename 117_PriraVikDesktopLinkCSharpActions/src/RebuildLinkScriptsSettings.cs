/*
 * Defines the module's settings collection, which holds one per-user boolean that controls whether
 * scripts are rebuilt on save. Both constructors call Initialize to set the collection flags and
 * add that item. The constructor that takes a provider then attaches it. RebuildOnSave reads and
 * writes the stored item through the same key.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Desktop.Link.CSharpActions
{
    public class RebuildLinkScriptsSettings : BaseSettingClass
    {

        /// <summary>
        /// The same key is used in Keys, in AddItem and in the property, so all three must stay in
        /// step.
        /// </summary>
        public const string Key_LinkRebuildOnSave = "LinkRebuildOnSave_20190419";


        public RebuildLinkScriptsSettings(ISettingsProvider provider)
        {
            // Initialize runs before the provider is assigned, so adding the item does not depend
            // on the provider.
            Initialize();

            this.SettingsProvider = provider;
        }

        public RebuildLinkScriptsSettings()
        {
            Initialize();
        }

        public void Initialize()
        {
            this.ModuleName = "Link Script Actions Module";

            this.EncryptedCollection = false;

            this.GlobalSettings = false;

            this.CustomSetupScreen = true;

            this.Keys = new[] {
                Key_LinkRebuildOnSave };

            this.AddItem(Key_LinkRebuildOnSave,
                        "Rebuild Link On Save",
                        this.ModuleName,
                        false,
                        "true",
                        "",
                        SettingsImplementationLevel.User,
                        typeof(bool));
         }

        public bool RebuildOnSave
        {
            get
            {
                return GetSettingItem(Key_LinkRebuildOnSave).ValueBool;
            }
            set
            {
                // bool.ToString stores the value as "True" or "False".
                GetSettingItem(Key_LinkRebuildOnSave).Value = value.ToString();
            }
        }

    }

}
