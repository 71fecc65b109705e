/*
 * Extends IView with a settable integer DisplayIndex for job-item edit popups.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ServiceJobs.Configuration.Views
{
  public interface IEditJobItemPopupView : IView
  {
    int DisplayIndex { get; set; }
  }
}
