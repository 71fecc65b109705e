using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public interface INaftaCertificateOfOrignViewModel : IViewModel
    {
    }
}
