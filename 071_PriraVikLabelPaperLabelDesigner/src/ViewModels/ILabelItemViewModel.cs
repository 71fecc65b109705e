/*
 * Contract for a view model that receives its label element through SetItem.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public interface ILabelItemViewModel : IViewModel
    {
        void SetItem(object o);
    }
}
