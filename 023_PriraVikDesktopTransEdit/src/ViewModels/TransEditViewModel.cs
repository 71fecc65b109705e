// The view model of the "Trans Edit" screen (menu item and
// configuration screen), which PriraVikTransEditModule registers and TransEditView.xaml binds
// to. It sends through SocketServer and shows parses in ParseViewModel with ITransEditProvider.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.TransEdit.DataProviders;
using PriraVik.Desktop.TransEdit.Models;
using PriraVik.Desktop.TransEdit.Views;
using Unity;

namespace PriraVik.Desktop.TransEdit.ViewModels
{
    public interface ITransEditViewModel : IViewModel
    {
    }

    /// <summary>
    /// Edits an FSMS transaction as text, sends it to the FSMS server over TCP and shows the
    /// reply; both are kept in the history. Parse shows a transaction's fields with their stored
    /// descriptions.
    /// </summary>
    public class TransEditViewModel : ViewModelBase, ITransEditViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;

        public TransEditViewModel(ITransEditView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
            : base(view, container, "Trans Edit")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            HistoryIn = new ObservableCollection<string>();
            HistoryOut = new ObservableCollection<string>();
            TransIn = "";
            TransOut = "";
            LoadDefaultServer();
        }

        #region Properties

        private string _ServerAddress = "";
        public string ServerAddress
        {
            get { return _ServerAddress; }
            set { _ServerAddress = value; OnPropertyChanged("ServerAddress"); }
        }

        private int _Port;
        public int Port
        {
            get { return _Port; }
            set { _Port = value; OnPropertyChanged("Port"); }
        }

        private string _TransIn;
        public string TransIn
        {
            get { return _TransIn; }
            set { _TransIn = value; OnPropertyChanged("TransIn"); }
        }

        private string _TransOut;
        public string TransOut
        {
            get { return _TransOut; }
            set { _TransOut = value; OnPropertyChanged("TransOut"); }
        }

        private string _FieldNumber = "";
        /// <summary>
        /// The field to add or change: "N" or "N-R" for a recurrence.
        /// </summary>
        public string FieldNumber
        {
            get { return _FieldNumber; }
            set { _FieldNumber = value; OnPropertyChanged("FieldNumber"); }
        }

        private string _FieldValue = "";
        public string FieldValue
        {
            get { return _FieldValue; }
            set { _FieldValue = value; OnPropertyChanged("FieldValue"); }
        }

        private string _DeleteFieldNumber = "";
        public string DeleteFieldNumber
        {
            get { return _DeleteFieldNumber; }
            set { _DeleteFieldNumber = value; OnPropertyChanged("DeleteFieldNumber"); }
        }

        private string _Message = "";
        public string Message
        {
            get { return _Message; }
            set { _Message = value; OnPropertyChanged("Message"); }
        }

        public ObservableCollection<string> HistoryIn { get; private set; }
        public ObservableCollection<string> HistoryOut { get; private set; }

        private string _SelectedHistoryIn;
        public string SelectedHistoryIn
        {
            get { return _SelectedHistoryIn; }
            set { _SelectedHistoryIn = value; OnPropertyChanged("SelectedHistoryIn"); }
        }

        private string _SelectedHistoryOut;
        public string SelectedHistoryOut
        {
            get { return _SelectedHistoryOut; }
            set { _SelectedHistoryOut = value; OnPropertyChanged("SelectedHistoryOut"); }
        }

        #endregion

        #region Jobs

        /// <summary>
        /// Sends TransIn to ServerAddress:Port and puts the reply in TransOut.
        /// </summary>
        public NetworkStatus Send()
        {
            FSMSTransaction tranIn = new FSMSTransaction(TransIn);
            FSMSTransaction tranOut = null;
            var server = new FSMSServer { Name = ServerAddress, Address = ServerAddress, Port = Port };
            var socket = new SocketServer(_Container, _Logger, _EventAggregator, new List<FSMSServer> { server });
            NetworkStatus status;
            try
            {
                status = socket.SendTransaction(tranIn, ref tranOut);
            }
            finally
            {
                socket.Disconnect();
            }
            HistoryIn.Insert(0, tranIn.FormattedTransaction);
            if (status.Success && tranOut != null)
            {
                TransOut = tranOut.FormattedTransaction;
                HistoryOut.Insert(0, TransOut);
            }
            Message = status.Message;
            LogItem("Send to " + ServerAddress + ":" + Port + ": " + status.Message);
            return status;
        }

        /// <summary>
        /// Sets field FieldNumber of TransIn to FieldValue, adding it when missing.
        /// </summary>
        public void AddField()
        {
            FSMSTransaction t = new FSMSTransaction(TransIn);
            string[] parts = (FieldNumber ?? "").Trim().Split('-');
            t.SetField(parts[0], parts.Length > 1 ? parts[1] : "", FieldValue ?? "");
            TransIn = t.FormattedTransaction;
        }

        public void DeleteField()
        {
            FSMSTransaction t = new FSMSTransaction(TransIn);
            t.DeleteField((DeleteFieldNumber ?? "").Trim());
            TransIn = t.FormattedTransaction;
        }

        /// <summary>
        /// Opens the parse popup with the transaction's fields and their stored descriptions.
        /// </summary>
        private void Parse(string transaction)
        {
            try
            {
                FSMSTransaction t = new FSMSTransaction(transaction);
                var provider = _Container.Resolve<ITransEditProvider>();
                ParseViewModel vm = _Container.Resolve<ParseViewModel>();
                vm.Fields = provider.Get(t.Fields);
                vm.WindowState = PopupWindowState.Normal;
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
            }
            catch (Exception ex)
            {
                Message = ex.Message;
            }
        }

        private void LoadDefaultServer()
        {
            try
            {
                var servers = _Container.Resolve<IFSMSServerProvider>().Get(null, new List<int>(), true);
                FSMSServer s = servers.FirstOrDefault(k => k.DefaultServer) ?? servers.FirstOrDefault();
                if (s != null)
                {
                    ServerAddress = s.Address;
                    Port = s.Port;
                }
            }
            catch (Exception ex)
            {
                LogItem("No FSMS server loaded: " + ex.Message);
            }
        }

        private void LogItem(string message)
        {
            if (_Logger != null && _Logger.LoggingEnabled())
                _Logger.Log(message, LogNames.TransEdit, Priority.Low, 1, TraceEventType.Information);
        }

        #endregion

        #region Commands

        private RelayCommand _SendCommand;
        public ICommand SendCommand
        {
            get { return _SendCommand ?? (_SendCommand = new RelayCommand(param => Send(), param => true)); }
        }

        private RelayCommand _AddFieldCommand;
        public ICommand AddFieldCommand
        {
            get { return _AddFieldCommand ?? (_AddFieldCommand = new RelayCommand(param => AddField(), param => true)); }
        }

        private RelayCommand _DeleteFieldCommand;
        public ICommand DeleteFieldCommand
        {
            get { return _DeleteFieldCommand ?? (_DeleteFieldCommand = new RelayCommand(param => DeleteField(), param => true)); }
        }

        private RelayCommand _ParseInCommand;
        public ICommand ParseInCommand
        {
            get { return _ParseInCommand ?? (_ParseInCommand = new RelayCommand(param => Parse(param as string ?? TransIn), param => true)); }
        }

        private RelayCommand _ParseOutCommand;
        public ICommand ParseOutCommand
        {
            get { return _ParseOutCommand ?? (_ParseOutCommand = new RelayCommand(param => Parse(param as string ?? TransOut), param => true)); }
        }

        private RelayCommand _CopyInCommand;
        public ICommand CopyInCommand
        {
            get { return _CopyInCommand ?? (_CopyInCommand = new RelayCommand(param => { if (SelectedHistoryIn != null) TransIn = SelectedHistoryIn; }, param => true)); }
        }

        private RelayCommand _CopyOutCommand;
        public ICommand CopyOutCommand
        {
            get { return _CopyOutCommand ?? (_CopyOutCommand = new RelayCommand(param => { if (SelectedHistoryOut != null) TransIn = SelectedHistoryOut; }, param => true)); }
        }

        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get { return _ClearCommand ?? (_ClearCommand = new RelayCommand(param => { TransIn = ""; TransOut = ""; Message = ""; }, param => true)); }
        }

        private RelayCommand _ClearHistoryCommand;
        public ICommand ClearHistoryCommand
        {
            get { return _ClearHistoryCommand ?? (_ClearHistoryCommand = new RelayCommand(param => { HistoryIn.Clear(); HistoryOut.Clear(); }, param => true)); }
        }

        #endregion
    }
}
