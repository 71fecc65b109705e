namespace PriraVik.Desktop.RepositoryBuilder.Views
{
    using System.Windows.Controls;
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Represents a RepositoryBuilder View
    /// </summary>
    public partial class RepositoryBuilderView : UserControl, IRepositoryBuilderView
    {
        /// <summary>
        /// Initializes a new instance of the RepositoryBuilderView class.
        /// </summary>
         public RepositoryBuilderView()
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
                 // The getter casts DataContext. Null gives null, and any object that is not an
                 // IViewModel throws InvalidCastException.
                 return (IViewModel)this.DataContext;
             }

             set
             {
                 this.DataContext = value;
             }
         }

    }
}
