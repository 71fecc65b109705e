namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    using Client.Infrastructure;
    using System;

    public partial class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel, IDisposable
    {
    }
}
