namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    using PriraVik.Client.Infrastructure;
    using System;

    public partial class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel, IDisposable
    {
    }
}
