namespace PriraVik.Desktop.RepositoryBuilder.Views
{
    using System.Windows.Controls;
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Represents a SelectRepository Popup View
    /// </summary>
    public partial class SelectRepositoryPopupView : UserControl, ISelectRepositoryPopupView
    {
        /// <summary>
        /// Initializes a new instance of the SelectRepositoryPopupView class.
        /// </summary>
         public SelectRepositoryPopupView()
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
                 // The view model is stored as DataContext. The cast passes null through but
                 // throws InvalidCastException for a DataContext that is not an IViewModel.
                 return (IViewModel)this.DataContext;
             }

             set
             {
                 this.DataContext = value;
             }
         }

    }
}
