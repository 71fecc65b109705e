using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ReturnTechnology.Batch.ViewModels
{
    public interface IMainViewModel : IViewModel
    {
    }
}
