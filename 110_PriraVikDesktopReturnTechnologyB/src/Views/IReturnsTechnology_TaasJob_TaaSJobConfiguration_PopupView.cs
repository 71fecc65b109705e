/*
 * Extends IView with a settable integer DisplayIndex, the same contract as IMainView.
 */
namespace PriraVik.Desktop.ReturnTechnology.Batch.Views
{
    using PriraVik.Client.Infrastructure;

    public interface IReturnsTechnology_TaasJob_TaaSJobConfiguration_PopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
