/*
 * Provides the change-notification base and a sub-screen base. OnPropertyChanged raises
 * PropertyChanged with the name it is given. BaseSubScreenViewModel adds a view name and a
 * WindowState whose setter reports "WindowState", so code that subscribes can react when a screen
 * opens or closes. Its CancelCommand only sets the state to Closed.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Data.SqlServerCe;

using PriraVik.Logging;

using IClientInfrastructure = PriraVik.Client.Infrastructure;


using Microsoft.Practices.Prism.Events;
using Unity;
using Microsoft.Practices.Prism.Common;

using PriraVik.Desktop.Client.Events;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Authentication;

using PriraVik.DataHelper.DAO;
using PriraVik.DataHelper;

using PriraVik.BusinessObjects;


namespace PriraVik.Desktop.Client.ViewModels
{
		/// <summary>
		/// This is the base view model that almost all of the model classes inhearit.  It implements the INotifyPropertyChanged interface.
		/// </summary>
		public class BaseViewModel : INotifyPropertyChanged
		{
				/// <summary>
				/// Occurs when a property value changes.
				/// </summary>
				public event PropertyChangedEventHandler PropertyChanged;
		 
				/// <summary>
				/// Raises this object's PropertyChanged event.
				/// </summary>
				/// <param name="propertyName">Name of the property that changed.</param>
				public virtual void OnPropertyChanged(string propertyName)
				{
						// Does nothing when no handler is attached.
						if (this.PropertyChanged != null)
						{
								this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
						}
				}
		}

		public class BaseSubScreenViewModel : BaseViewModel
		{
				private string _viewName;
				public string ViewName
				{
						get { return _viewName; }
						set
						{
								_viewName = value;
								OnPropertyChanged("ViewName");
						}
				}

				/// <summary>
				/// The setter raises "WindowState" on every assignment, even when the value does
				/// not change.
				/// </summary>
				public PopupWindowState WindowState
				{
						get { return _windowState; }
						set
						{
								_windowState = value;
								OnPropertyChanged("WindowState");
						}
				}

				/// <summary>
				/// Starts Closed, so a sub screen stays hidden until another state is set.
				/// </summary>
				private PopupWindowState _windowState = PopupWindowState.Closed;

				#region Constructor
				public BaseSubScreenViewModel()
				{
						ViewName = "Base Sub View";
						WindowState = PopupWindowState.Closed;
				}
				#endregion Constructor
				#region ICommand

				private RelayCommand _CancelCommand;

				/// <summary>
				/// Closes the sub view
				/// </summary>
				public ICommand CancelCommand
				{
						get
						{
								if (_CancelCommand == null)
								{
										// Closing only changes WindowState; anything subscribed to
										// that change does the follow-up work.
										_CancelCommand = new RelayCommand(param =>
																							{
																									this.WindowState = PopupWindowState.Closed;
																							},
																							param => true);
								}

								return _CancelCommand;
						}
				}
				#endregion ICommand
		}

}
