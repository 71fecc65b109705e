/*
 * Declares a view model contract in the global namespace that adds a single Show method to
 * IViewModel.
 */
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Commands;

public interface ICheckObjectValuesLogicViewModel : IViewModel
{
    void Show();
}
