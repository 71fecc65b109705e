/*
 * Code-behind for the SQL Compact setup control. Its ViewModel property reads and writes the
 * control's DataContext, and DisplayIndex is a plain stored value.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Import.SQLCompact.Views
{
    /// <summary>
    /// Interaction logic for SQLCompactSetupView.xaml
    /// </summary>
    public partial class SQLCompactSetupView : UserControl, ISQLCompactSetupView
    {
        #region Constructor

        public SQLCompactSetupView()
        {
            InitializeComponent();
        }

        
        #endregion

        public int DisplayIndex { get; set; }

        #region Properties

        /// <summary>
        /// The getter casts DataContext to IViewModel; a null DataContext yields null.
        /// </summary>
        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;

            }
        }

        #endregion
    }
}
