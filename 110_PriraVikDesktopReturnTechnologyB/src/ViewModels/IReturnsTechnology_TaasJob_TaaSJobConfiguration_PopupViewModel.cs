using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ReturnTechnology.Batch.ViewModels
{
    public interface IReturnsTechnology_TaasJob_TaaSJobConfiguration_PopupViewModel : IViewModel
    {
    }
}
