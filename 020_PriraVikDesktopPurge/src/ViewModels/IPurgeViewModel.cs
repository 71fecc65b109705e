// The view-model contract of the purge popup.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Purge.ViewModels
{
    public interface IPurgeViewModel : IViewModel { }
}
