using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.File.Translator.Views
{
    /// <summary>
    /// Edit mapping popup view interface
    /// </summary>
    public interface IEditMappingPopupView : IView
    {
        /// <summary>
        /// Zero until assigned, since the implementing views only store it.
        /// </summary>
        int DisplayIndex { get; set; }
    }
}
