/*
 * Code-behind for the popup view: it loads its XAML and uses its DataContext as the view model, so
 * assigning ViewModel sets the binding source for the markup. DisplayIndex is a plain stored
 * number.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.ActionsEvents.Time.Views
{
    /// <summary>
    /// Interaction logic for TimeLogicConfigPopupView.xaml
    /// </summary>
    
    public partial class TimeLogicConfigPopupView : UserControl, ITimeLogicConfigPopupView
    {
        public TimeLogicConfigPopupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The getter casts DataContext, so a non-null DataContext that does not implement
        /// IViewModel throws InvalidCastException; a null one comes back as null.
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

        private int _DisplayIndex;

        public int DisplayIndex { get => _DisplayIndex; set => _DisplayIndex = value; }
    }
}
