/*
 * Configuration screen popup view contract: IView plus a settable integer DisplayIndex.
 */
namespace PriraVik.Desktop.Client.Views
{
    public interface IConfigurationScreenPopupView : PriraVik.Client.Infrastructure.IView
    {
        int DisplayIndex { get; set; }
    }
}
