/*
 * Extends IView with a read-write integer DisplayIndex for the SQL popup view.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.SQLControlPanel.Views
{
  public interface ISQLPopupView : IView
  {
    int DisplayIndex { get; set; }
  }
}
