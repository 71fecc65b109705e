using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.DataProviders;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Encrypt;

namespace ToolboxCoreDatabase.Services
{
  /// <summary>
  /// This is an example of your settings
  /// </summary>
  public class YourSettings : BaseSettingClass
  {
    public const string Key_YourName = "e4091a2a-273e-4530-a367-6429b8ed3e81";
    public const string Key_YourName1 = "df812d41-e7f8-4bd7-962a-ac8d8c1b01f3";
    public const string Key_YourName2 = "989e392a-06e6-4c65-abcd-3d1273f11041";
    /// <summary>
    /// constructor where you pass in a custom settings provider
    /// </summary>
    /// <param name="provider"></param>
    public YourSettings(ISettingsProvider provider)
    {
      //call to your initialize, to add the items. Remove or change to reflect your needs
      Initialize();
      //reset provider
      SettingsProvider = provider;
    }

    /// <summary>
    /// constructor using default provider
    /// </summary>
    public YourSettings()
    {
      //call to your initialize, to add the items. Remove or change to reflect your needs
      Initialize();
      
    }

    /// <summary>
    /// this is the initialization for your settings, with Keys, and Items.
    /// </summary>
    public void Initialize()
    {
      // This differs from Models.ModuleName.Name by the " Module" suffix. The items below are
      // filed under this value.
      ModuleName = "Import Provider Toolbox Database Module"; //call this your module key

      EncryptedCollection = false;
      GlobalSettings = false;

      Keys = new string[]{ Key_YourName ,Key_YourName1,Key_YourName2};


      // Choice list for the selection item, whose default "Item 1" is the first entry.
      string[] selectionValues = new string[] { "Item 1", "Item 2", "Item 3" };



      // In the constructor that takes a provider, this runs before SettingsProvider is assigned,
      // so the items are added while the default provider is still set.
      AddItem(Key_YourName, "Your Key 1", ModuleName, false, "", "", SettingsImplementationLevel.All, typeof(string),
        null, false, false);
      AddItem(Key_YourName2, "Your Key 2 Selection", ModuleName, false, "Item 1", "", SettingsImplementationLevel.All, 
        typeof(string[]), selectionValues, false, false);
      AddItem(Key_YourName1, "Your Password Key", ModuleName, true, "", "", SettingsImplementationLevel.All, typeof(string),
        null, false, false);

    }



  }
}
