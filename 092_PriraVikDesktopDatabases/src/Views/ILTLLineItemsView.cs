/*
 * Contract for ILTLLineItemsView: IView extended with a read-write integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    public interface ILTLLineItemsView : IView
    {
        int DisplayIndex { get; set; }
    }
}
