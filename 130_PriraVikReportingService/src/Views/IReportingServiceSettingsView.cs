/*
 * Defines a settings view that adds a settable display index to the base view.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Reporting.Service.Views
{
    public interface IReportingServiceSettingsView : IView
    {
        int DisplayIndex { get; set; }
    }
}
