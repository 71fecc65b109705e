/*
 * WPF user control whose view model is simply its data context, plus a settable display index.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Tracking.Views
{
    /// <summary>
    /// Interaction logic for TrackSingleView.xaml
    /// </summary>
    public partial class TrackSingleView : UserControl, ITrackSingleView
    {
        public TrackSingleView()
        {
            this.InitializeComponent();
        }


        #region ITrackSingleView Members

        public int DisplayIndex { get; set; }

        #endregion

        #region IView Members

        public IViewModel ViewModel
        {
            // The cast throws if the data context holds something other than an IViewModel; a null
            // data context returns null.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        #endregion
    }
}
