using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using Unity;

namespace PriraVik.Client.Infrastructure.Settings
{
    /// <summary>
    /// The transaction broker's setting: which kind of settings file (a SettingFileType name) holds
    /// the transaction store mappings. The shell and the transaction broker popup read and write it.
    /// </summary>
    public class TransactionBrokerSettings : BaseSettingClass
    {
        public const string Key_SettingFileType = "3A037175-22C7-4654-81A3-B58C33D17678";

        public TransactionBrokerSettings(ISettingsProvider provider, IUnityContainer container)
        {
            Initialize();
            SettingsProvider = provider;
            Container = container;
        }

        public TransactionBrokerSettings(IUnityContainer container)
        {
            Initialize();
            Container = container;
        }

        public void Initialize()
        {
            ModuleName = "Transaction Broker";
            EncryptedCollection = false;
            GlobalSettings = true;
            CustomSetupScreen = true;
            Keys = new[] { Key_SettingFileType };
            AddItem(Key_SettingFileType, "Settings File Type", ModuleName, false, SettingFileType.Global.ToString(), "", SettingsImplementationLevel.Global, typeof(string));
        }
    }
}
