// Missing from the first commit: the Security screen's view contract.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Security.Configuration.Views
{
    public interface IConfigurationView : IView
    {
        int DisplayIndex { get; set; }
    }
}
