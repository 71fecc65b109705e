/*
 * Shows a question box and answers it through DialogBoxEvent, with the box's GUID in the payload.
 * A button press goes through StatusCommand, which records that the box is answered before closing
 * it. Any other close, hide or minimise is answered by the WindowState handler. The shared
 * _Answered flag keeps the two paths from both publishing for the same close.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.DataProviders;

using System.Windows;


using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.Views;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Client.ViewModels
{
	public class YesNoMessageBoxPopupViewModel : PopupViewModelBase, IDialogBoxPopupViewModel
	{
		#region PrivateFields

		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;

		private string _Message;
		private string _GUID;
		private DisplayedMessageButtons _Buttons;
		
		private RelayCommand _StatusCommand;
		/// <summary>
		/// Once true, the WindowState handler publishes nothing.
		/// </summary>
		private bool _Answered;
		#endregion


		#region Constructor

		public YesNoMessageBoxPopupViewModel(IYesNoMessageBoxPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
			: base(view, container, "SCREEN Title!", "Shell", "YesNoMessageBox", PopupWindowState.Closed)
		{
			this._EventAggregator = eventaggregator;
			this._Container = container;
			this._Logger = logger;
			this._SecurityRegistry = securityRegistry;
			this.PropertyChanged += YesNoMessageBoxPopupViewModel_PropertyChanged;
		}

		/// <summary>
		/// Closed without a button (its frame's X, or the shell closing the popups), the question
		/// answers as its Cancel button would, or as its No where it shows no Cancel.
		/// </summary>
		void YesNoMessageBoxPopupViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "WindowState" && !_Answered && (WindowState == PopupWindowState.Closed || WindowState == PopupWindowState.Hidden || WindowState == PopupWindowState.Minimized))
			{
				_Answered = true;
				DialogBoxPayload payload = new DialogBoxPayload();
				payload.MessageBoxID = GUID;
				// A null Buttons also answers Cancel.
				payload.Status = Buttons != null && Buttons.No && !Buttons.Cancel ? DialogBoxStatus.No : DialogBoxStatus.Cancel;
				this._EventAggregator.GetEvent<DialogBoxEvent>().Publish(payload);
			}
		}

		#endregion

		#region IDialogBoxPopupViewModel


		/// <summary>
		/// Title reads and writes the base Caption, so setting it changes the popup's caption.
		/// </summary>
		public string Title 
		{ 
			get {return base.Caption;}
			set{ base.Caption = value;}
		}
		public string Message 
		{ 
			get { return _Message; }
			set
			{
				this._Message = value;
				this.OnPropertyChanged("Message");
			}
		}
		public string GUID
		{ 
			get{ return this._GUID;}
			// Raises no change notification; it is read only when an answer is published.
			set{ this._GUID = value;}
		}
		public DisplayedMessageButtons Buttons 
		{ 
			get { return _Buttons; }
			set
			{
				this._Buttons = value;
				this.OnPropertyChanged("Buttons");
			}
		}


		#endregion


		#region ICommand

		public ICommand StatusCommand
		{
			get
			{
				if (_StatusCommand == null)
				{
					_StatusCommand = new RelayCommand(param =>
					{
						DialogBoxPayload payload = new DialogBoxPayload();
						payload.MessageBoxID = GUID;
						// The parameter is a status name: for example "No" gives
						// DialogBoxStatus.No. A null parameter keeps Cancel, while a string that
						// does not parse leaves the enum's zero value.
						DialogBoxStatus ResultStatus = DialogBoxStatus.Cancel;
						if (param != null)
						{
							Enum.TryParse<DialogBoxStatus>((string)param, out ResultStatus);
						}
						payload.Status = ResultStatus;
						// Marked answered before closing, so the state change does not also
						// publish the handler's default answer.
						_Answered = true;
						this.WindowState = PopupWindowState.Closed;
						// Published after the state change, so listeners receive the answer with
						// the box already closed.
						this._EventAggregator.GetEvent<DialogBoxEvent>().Publish(payload);
					},
					param => true);
				}

				return _StatusCommand;
			}
		}

		#endregion ICommand
	}


}
