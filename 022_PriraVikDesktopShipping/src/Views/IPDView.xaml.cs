/*
 * Initialises the markup-generated content and passes ViewModel reads and writes directly to
 * DataContext, beside a simple DisplayIndex.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Shipping.Views
{
	public partial class IPDView : IIPDView
	{
		public IPDView()
		{
			InitializeComponent();
		}

		public int DisplayIndex { get; set; }

		public IViewModel ViewModel
		{
			get { return (IViewModel) DataContext; }
			set { DataContext = value; }
		}
	}
}
