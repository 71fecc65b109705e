/*
 * Code-behind for the settings popup, which switches tabs when a SetSettingTab event arrives.
 * Assigning a non-null view model sets the DataContext and starts a BackgroundWorker that polls
 * every 10 ms until the model's Container is set. Once that worker completes, the event aggregator
 * is resolved from the container and SetTab is subscribed to the event.
 */
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.GUI.ViewModels;
using Unity;
using System.ComponentModel;
using System.Threading;

namespace PELVAVIO.Shipping.GUI.Views
{
    public partial class PELVAVIOSettingsPopupView : UserControl, ITNTSettingsPopupView
    {
        #region Constructors

        public PELVAVIOSettingsPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }
        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get { return (PriraVik.Client.Infrastructure.IViewModel) DataContext; }
            set
            {
                this.DataContext = value;

                if (value != null)
                {

                    var bg = new BackgroundWorker();
                    bg.WorkerReportsProgress = true;
                    bg.WorkerSupportsCancellation = false;

                    bg.DoWork += (s, args) =>
                    {
                        while (value.Container == null) Thread.Sleep(10);
                    };

                    // Under a WPF dispatcher this handler runs on the thread that started the
                    // worker, not on the polling thread, so the subscription is made from there.
                    bg.RunWorkerCompleted += (s, args) =>
                    {

                        var eventAggr = value.Container.Resolve<IEventAggregator>();
                        eventAggr.GetEvent<SetSettingTab>().Subscribe(SetTab);
                    };

                    bg.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// The string payload is ignored, and the tab at index 1 is the one selected.
        /// </summary>
        private void SetTab(string k)
        {
            if (this.myTabControl.Items.Count > 0)
            {
                this.myTabControl.SelectedItem = this.myTabControl.Items[1];
            }
        }

        #endregion

	}
}
