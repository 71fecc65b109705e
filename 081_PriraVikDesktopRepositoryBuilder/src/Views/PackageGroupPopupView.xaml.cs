namespace PriraVik.Desktop.RepositoryBuilder.Views
{
    using System.Windows.Controls;
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Represents a PackageGroup Popup View
    /// </summary>
    public partial class PackageGroupPopupView : UserControl, IPackageGroupPopupView
    {
        /// <summary>
        /// Initializes a new instance of the PackageGroupPopupView class.
        /// </summary>
         public PackageGroupPopupView()
         {
            this.InitializeComponent();
         }

         /// <summary>
         /// Gets or sets the display index.
         /// </summary>
         /// <value>The display index.</value>
         public int DisplayIndex { get; set; }

        /// <summary>
        /// Gets or sets the ViewModel instance as an IViewModel
        /// </summary>
        /// <value>The view model.</value>
         public IViewModel ViewModel
         {
             get
             {
                 // The view model is kept in DataContext. A null DataContext returns null, but a
                 // DataContext that is not an IViewModel throws InvalidCastException.
                 return (IViewModel)this.DataContext;
             }

             set
             {
                 this.DataContext = value;
             }
         }

    }
}
