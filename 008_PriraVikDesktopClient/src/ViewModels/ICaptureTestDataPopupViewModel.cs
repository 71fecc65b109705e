/*
 * Popup view model contract holding a GUID string and a SampleData list that callers can set or
 * replace.
 */
namespace PriraVik.Desktop.Client.ViewModels
{
    using PriraVik.Client.Infrastructure;
    using System.Collections.Generic;

    public interface ICaptureTestDataPopupViewModel : IViewModel
    {
        List<SampleData> SampleData { get; set; }
        string GUID { get; set; }
    }
}
