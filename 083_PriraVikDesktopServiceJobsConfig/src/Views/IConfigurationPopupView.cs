/*
 * Extends IView with a settable integer DisplayIndex for configuration popups.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ServiceJobs.Configuration.Views
{
  public interface IConfigurationPopupView : IView
  {
    int DisplayIndex { get; set; }
  }
}
