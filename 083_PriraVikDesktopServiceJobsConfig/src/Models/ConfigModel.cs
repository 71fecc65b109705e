/*
 * Holds the console's ServiceConfig, read when the model is built from an XML file in
 * Paths.SettingsPath and written back by SaveCommand. Loading starts from a default ServiceConfig
 * and replaces it with the deserialized file when the file exists. When the file does not exist,
 * loading writes those defaults out.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ServiceJobs;
using Unity;
using System;
using System.IO;
using System.Xml.Serialization;

namespace PriraVik.Desktop.ServiceJobs.Configuration.Models
{
  public class ConfigModel : BaseModel, IConfigModel
  {
    private static string configFile = "ToolboxServiceSettings.config";

    private IUnityContainer _Container = null;

    public ConfigModel(IUnityContainer con)
    {
      this._Container = con;
      LoadConfigFile();

    }

    private ConsoleTester.ServiceConfig _Data = null;

    Client.Infrastructure.RelayCommand _SaveCommand = null;
    public System.Windows.Input.ICommand SaveCommand
    {
      get
      {
        if (_SaveCommand == null)
        {
          // The Saved message appears only if WriteConfigFile did not throw; CanExecute always
          // returns true.
          _SaveCommand = new Client.Infrastructure.RelayCommand(
            param =>
            {
              WriteConfigFile();
              var commands = _Container.Resolve<IApplicationCommands>();
              commands.DisplayMessage("Saved", "Saved Console Settings.");
            }, param =>
            {
              return true;
            });
        }
        return _SaveCommand;
      }
    }

    private void WriteConfigFile()
    {
      var configPath = System.IO.Path.Combine(Paths.SettingsPath, configFile);
      try
      {
        var xml = ConfigurationSerialization<ConsoleTester.ServiceConfig>.Serialize(this.Data);
        File.WriteAllText(configPath, xml);
        FileIOSecurity.AdjustReadWriteFile(configPath);
      }
      catch (Exception ex)
      {
        // Any failure is rethrown as a plain Exception carrying only the original message. When
        // LoadConfigFile's else branch triggers this, the exception leaves the constructor.
        throw new System.Exception("Error saving config settings. " + ex.Message);
      }
    }

    private void LoadConfigFile()
    {
      this.Data = new ConsoleTester.ServiceConfig();
      var configPath = System.IO.Path.Combine(Paths.SettingsPath, configFile);
      if (File.Exists(configPath))
      {
        try
        {
          var xml = File.ReadAllText(configPath);
          this.Data = ConfigurationSerialization<ConsoleTester.ServiceConfig>.Deserialize(xml);
        }
        catch (Exception ex)
        {
          // A read or parse failure only writes to the console. Data keeps the default instance
          // set above, and the file is left as it is.
          Console.WriteLine("Error: could not load service config. " + ex.Message);
        }
      }
      else
      {
        // Creates the file from defaults, so a first Save or load finds it in place.
        WriteConfigFile();
      }
    }

    public ConsoleTester.ServiceConfig Data
    {
      get { return _Data; }
      set { _Data = value; OnPropertyChanged(nameof(Data)); }
    }


  }
}
