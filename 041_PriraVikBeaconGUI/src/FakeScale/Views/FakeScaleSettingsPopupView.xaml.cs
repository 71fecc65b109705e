/*
 * Code-behind for the mock scale settings popup; it exposes its view model through the WPF
 * DataContext.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Beacon.GUI.FakeScale.Views
{
    public partial class FakeScaleSettingsPopupView : IFakeScaleSettingsPopupView
    {
        public FakeScaleSettingsPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        /// <summary>
        /// The getter casts DataContext, so a non-null context that is not an IViewModel throws
        /// InvalidCastException.
        /// </summary>
        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }

            set
            {
                this.DataContext = value;
            }
        }
    }
}
