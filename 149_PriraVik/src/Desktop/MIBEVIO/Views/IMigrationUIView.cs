/*
 * A view contract that adds a settable integer DisplayIndex to the IView base.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.MIBEVIO.Views
{
    public interface IMigrationUIView : IView
    {
        int DisplayIndex { get; set; }
    }
}
