using PriraVik.Client.Infrastructure;


namespace PriraVik.Desktop.Import.MIBEVIOProvider.Views
{
    /// <summary>
    /// View contract for the MIBEVIO setup popup; it adds a settable DisplayIndex to IView.
    /// </summary>
    public interface IFXCTSetupViewModelPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
