/*
 * Contract exposing the DesignerSettings that the settings popup edits, implemented by
 * SettingsPopupViewModel.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Label.PaperLabelDesigner.Models;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public interface ISettingsPopupViewModel : IViewModel
    {
        DesignerSettings Settings { get; set; }
    }
}
