using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.Shipping.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using Unity;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// The shipping screen's batch commands (run, cancel, edit, ship the hold file, the failed rows),
    /// the shipment's commodity lines and LTL line items, and the electronic trade documents.
    /// </summary>
    public partial class ShippingViewModel
    {
        /// <summary>The grouping ID RegisterIntegrationBatch gives every shipping integration.</summary>
        private const string ShippingIntegrationGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A";

        #region Batches

        /// <summary>
        /// Runs the selected batch: the wizard batch mapped to the selected batch type is handed to
        /// the shell's batch runner under a new job ID, which the cancel command stops.
        /// </summary>
        public ICommand RunBatchCommand
        {
            get { return _RunBatchCommand ?? (_RunBatchCommand = new RelayCommand(param => RunBatch(), param => SelectedBatch != null)); }
        }

        public ICommand CancelBatchCommand
        {
            get
            {
                return _CancelBatchCommand ?? (_CancelBatchCommand = new RelayCommand(param =>
                {
                    if (string.IsNullOrEmpty(_BatchProcessingGUID)) return;
                    BatchProgressBarMessage = "Canceling";
                    _EventAggregator.GetEvent<BatchCancel>().Publish(_BatchProcessingGUID);
                }, param => true));
            }
        }

        /// <summary>Opens the batch editor on the shipping integrations.</summary>
        public ICommand EditBatchCommand
        {
            get
            {
                return _EditBatchCommand ?? (_EditBatchCommand = new RelayCommand(param =>
                {
                    var p = new EditBatchPayload();
                    p.AllowedGroupingIDs.Add(ShippingIntegrationGroupingID);
                    _EventAggregator.GetEvent<EditBatchesByGroupingIDEvent>().Publish(p);
                }, param => true));
            }
        }

        /// <summary>Ships every shipment of the hold file list shown.</summary>
        public ICommand BatchFromHoldCommand
        {
            get { return _BatchFromHoldCommand ?? (_BatchFromHoldCommand = new RelayCommand(param => ShipAllFromHold(), param => !BatchFromHoldProcessing)); }
        }

        /// <summary>Deletes every failed batch row.</summary>
        public ICommand PurgeAllBatchErrorsCommand
        {
            get { return _PurgeAllBatchErrorsCommand ?? (_PurgeAllBatchErrorsCommand = new RelayCommand(param => UseBatchErrors(p => p.Delete()), param => true)); }
        }

        /// <summary>Deletes the failed rows of one batch (the row given, or the selected batch).</summary>
        public ICommand PurgeBatchErrorsCommand
        {
            get
            {
                return _PurgeBatchErrorsCommand ?? (_PurgeBatchErrorsCommand = new RelayCommand(param =>
                {
                    var batch = param as Batches ?? SelectedFailedBatch;
                    if (batch != null) UseBatchErrors(p => p.DeleteBatch(batch.BatchID));
                }, param => true));
            }
        }

        /// <summary>Deletes one failed batch row (the grid's row given).</summary>
        public ICommand DeleteBatchFailureCommand
        {
            get
            {
                return _DeleteBatchFailureCommand ?? (_DeleteBatchFailureCommand = new RelayCommand(param =>
                {
                    var item = param as BatchErrorItem ?? _CurrentBatchErrorItem;
                    if (item != null && item.DatabaseID.HasValue) UseBatchErrors(p => p.Delete(item.DatabaseID.Value));
                }, param => true));
            }
        }

        /// <summary>
        /// Takes a failed batch row out of the error list and puts its shipment on the ship tab, to
        /// be mended and shipped.
        /// </summary>
        public ICommand EditBatchFailureCommand
        {
            get
            {
                return _EditBatchFailureCommand ?? (_EditBatchFailureCommand = new RelayCommand(param =>
                {
                    var item = param as BatchErrorItem ?? _CurrentBatchErrorItem;
                    if (item == null || !item.DatabaseID.HasValue) return;
                    BatchErrorItem stored = null;
                    UseBatchErrors(p =>
                    {
                        stored = p.Get(item.DatabaseID.Value);
                        p.Delete(item.DatabaseID.Value);
                    });
                    if (stored == null || stored.Shipment == null) return;
                    _CurrentBatchErrorItem = stored;
                    LoadShipmentToScreen(stored.Shipment);
                    UpdateShipmentStatusMessage(stored.Error);
                }, param => true));
            }
        }

        /// <summary>The batches that have failed rows; read when first shown.</summary>
        public ObservableCollection<Batches> BatchFailList
        {
            get
            {
                if (_BatchFailList == null) LoadBatchFailures();
                return _BatchFailList;
            }
            set { _BatchFailList = value; OnPropertyChanged("BatchFailList"); }
        }

        /// <summary>The failed batch chosen; its rows show in BatchErrors.</summary>
        public Batches SelectedFailedBatch
        {
            get { return _SelectedFailedBatch; }
            set
            {
                _SelectedFailedBatch = value;
                OnPropertyChanged("SelectedFailedBatch");
                var rows = new List<BatchErrorItem>();
                if (value != null) TryLoad<IBatchErrorsProvider>(p => rows = p.GetBatch(value.BatchID) ?? rows);
                BatchErrors = new ObservableCollection<BatchErrorItem>(rows);
                EnableBatchDeleteButton = value != null;
            }
        }

        public ObservableCollection<BatchErrorItem> BatchErrors
        {
            get { return _BatchErrors; }
            set { _BatchErrors = value; OnPropertyChanged("BatchErrors"); }
        }

        public bool EnableBatchDeleteButton
        {
            get { return _EnableBatchDeleteButton; }
            set { _EnableBatchDeleteButton = value; OnPropertyChanged("EnableBatchDeleteButton"); }
        }

        public bool EnableBatchDeleteAllButton
        {
            get { return _EnableBatchDeleteAllButton; }
            set { _EnableBatchDeleteAllButton = value; OnPropertyChanged("EnableBatchDeleteAllButton"); }
        }

        private void RunBatch()
        {
            BatchServiceItem batch = null;
            TryLoad<IBatchService>(p => batch = (p.BatchItems ?? new List<BatchServiceItem>()).FirstOrDefault(k => k.Description == SelectedBatch.Description));
            if (batch == null) return;
            IIntegrationWizardEngine engine = null;
            IntegrationWizardItem wizard = null;
            TryLoad<IIntegrationWizardEngine>(e =>
            {
                engine = e;
                wizard = (e.GetWizardBatches(new List<string> { batch.UniqueID }) ?? new List<IntegrationWizardItem>()).FirstOrDefault(k => k.DatabaseID.HasValue);
            });
            if (wizard == null)
            {
                UpdateShipmentStatusMessage("Error running batch.  The batch file does not contain any mappings.");
                return;
            }
            ClearBatchCollections(null);
            _BatchProcessingGUID = Guid.NewGuid().ToString();
            var args = new BatchRunEventArgs();
            args.WizardMappings = engine.GetNewIntegrationInstance(wizard.DatabaseID.Value);
            args.Batch = batch;
            args.BlockingStatusDialogBox = false;
            args.BatchTypeGUID = args.WizardMappings == null ? batch.UniqueID : args.WizardMappings.ImportMappingTypeGUID;
            args.UniqueJOBId = _BatchProcessingGUID;
            BatchProgressBarVisible = true;
            BatchProgressBarMessage = "Processing " + batch.Description;
            _EventAggregator.GetEvent<BatchRunEvent>().Publish(args);
        }

        /// <summary>
        /// Each hold file shipment shown that needs no approval (not pending or denied) is shipped;
        /// a shipped one leaves the hold file, a failed one is marked in error with the reason.
        /// </summary>
        private void ShipAllFromHold()
        {
            IShippingEngine engine = ResolveShippingEngine();
            if (engine == null || HoldFileGridList == null) return;
            BatchFromHoldProcessing = true;
            int shipped = 0, failed = 0;
            try
            {
                foreach (var h in HoldFileGridList.ToList())
                {
                    if (h.Shipment == null || !h.DatabaseID.HasValue) continue;
                    if (h.HoldItemStatus == HoldFileStatus.Pending || h.HoldItemStatus == HoldFileStatus.Denied) continue;
                    string error = string.Join(" ", ValidateShipment(h.Shipment));
                    if (error.Length == 0)
                    {
                        try
                        {
                            ShipmentReply reply = engine.CreateShipment(h.Shipment);
                            var m = reply == null || reply.Messages == null ? null : reply.Messages.FirstOrDefault();
                            if (reply == null || reply.Error) error = "Ship failed: " + (m == null ? "" : m.Text);
                        }
                        catch (Exception e)
                        {
                            error = "Ship failed: " + e.Message;
                        }
                    }
                    int id = h.DatabaseID.Value;
                    if (error.Length == 0) { shipped++; TryLoad<IHoldFileProvider>(p => p.Delete(id)); }
                    else { failed++; TryLoad<IHoldFileProvider>(p => p.UpdateStatus(id, HoldFileStatus.Error, error)); }
                }
            }
            finally
            {
                BatchFromHoldProcessing = false;
            }
            UpdateShipmentStatusMessage("Hold file: " + shipped + " shipped, " + failed + " failed");
            SearchHoldFile(null);
        }

        private void UseBatchErrors(Action<IBatchErrorsProvider> action)
        {
            TryLoad(action);
            LoadBatchFailures();
        }

        private void LoadBatchFailures()
        {
            var batches = new List<Batches>();
            TryLoad<IBatchErrorsProvider>(p =>
            {
                int? user;
                List<int> groups;
                GetUserAndGroups(out user, out groups);
                batches = p.GetBatches(user, groups, true) ?? batches;
            });
            BatchFailList = new ObservableCollection<Batches>(batches);
            EnableBatchDeleteAllButton = batches.Count > 0;
            SelectedFailedBatch = null;
        }

        /// <summary>The shipment's recipient, first package, references and service go on the ship tab.</summary>
        private void LoadShipmentToScreen(Shipment s)
        {
            var r = s.Recipient;
            if (r != null)
            {
                Recipient = new PriraVik.Shipping.Integration.Recipient
                {
                    ContactName = r.ContactName, CompanyName = r.CompanyName, Address1 = r.Address1, Address2 = r.Address2,
                    City = r.City, State = r.State, PostalCode = r.Zip, Country = r.Country, Residential = r.Residential,
                    PhoneNumber = r.Phone == null ? "" : r.Phone.Number
                };
            }
            var p = s.Packages.FirstOrDefault();
            if (p != null)
            {
                Weight = p.Weight;
                if (p.Dimensions != null) Dimensions = p.Dimensions.CloneObject();
                PublishObjectEventHandler(new PublishObjectPayload
                {
                    ModuleName = "Shipping",
                    ObjectToSend = new PriraVik.Shipping.Integration.References { CustomerReference = p.References.CustomerReference, PONumber = p.References.PONumber, InvoiceNumber = p.References.InvoiceNumber }
                });
            }
            _ServiceType = s.Service;
            OnPropertyChanged("ServiceType");
            TabShippingSelected = true;
        }

        #endregion

        #region Commodities

        /// <summary>
        /// Adds the commodity being entered to the shipment and, when asked, to the commodity
        /// database (for the user, or for everyone).
        /// </summary>
        public ICommand CommodityAddCommand
        {
            get
            {
                return _CommodityAddCommand ?? (_CommodityAddCommand = new RelayCommand(param =>
                {
                    string error = CurrentCommodity.Validate();
                    if (error.Length > 0)
                    {
                        UpdateShipmentStatusMessage(error);
                        return;
                    }
                    PriraVik.BusinessObjects.Commodity item = CurrentCommodity.GetDatabaseItem();
                    Commodities = Commodities.Concat(new[] { item }).ToList();
                    if (AddCommodityToDatabase)
                    {
                        TryLoad<ICommodityProvider>(p =>
                        {
                            int? user;
                            List<int> groups;
                            GetUserAndGroups(out user, out groups);
                            p.Insert(CurrentCommodity.GetDatabaseItem(), _InsertCommoditesAtUserLevel ? user : null, null);
                        });
                    }
                    CurrentCommodity = new PriraVik.Desktop.Shipping.Models.Commodity();
                }, param => _CanAddCommodity));
            }
        }

        /// <summary>Takes the commodity row given off the shipment and back into the entry fields.</summary>
        public ICommand CommodityEditCommand
        {
            get
            {
                return _CommodityEditCommand ?? (_CommodityEditCommand = new RelayCommand(param =>
                {
                    var item = param as PriraVik.BusinessObjects.Commodity;
                    if (item == null || !Commodities.Contains(item)) return;
                    Commodities = Commodities.Where(k => k != item).ToList();
                    CurrentCommodity = new PriraVik.Desktop.Shipping.Models.Commodity(item, _Countries ?? new List<PriraVik.BusinessObjects.Country>());
                }, param => param is PriraVik.BusinessObjects.Commodity));
            }
        }

        public ICommand CommodityDeleteCommand
        {
            get
            {
                return _CommodityDeleteCommand ?? (_CommodityDeleteCommand = new RelayCommand(param =>
                {
                    var item = param as PriraVik.BusinessObjects.Commodity;
                    if (item != null) Commodities = Commodities.Where(k => k != item).ToList();
                }, param => param is PriraVik.BusinessObjects.Commodity));
            }
        }

        /// <summary>The commodity being entered on the commodities tab.</summary>
        public PriraVik.Desktop.Shipping.Models.Commodity CurrentCommodity
        {
            get { return _CurrentCommodity ?? (_CurrentCommodity = new PriraVik.Desktop.Shipping.Models.Commodity()); }
            set { _CurrentCommodity = value; OnPropertyChanged("CurrentCommodity"); }
        }

        /// <summary>The shipment's commodity lines; each change sets a new list, so the grid shows it.</summary>
        public List<PriraVik.BusinessObjects.Commodity> Commodities
        {
            get { return _Commodities ?? (_Commodities = new List<PriraVik.BusinessObjects.Commodity>()); }
            set { _Commodities = value; OnPropertyChanged("Commodities"); }
        }

        public bool AddCommodityToDatabase
        {
            get { return _AddCommodityToDatabase; }
            set { _AddCommodityToDatabase = value; OnPropertyChanged("AddCommodityToDatabase"); }
        }

        #endregion

        #region LTL line items

        /// <summary>Adds the line item being entered to the LTL shipment.</summary>
        public ICommand AddLTLLineItemCommand
        {
            get
            {
                return _AddLTLLineItemCommand ?? (_AddLTLLineItemCommand = new RelayCommand(param =>
                {
                    if (LTLLineItem == null) return;
                    LTLLineItems.Add(LTLLineItem);
                    LTLLineItem = new LTLLineItem();
                    LTLTotalHandlingUnits = LTLLineItems.Sum(k => k.NumberOfHandlingUnits);
                }, param => true));
            }
        }

        /// <summary>Takes the line item given off the shipment and back into the entry fields.</summary>
        public ICommand LTLLineItemEditCommand
        {
            get
            {
                return _LTLLineItemEditCommand ?? (_LTLLineItemEditCommand = new RelayCommand(param =>
                {
                    var item = param as LTLLineItem;
                    if (item == null || !LTLLineItems.Remove(item)) return;
                    LTLLineItem = item;
                    LTLTotalHandlingUnits = LTLLineItems.Sum(k => k.NumberOfHandlingUnits);
                }, param => param is LTLLineItem));
            }
        }

        public ICommand LTLLineItemDeleteCommand
        {
            get
            {
                return _LTLLineItemDeleteCommand ?? (_LTLLineItemDeleteCommand = new RelayCommand(param =>
                {
                    var item = param as LTLLineItem;
                    if (item == null || !LTLLineItems.Remove(item)) return;
                    LTLTotalHandlingUnits = LTLLineItems.Sum(k => k.NumberOfHandlingUnits);
                }, param => param is LTLLineItem));
            }
        }

        #endregion

        #region Documents

        /// <summary>
        /// Opens the electronic trade documents dialog on the shipment's documents; its save comes
        /// back through UpdateETDEvent.
        /// </summary>
        public ICommand EditDocumentCommand
        {
            get
            {
                return _EditDocumentCommand ?? (_EditDocumentCommand = new RelayCommand(param =>
                {
                    var vm = _container.Resolve<IElectronicTradeDocumentsPopupViewModel>() as ElectronicTradeDocumentsPopupViewModel;
                    if (vm == null) return;
                    if (International.ETD != null && International.ETD.Documents != null)
                        vm.Documents = new ObservableCollection<ElectronicTradeDocument>(International.ETD.Documents);
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                }, param => true));
            }
        }

        #endregion
    }
}
