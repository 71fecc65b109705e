/*
 * WPF code-behind that holds its view model in DataContext and builds its markup on construction.
 */
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Databases.Views
{
	public partial class FSMSView : System.Windows.Controls.UserControl, IFSMSView
	{
		public int DisplayIndex { get; set; }
		public PriraVik.Client.Infrastructure.IViewModel ViewModel
		{
			get { return (PriraVik.Client.Infrastructure.IViewModel)this.DataContext; }
			set { this.DataContext = value; }
		}
		
		public FSMSView()
		{
			// Builds the elements declared in XAML; named elements stay null until this runs.
			this.InitializeComponent();
		}
	}
}
