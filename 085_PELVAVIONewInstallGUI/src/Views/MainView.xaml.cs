/*
 * Code-behind for the wizard's main view, which holds its view model in DataContext and exposes it
 * through ViewModel. The constructor subscribes to two aggregator events. ChangeEULAEvent shows a
 * licence file in the wbEULA control. RedrawEvent queues an empty action on the dispatcher.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Unity;


using PriraVik.Client.Infrastructure;
using System.Windows.Threading;
using System;
using PELVAVIO.NewInstall.GUI.Events;

using PriraVik.EULA.BusinessObjects;
using PriraVik.EULA.BusinessObjects.Enum;
using PriraVik.Client.Infrastructure.Services;

namespace PELVAVIO.NewInstall.GUI.Views
{
	public partial class MainView : UserControl, IMainView
	{
		#region Constructors
		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		#endregion

		#region Component Properties
		public int DisplayIndex
		{
			get;
			set;
		}

		public PriraVik.Client.Infrastructure.IViewModel ViewModel
		{
			get
			{
				return (PriraVik.Client.Infrastructure.IViewModel)this.DataContext;
			}
			set
			{
				this.DataContext = value;
			}
		}
		#endregion

		#region CTORs

		public MainView(IEventAggregator eventAggregator, IUnityContainer container)
		{
			InitializeComponent();
			_EventAggregator = eventAggregator;
			_Container = container;
		    _EventAggregator.GetEvent<ChangeEULAEvent>().Subscribe(ChangeEULA);
		    _EventAggregator.GetEvent<RedrawEvent>().Subscribe(Redraw);
		}
		#endregion

		#region Event
		private void Redraw(string s)
		{
			System.Windows.Application.Current.Dispatcher.BeginInvoke(
				(Action)(() =>
				         	{
				         	}));
		}

        private void ChangeEULA(string file)
        {
            try
            {
                // The file name is joined to EULAPath and doubled backslashes are collapsed, so
                // "C:\Eula\" plus "a.rtf" becomes "C:\Eula\a.rtf" rather than "C:\Eula\\a.rtf".
                string filename = (Paths.EULAPath + "\\" + file).Replace(@"\\", @"\");
                // A missing file, or any exception in the try block, leaves the currently
                // displayed document unchanged.
                if (System.IO.File.Exists(filename))
                {
                    this.wbEULA.Source = new Uri((filename));
                }
            }
            catch (Exception ex)
            {

            }
        }
		#endregion

	}
}
