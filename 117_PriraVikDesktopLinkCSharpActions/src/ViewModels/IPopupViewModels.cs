using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.CSharpActions.ViewModels
{
    // The popup view model contracts the module registers; each popup view model implements one.
    public interface IScriptActionPopupViewModel : IViewModel { }
    public interface IScriptLogicPopupViewModel : IViewModel { }
    public interface IAssemblyActionPopupViewModel : IViewModel { }
    public interface ICreateLinkSolutionPopupViewModel : IViewModel { }
    public interface IScriptConstantsPopupViewModel : IViewModel { }
}
