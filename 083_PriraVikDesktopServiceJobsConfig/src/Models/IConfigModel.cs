namespace PriraVik.Desktop.ServiceJobs.Configuration.Models
{
  /// <summary>
  /// The console service's settings (ToolboxServiceSettings.config) with its save command.
  /// </summary>
  public interface IConfigModel
  {
    ConsoleTester.ServiceConfig Data { get; set; }

    System.Windows.Input.ICommand SaveCommand { get; }
  }
}
