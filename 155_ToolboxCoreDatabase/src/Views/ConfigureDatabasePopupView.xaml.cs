/*
 * A WPF user control whose view model is just its DataContext, so the ViewModel property and XAML
 * bindings share one object.
 */
using ToolboxCoreDatabase.Interfaces;
using System.Windows.Controls;
using System.Windows.Threading;
using PriraVik.BusinessObjects;
using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using ToolboxCoreDatabase.ViewModels;
using ToolboxCoreDatabase.Utilities;

namespace ToolboxCoreDatabase.Views
{
    /// <summary>
    /// Interaction logic for ConfigureDatabasePopupView.xaml
    /// </summary>
    public partial class ConfigureDatabasePopupView : UserControl, IConfigureDatabasePopupView 
    {     
        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigureDatabasePopupView()
        {
            // Loads the XAML markup, so it must run before anything uses the control's named
            // elements.
            InitializeComponent();
        }

        /// <summary>
        /// Plain stored value with no logic here; it stays 0 until set.
        /// </summary>
        public int DisplayIndex
        {
            get;
            set;
        }        

        #region IView Members

        public IViewModel ViewModel
        {
            // Null returns null; a DataContext that is not an IViewModel makes the cast throw.
            get { return (IViewModel)DataContext; }
            // Assigning DataContext makes the XAML bindings resolve against the new view model.
            set { DataContext = value; }
        }

        #endregion       
    }
}
