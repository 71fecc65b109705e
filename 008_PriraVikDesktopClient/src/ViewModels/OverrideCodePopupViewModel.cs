using System;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Client.Views;
using Unity;

namespace PriraVik.Desktop.Client.ViewModels
{
    /// <summary>
    /// The override code prompt that OverrideCodeService opens: the entered code is checked against
    /// the day's override code, and the answer goes back as a PasswordValidInvalidEvent carrying
    /// PasswordGUID. Any close (Verify's or Cancel's Closed, the frame's X Closed, Hidden or
    /// Minimized) answers once; without a verified code it answers "not valid".
    /// </summary>
    public class OverrideCodePopupViewModel : PopupViewModelBase, IViewModel
    {
        private IEventAggregator _EventAggregator;

        public OverrideCodePopupViewModel(IOverrideCodePopupView view, IEventAggregator eventaggregator, IUnityContainer container)
            : base(view, container, "Override Code", "Shell", "OverrideCode", PopupWindowState.Visible)
        {
            _EventAggregator = eventaggregator;
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "WindowState" && (WindowState == PopupWindowState.Closed || WindowState == PopupWindowState.Hidden || WindowState == PopupWindowState.Minimized) && !_Answered)
                {
                    _Answered = true;
                    _EventAggregator.GetEvent<PasswordValidInvalidEvent>().Publish(new PasswordValidPayload() { GUID = PasswordGUID, IsValid = _Valid });
                }
            };
        }

        private bool _Valid;
        private bool _Answered;

        public string PasswordGUID { get; set; }

        private string _Code = "";
        public string Code { get { return _Code; } set { _Code = value; OnPropertyChanged("Code"); } }

        private string _Message = "";
        public string Message { get { return _Message; } set { _Message = value; OnPropertyChanged("Message"); } }

        private RelayCommand _VerifyCommand;
        public ICommand VerifyCommand
        {
            get
            {
                if (_VerifyCommand == null)
                {
                    _VerifyCommand = new RelayCommand(param =>
                    {
                        if (GetTodaysOverrideCode.VerifyTodaysCode(Code))
                        {
                            Answer(true);
                        }
                        else
                        {
                            Message = "Invalid override code.";
                        }
                    }, param => true);
                }
                return _VerifyCommand;
            }
        }

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand(param => Answer(false), param => true);
                return _CancelCommand;
            }
        }

        private void Answer(bool valid)
        {
            _Valid = valid;
            Code = "";
            WindowState = PopupWindowState.Closed;
        }
    }
}
