/*
 * Code-behind for the returns popup: ViewModel reads and writes the DataContext, and a click on
 * the PELVAVIO_COD checkbox passes PELVAVIO_COD to the view model's EditSpecialServiceCommand.
 */
using System.Windows;
using System.Windows.Controls;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.GUI.ViewModels;
using PriraVik.BusinessObjects;
using Microsoft.Practices.Prism.Events;

namespace PELVAVIO.Shipping.GUI.Views
{
    public partial class ReturnsPopupView : UserControl, IReturnsPopupView
    {
        #region Constructors

        public ReturnsPopupView()
        {
            InitializeComponent();
        }

		#endregion

        public int DisplayIndex { get; set; }
        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get { return (PriraVik.Client.Infrastructure.IViewModel) DataContext; }
            set { DataContext = value; }
        }

        private void SpecialServiceTypes_PELVAVIO_COD_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Only a checked box sends the command, and unchecking does nothing here.
                // IsChecked.Value throws if the box is in its null state.
                if (SpecialServiceTypes_PELVAVIO_COD.IsChecked.Value)
                {
                    // The cast on the next line assumes the DataContext is a
                    // ReturnsPopupViewModel.
                    var command = SpecialServiceTypes.PELVAVIO_COD;
                    ((ReturnsPopupViewModel)ViewModel).EditSpecialServiceCommand.Execute(command);
                }
            }

        }
	}
}
