/*
 * View-model contract for a popup that edits one ParentModule. Besides the IViewModel members, it
 * exposes a catalog path and a bindable collection of OnlineImageItem entries.
 */
using System.Collections.ObjectModel;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.RepositoryBuilder.Models;

namespace PriraVik.Desktop.RepositoryBuilder.ViewModels
{
    public interface IPackageGroupPopupViewModel : IViewModel
    {
        ParentModule ModuleEditing { get; set; }
        string CatalogPath { get; set; }
        ObservableCollection<PriraVik.Client.Infrastructure.ModuleRepository.OnlineImageItem> Images { get; set; }
    }
}
