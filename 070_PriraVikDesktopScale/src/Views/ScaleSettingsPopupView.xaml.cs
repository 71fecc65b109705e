/*
 * WPF code-behind for the scale settings popup; the ViewModel property reads and writes the
 * control's DataContext, casting it to IViewModel on read, and DisplayIndex is a plain stored
 * value.
 */
using System.Windows.Controls;

namespace PriraVik.Desktop.Scale.Views
{
    /// <summary>
    /// Interaction logic for ScaleSettingsPopupView.xaml
    /// </summary>
    public partial class ScaleSettingsPopupView : UserControl, IScaleSettingsPopupView
    {
        public ScaleSettingsPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        #region IView Members

        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                // The cast returns null when DataContext is null and throws if DataContext holds
                // an object that is not an IViewModel.
                return (PriraVik.Client.Infrastructure.IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }

        #endregion
    }
}
