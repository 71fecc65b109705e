/*
 * Contract for IIORView: IView extended with a read-write integer DisplayIndex property.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    public interface IIORView : IView
    {
        int DisplayIndex { get; set; }
    }
}
