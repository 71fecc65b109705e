using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.File.Translator.Views;

namespace PriraVik.Desktop.File.Translator.Views
{
    /// <summary>
    /// Interface to the main file parser view.
    /// </summary>
    public interface IMainFileParserView : IView
    {
        int DisplayIndex { get; set; }
    }
}
