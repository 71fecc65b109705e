using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.File.Translator.ViewModels
{
    /// <summary>The "Manage Data Source Translations" screen, as the module registers it.</summary>
    public interface IMainFileParserViewModel : IViewModel { }

    /// <summary>The setup popup of the Link action that translates a file, as the module registers it.</summary>
    public interface ITranslateFileActionPopupViewModel : IViewModel { }

    /// <summary>The translation's mapping popup (import and export mapping), as the module registers it.</summary>
    public interface IEditMappingPopupViewModel : IViewModel { }
}
