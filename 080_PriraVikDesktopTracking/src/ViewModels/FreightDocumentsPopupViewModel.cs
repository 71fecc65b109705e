using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Tracking.Models;
using PriraVik.Desktop.Tracking.Views;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Tracking.ViewModels
{
    /// <summary>
    /// Downloads the chosen freight document (delivery documents, bill of lading or LTL invoice)
    /// for each selected shipment through IDownloadFreight, into FreightDocumentPath.
    /// </summary>
    public class FreightDocumentsPopupViewModel : PopupViewModelBase, IFreightDocumentsPopupViewModel
    {
        private IEventAggregator _eventAggregator;
        private IUnityContainer _container;
        private ILogger _logger;

        public FreightDocumentsPopupViewModel(IFreightDocumentsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
            : base(view, container, "Freight Documents", "Tracking", "FreightDocuments", PopupWindowState.Normal)
        {
            _eventAggregator = eventaggregator;
            _container = container;
            _logger = logger;
            Accounts = new ObservableCollection<ThirdPartyAccount>();
            Items = new ObservableCollection<TrackResultItem>();
            DocumentTypes = Enum.GetValues(typeof(FreightDocumentType)).Cast<FreightDocumentType>().ToList();
            SelectedDocumentType = FreightDocumentType.DELIVERY_DOCUMENTS;
            Message = "";
        }

        public ObservableCollection<ThirdPartyAccount> Accounts { get; set; }
        public ThirdPartyAccount SelectedAccount { get; set; }
        public string FreightDocumentPath { get; set; }
        public SPODData[] data { get; set; }
        public WSSettings webSvcSettings { get; set; }
        public ObservableCollection<TrackResultItem> Items { get; set; }
        public bool SingleFileSPODs { get; set; }
        public bool CalledFromPopupView { get; set; }
        public List<FreightDocumentType> DocumentTypes { get; private set; }
        public FreightDocumentType SelectedDocumentType { get; set; }

        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; OnPropertyChanged("Message"); }
        }

        private RelayCommand _DownloadCommand;
        public ICommand DownloadCommand
        {
            get
            {
                if (_DownloadCommand == null)
                {
                    _DownloadCommand = new RelayCommand(param => Download(), param => true);
                }
                return _DownloadCommand;
            }
        }

        private RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(param => { WindowState = PopupWindowState.Closed; }, param => true);
                }
                return _CloseCommand;
            }
        }

        private void Download()
        {
            ITransactionStore store = _container.Resolve<ITransactionStore>();
            IDownloadFreight provider = store == null ? null : (IDownloadFreight)store.ResolveTransacationProvider(typeof(IDownloadFreight));
            if (provider == null)
            {
                Message = "The tracking module is missing, please verify the module is in the framework.";
                return;
            }
            if (data == null || data.Length == 0)
            {
                Message = "No shipments selected.";
                return;
            }

            string account = SelectedAccount != null ? SelectedAccount.AccountNumber : "";
            FreightDocumentType type = SelectedDocumentType;
            string folder = FreightDocumentPath ?? "";
            string jobID = Guid.NewGuid().ToString();
            List<string> messages = new List<string>();

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (s, args) =>
            {
                foreach (SPODData d in data)
                {
                    FreightRequest request = new FreightRequest();
                    request.TrackingNumber = d.TrackingNumber;
                    request.ShipDate = d.ShipDate;
                    request.FreightAccount = account;
                    request.FreightDocumentType = type;
                    FreightReply reply = provider.Download(request, _container, _logger, _eventAggregator, webSvcSettings, jobID);
                    if (reply.Error || reply.Letter == null)
                    {
                        messages.Add(d.TrackingNumber + ": " + reply.Message);
                        continue;
                    }
                    if (folder != "" && !Directory.Exists(folder)) Directory.CreateDirectory(folder);
                    string file = Path.Combine(folder, d.TrackingNumber + "_" + type.ToString() + ".PDF");
                    System.IO.File.WriteAllBytes(file, reply.Letter);
                    messages.Add(d.TrackingNumber + ": " + file);
                }
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                Message = args.Error != null ? args.Error.Message : string.Join("\n", messages);
            };
            worker.RunWorkerAsync();
        }
    }
}
