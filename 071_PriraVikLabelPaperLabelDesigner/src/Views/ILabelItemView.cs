// The view contract that PrintedLabelModule registers.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Label.PaperLabelDesigner.Views
{
    public interface ILabelItemView : IView
    {
    }
}
