/*
 * View contract for the address edit view, exposing an integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.Database.GUI.Views
{
    public interface ITNTAddressEditView : IView
    {
        int DisplayIndex { get; set; }
    }
}
