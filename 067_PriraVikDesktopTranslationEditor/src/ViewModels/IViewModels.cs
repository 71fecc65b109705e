// The view-model contracts the module registers.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    public interface IAdjustCasePopupViewModel : IViewModel
    {
    }

    public interface IAppendTextPopupViewModel : IViewModel
    {
    }

    public interface IAutoIncrementFieldViewModel : IViewModel
    {
    }

    public interface ICleanTextPopupViewModel : IViewModel
    {
    }

    public interface IConcatenationPopupViewModel : IViewModel
    {
    }

    public interface IDateFormattingPopupViewModel : IViewModel
    {
    }

    public interface IDefaultValuePopupViewModel : IViewModel
    {
    }

    public interface IImpliedDecimalPopupViewModel : IViewModel
    {
    }

    public interface IKeepTextPopupViewModel : IViewModel
    {
    }

    public interface ILogicStatementPopupViewModel : IViewModel
    {
    }

    public interface ILogicStatementsPopupViewModel : IViewModel
    {
    }

    public interface IManageTranslationsPopupViewModel : IViewModel
    {
    }

    public interface IManipulationMappingPopupViewModel : IViewModel
    {
    }

    public interface ISaveFileNamePopupViewModel : IViewModel
    {
    }

    public interface ITextCompareViewModel : IViewModel
    {
    }

    public interface ITextConversionPopupViewModel : IViewModel
    {
    }

    public interface ITextSplitPopupViewModel : IViewModel
    {
    }

    public interface ITrimPopupViewModel : IViewModel
    {
    }
}
