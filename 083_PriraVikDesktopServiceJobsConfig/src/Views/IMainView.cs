/*
 * Extends IView with a settable integer DisplayIndex for the main view.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ServiceJobs.Configuration.Views
{
  public interface IMainView :  IView
  {
    int DisplayIndex { get; set; }
  }
}
