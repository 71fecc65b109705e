/*
 * Code-behind for the articles view: it builds its XAML content and exposes its DataContext as the
 * IViewModel that ITNTArticlesView requires, so assigning ViewModel sets the binding source.
 */
using System.Windows.Controls;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PELVAVIO.Shipping.Database.GUI.ViewModels;


namespace PELVAVIO.Shipping.Database.GUI.Views
{
    public partial class PELVAVIOArticlesView : UserControl, ITNTArticlesView
    {
        public int DisplayIndex { get; set; }
        public IViewModel ViewModel { get { return (IViewModel)DataContext; } set { DataContext = value; } }
        public PELVAVIOArticlesView() : base()
        {
            InitializeComponent();
        }
    }
}
