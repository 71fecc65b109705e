/*
 * Extends IView with a settable integer DisplayIndex for execute popups.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ServiceJobs.Configuration.Views
{
  public interface IExecutePopupView : IView
  {
    int DisplayIndex { get; set; }
  }
}
