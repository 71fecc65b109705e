/*
 * Extends IView with a settable DisplayIndex for the XML file popup view.
 */
using PriraVik.Client.Infrastructure;
namespace PriraVik.Desktop.ImportExport.XMLFile.Views
{
    public interface IXMLFilePopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
