namespace PriraVik.Desktop.Client.Views
{
    using System.Windows;
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for ModuleRepositorySettingsPopupView.xaml
    /// </summary>
    public partial class ModuleRepositorySettingsPopupView : IModuleRepositorySettingsPopupView
    {
        public ModuleRepositorySettingsPopupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// To Get/Set the Display Index
        /// </summary>
        public int DisplayIndex { get; set; }

        /// <summary>
        /// ViewModel is stored as DataContext, so the two always hold the same object.
        /// </summary>
        public IViewModel ViewModel
        {
            // The cast throws InvalidCastException if DataContext is not an IViewModel.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
