namespace PriraVik.Desktop.RepositoryBuilder.Views
{
    using System.Windows.Controls;
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Represents a SelectOfflinePackages Popup View
    /// </summary>
    public partial class SelectOfflinePackagesPopupView : UserControl, ISelectOfflinePackagesPopupView
    {
        /// <summary>
        /// Initializes a new instance of the SelectOfflinePackagesPopupView class.
        /// </summary>
         public SelectOfflinePackagesPopupView()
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
                 // DataContext holds the view model. The cast returns null for an empty
                 // DataContext and throws InvalidCastException for an object that is not an
                 // IViewModel.
                 return (IViewModel)this.DataContext;
             }

             set
             {
                 this.DataContext = value;
             }
         }

    }
}
