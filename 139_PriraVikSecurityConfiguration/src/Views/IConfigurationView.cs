// The Security screen's view contract.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Security.Configuration.Views
{
    public interface IConfigurationView : IView
    {
        int DisplayIndex { get; set; }
    }
}
