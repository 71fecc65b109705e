/*
 * Exposes the package, special-service popup, quick-sheet and batch-rating commands of the rating
 * screen, each built on first access as a RelayCommand and cached in its backing field. The popup
 * commands resolve a view model from the Unity container, seed it from the current Shipment or
 * ScreenInformation, and publish it through the Prism event aggregator for another part of the
 * application to display. The batch commands share _batchProcessingGUID: RunBatchCommand creates
 * it for each run and CancelBatchCommand publishes it, so a cancel targets the latest run. Print
 * and export both flatten BatchInfo.Items through BuildExportOrPrintObjectList before publishing
 * their requests.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.AccorialCaptureData.Types;
using PriraVik.Desktop.Rating.Batches;
using PriraVik.Desktop.Rating.FreightShip;
using PriraVik.Desktop.Rating.Enums;
using PriraVik.Desktop.Rating.Helpers;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Popups.PriraVikFreight.Models;
using PriraVik.Rating.BusinessObjects;
using PriraVik.Rating.BusinessObjects.DocTabs;
using PriraVik.Rating.BusinessObjects.Enums;
using Microsoft.Practices.Prism.Events;
using Unity;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;
using Message = PriraVik.Client.Infrastructure.Message;
using ShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType;
using SpecialServiceTypes = PriraVik.Desktop.Rating.Enums.SpecialServiceTypes;

namespace PriraVik.Desktop.Rating.ViewModels
{
    public partial class RatingViewModel : ViewModelBase, IRatingViewModel
    {
        #region Commands

        /// <summary>
        /// Adds a new, empty package to the top of Packages and recomputes totals. The command
        /// parameter only gates the action and is never used as data: the inserted package is
        /// always a fresh instance.
        /// </summary>
        public ICommand AddPackageCommand
        {
            get
            {
                if (_AddPackageCommand == null)
                {
                    _AddPackageCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                // A null parameter, or one that is not a RatingPackage, makes the
                                // command do nothing, including skipping CalculateTotals.
                                if (param != null &&
                                    param is RatingPackage)
                                {
                                    // Freight and USFREIGHT shipments get a package from the
                                    // RatingPackage(true) constructor, and every other shipment
                                    // type gets the parameterless one. Apart from that, the two
                                    // branches run the same steps.
                                    if (ScreenInformation.SelectedShipmentType == ShipmentType.Freight ||
                                        ScreenInformation.SelectedShipmentType == ShipmentType.USFREIGHT)
                                    {
                                        RatingPackage p = new RatingPackage(true);
                                        // The default box list is emptied first. If
                                        // RatingPackageList is null or empty, the package keeps
                                        // that empty list and no box is selected. Otherwise
                                        // RatingPackageList becomes its box list and the first
                                        // entry is preselected, so with three saved boxes the
                                        // package starts on box index 0.
                                        p.DatabaseBoxes.Clear();
                                        if (RatingPackageList != null &&
                                            RatingPackageList.Count > 0)
                                        {
                                            p.DatabaseBoxes = RatingPackageList;
                                            p.SelectedBoxItem = RatingPackageList[0];
                                        }

                                        // Inserting at index 0 puts the new package first in the
                                        // list, and setting Focused afterwards moves focus to the
                                        // row the user just added.
                                        Packages.Insert(0, p);
                                        p.Focused = true;
                                    }
                                    else
                                    {
                                        RatingPackage p = new RatingPackage();
                                        p.DatabaseBoxes.Clear();
                                        if (RatingPackageList != null &&
                                            RatingPackageList.Count > 0)
                                        {
                                            p.DatabaseBoxes = RatingPackageList;
                                            p.SelectedBoxItem = RatingPackageList[0];
                                        }

                                        Packages.Insert(0, p);
                                        p.Focused = true;
                                    }

                                    // Totals are recalculated only after the insert, so the new
                                    // package is counted in them.
                                    CalculateTotals();
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception is shown to the user through DisplayMessageEvent,
                                // with a title built from the current method name and the
                                // exception text. The full exception, including its stack trace,
                                // is logged under the Rates category as a high-priority error. The
                                // other commands in this file report errors the same way.
                                Message message = new Message()
                                {
                                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                    MessageContents = ex.Message
                                };

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                _Logger.Log(ex.ToString(), "Rates", Priority.High,
                                    0, TraceEventType.Error);
                            }
                        },
                        (param) =>
                        {
                            // CanExecute always returns true, so the bound control is never
                            // disabled by this command.
                            return true;
                        });
                }

                return _AddPackageCommand;
            }
        }

        /// <summary>
        /// Opens the detail popup for a clicked special-service hyperlink. Only the BrokerSelect
        /// and SmartPost types are handled, and OnCheckedCommand also calls this command directly
        /// after a checkbox change.
        /// </summary>
        public ICommand SpecialServiceHyperLinkCommand
        {
            get
            {
                if (_SpecialServiceHyperLinkCommand == null)
                {
                    _SpecialServiceHyperLinkCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                // This is a direct cast, so a parameter of another type throws and
                                // ends up in the catch below as an error message. A null parameter
                                // passes the cast and is then ignored.
                                RatingSpecialService specialService = (RatingSpecialService)param;
                                if (specialService != null)
                                {
                                    switch (specialService.SpecialServiceType)
                                    {
                                        case SpecialServiceTypes.BrokerSelect:
                                            {
                                                // The broker popup view model comes from the
                                                // container and starts on the brokerage type
                                                // currently held in ScreenInformation.
                                                BrokerPopupViewModel viewModel = _Container.Resolve<BrokerPopupViewModel>();
                                                viewModel.SelectedBrokerClearanceBrokerageType = ScreenInformation.BrokerClearanceBrokerageType;
                                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
                                            }
                                            break;
                                        case SpecialServiceTypes.SmartPost:
                                            {
                                                SmartPostDetailPopupViewModel viewModel = _Container.Resolve<SmartPostDetailPopupViewModel>();
                                                // The popup receives the result of CloneObject on
                                                // the shipment's SmartPost data rather than the
                                                // Shipment.SmartPost reference itself. Any hub ID
                                                // that OnCheckedCommand set just before this call is
                                                // already included in that data.
                                                viewModel.SmartPost = Shipment.SmartPost.CloneObject();
                                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
                                            }
                                            break;
                                        // Special-service types without a popup are ignored here.
                                        default:
                                            break;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Message message = new Message()
                                {
                                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                    MessageContents = ex.Message
                                };

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                _Logger.Log(ex.ToString(), "Rates", Priority.High,
                                    0, TraceEventType.Error);
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                }

                return _SpecialServiceHyperLinkCommand;
            }
        }

        /// <summary>
        /// Reacts to a special-service checkbox. For BrokerSelect and SmartPost it opens the
        /// matching popup, but only when that service is enabled and shown as a hyperlink. Unlike
        /// the other commands, this one has no try/catch, so an exception from it or from the
        /// hyperlink command's setup reaches the caller.
        /// </summary>
        public ICommand OnCheckedCommand
        {
            get
            {
                if (_OnCheckedCommand == null)
                {
                    _OnCheckedCommand = new RelayCommand(
                        (param) =>
                        {
                            if(param is RatingSpecialService)
                            {
                                RatingSpecialService specialService = (RatingSpecialService)param;
                                if (specialService != null)
                                {
                                    // Blocks the calling thread for 250 milliseconds before
                                    // acting. Every handled case therefore opens its popup only
                                    // after this delay.
                                    Thread.Sleep(250);
                                    switch (specialService.SpecialServiceType)
                                    {
                                        case SpecialServiceTypes.BrokerSelect:
                                            {
                                                // A disabled service, or one not flagged as a
                                                // hyperlink, opens no popup even when it is checked.
                                                if (specialService.IsEnabled && specialService.IsHyperLink)
                                                {
                                                    SpecialServiceHyperLinkCommand.Execute(specialService);
                                                }
                                            }
                                            break;
                                        case SpecialServiceTypes.SmartPost:
                                            {
                                                if (specialService.IsEnabled && specialService.IsHyperLink)
                                                {
                                                    // The current sender is resolved each time the
                                                    // command runs. Its SmartPost hub ID is copied onto
                                                    // the shipment only when the sender service, its
                                                    // CurrentSender and a non-empty hub ID are all
                                                    // present; otherwise the shipment keeps its existing
                                                    // HubID.
                                                    ICurrentSender sender = _Container.Resolve<ICurrentSender>();
                                                    if (sender != null && sender.CurrentSender != null && sender.CurrentSender.SmartPostHubID != string.Empty)
                                                        Shipment.SmartPost.HubID = sender.CurrentSender.SmartPostHubID;
                                                    // This call has to follow the HubID assignment,
                                                    // because the hyperlink command hands the popup
                                                    // SmartPost data taken from Shipment at that moment.
                                                    SpecialServiceHyperLinkCommand.Execute(specialService);
                                                }
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                }

                return _OnCheckedCommand;
            }
        }

        /// <summary>
        /// Opens the SmartPost rate-limit popup. Its view model is published without any data from
        /// the shipment, and the command parameter is ignored.
        /// </summary>
        public ICommand SmartPostRateLimitsCommand
        {
            get
            {
                if (_SmartPostRateLimitsCommand == null)
                {
                    _SmartPostRateLimitsCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                SmartPostRateLimitPopupViewModel viewModel = _Container.Resolve<SmartPostRateLimitPopupViewModel>();
                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
                            }
                            catch (Exception ex)
                            {
                                Message message = new Message()
                                {
                                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                    MessageContents = ex.Message
                                };

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                _Logger.Log(ex.ToString(), "Rates", Priority.High,
                                    0, TraceEventType.Error);
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                }

                return _SmartPostRateLimitsCommand;
            }
        }

        /// <summary>
        /// Opens the handling-charge popup. Its view model is seeded with the result of CloneObject
        /// on the shipment's HandlingCharge rather than the shipment's own reference.
        /// </summary>
        public ICommand HandlingChargeViewCommand
        {
            get
            {
                if (_HandlingChargeViewCommand == null)
                {
                    _HandlingChargeViewCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                HandlingChargePopupViewModel viewModel = _Container.Resolve<HandlingChargePopupViewModel>();
                                viewModel.HandlingCharge = Shipment.HandlingCharge.CloneObject();
                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
                            }
                            catch (Exception ex)
                            {
                                Message message = new Message()
                                {
                                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                    MessageContents = ex.Message
                                };

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                _Logger.Log(ex.ToString(), "Rates", Priority.High,
                                    0, TraceEventType.Error);
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                }

                return _HandlingChargeViewCommand;
            }
        }

        /// <summary>
        /// Opens a fixed quick-sheet document in a browser executable chosen from the current
        /// user's default handler for http links.
        /// </summary>
        public ICommand QuickSheetCommand
        {
            get
            {
                if (_QuickSheetCommand == null)
                {
                    _QuickSheetCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                // This is the fallback executable, used when the registry key or
                                // its Progid value is missing or matches none of the names checked
                                // below.
                                string browserExe = "iexplore.exe";
                                // The UserChoice key under the current user's http URL association
                                // holds the ProgId of the chosen handler. The using block releases
                                // the key before the process starts.
                                using (RegistryKey userChoiceKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\Shell\\Associations\\UrlAssociations\\http\\UserChoice"))
                                {
                                    if (userChoiceKey != null)
                                    {
                                        object registrValue = userChoiceKey.GetValue("Progid");
                                        if (registrValue != null)
                                        {
                                            // The ProgId is lowercased and tested by substring in
                                            // this fixed order, and the first match wins. For
                                            // example, a ProgId containing "chrome" selects the
                                            // first branch even if it also contains a later name.
                                            if (registrValue.ToString().ToLower().Contains("chrome"))
                                            {
                                                browserExe = "chrome.exe";
                                            }
                                            else if (registrValue.ToString().ToLower().Contains("edge"))
                                            {
                                                browserExe = "msedge.exe";
                                            }
                                            else if (registrValue.ToString().ToLower().Contains("firefox"))
                                            {
                                                browserExe = "firefox.exe";
                                            }
                                            else if (registrValue.ToString().ToLower().Contains("safari"))
                                            {
                                                browserExe = "safari.exe";
                                            }
                                            else if (registrValue.ToString().ToLower().Contains("opera"))
                                            {
                                                browserExe = "opera.exe";
                                            }
                                        }
                                    }
                                }
                                // The document address is passed as the argument to the chosen
                                // executable. If that executable cannot be started, the exception
                                // is reported through the catch below.
                                Process.Start(new ProcessStartInfo(browserExe, "http://images.carrier.example/us/freight/rulestariff/Optional_and_Additional_Services_Quicksheet.pdf"));
                            }
                            catch (Exception ex)
                            {
                                // Unlike the other commands, this one uses a fixed title naming
                                // the command instead of the current method name.
                                Message message = new Message()
                                {
                                    Title = "Error- RatingViewModel QuickSheetCommand",
                                    MessageContents = ex.Message
                                };

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                _Logger.Log(ex.ToString(), "Rates", Priority.High,
                                    0, TraceEventType.Error);
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                }

                return _QuickSheetCommand;
            }
        }

        #endregion

        #region Batch Rating Commands

        /// <summary>
        /// Asks any subscriber to cancel the batch run identified by _batchProcessingGUID.
        /// </summary>
        public ICommand CancelBatchCommand
        {
            get
            {
                if (_CancelBatchCommand == null)
                {
                    _CancelBatchCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                // The published value is the GUID assigned by the most recent
                                // RunBatchCommand, so after two runs only the second one is
                                // identified.
                                _EventAggregator.GetEvent<BatchCancel>().Publish(_batchProcessingGUID);
                            }
                            catch (Exception ex)
                            {
                                Message message = new Message()
                                {
                                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                    MessageContents = ex.Message
                                };

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                _Logger.Log(ex.ToString(), "Rates", Priority.High,
                                    0, TraceEventType.Error);
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                }

                return _CancelBatchCommand;
            }
        }

        /// <summary>
        /// Requests batch editing through EditBatchesByGroupingIDEvent, limited to the grouping ID
        /// listed in the payload.
        /// </summary>
        public ICommand EditBatchCommand
        {
            get
            {
                if (_EditBatchCommand == null)
                {
                    _EditBatchCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                EditBatchPayload p = new EditBatchPayload();
                                // The payload allows exactly one grouping ID, the constant string
                                // added here.
                                p.AllowedGroupingIDs.Add("BatchRate_Group_ID_20151104");
                                _EventAggregator.GetEvent<EditBatchesByGroupingIDEvent>().Publish(p); 
                            }
                            catch (Exception ex)
                            {
                                Message message = new Message()
                                {
                                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                    MessageContents = ex.Message
                                };

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                _Logger.Log(ex.ToString(), "Rates", Priority.High,
                                    0, TraceEventType.Error);
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                }

                return _EditBatchCommand;
            }
        }

        /// <summary>
        /// Starts a batch rating run for the selected batch by publishing BatchRunEvent. Before the
        /// event is sent, a new job GUID is assigned and earlier results are cleared.
        /// </summary>
        public ICommand RunBatchCommand
        {
            get
            {
                if (_RunBatchCommand == null)
                {
                    _RunBatchCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                // A new GUID is created for every run, even one that fails the
                                // mapping check below, so CancelBatchCommand always refers to the
                                // latest attempt.
                                _batchProcessingGUID = Guid.NewGuid().ToString();
                                // Results and columns are cleared and ProcessedItemCount is reset
                                // to 1 before validation. An attempt rejected below therefore
                                // still leaves the result grid empty.
                                BatchInfo.Items.Clear();
                                BatchInfo.Columns.Clear();
                                BatchRunEventArgs p = new BatchRunEventArgs();
                                // The integration instance is looked up by the selected batch's
                                // ParentID. The mapping count below uses the batch's TypeGUID as
                                // the only key.
                                p.WizardMappings = _Container.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(SelectedBatch.ParentID);
                                int totalNumberOfItems = 0;
                                BatchInfo.ProcessedItemCount = 1;

                                // With no integration instance the count stays 0. Otherwise it is
                                // the number of wizard batches returned for that single TypeGUID.
                                if (p.WizardMappings != null)
                                {
                                    List<string> guids = new List<string>();
                                    guids.Add(_SelectedBatch.TypeGUID);
                                    totalNumberOfItems = p.WizardMappings.GetWizardBatches(guids).Count();
                                }

                                // A count of 0 shows an error and returns without publishing, so
                                // no run starts. With a count of 3, for example, the run
                                // continues.
                                if (totalNumberOfItems < 1)
                                {
                                    // The error is stored in the view model's Message property
                                    // rather than in a local variable before it is published.
                                    Message = new Message() { Title = "Error", MessageContents = "Error running batch.  The batch file does not contain any mappings." };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                                    return;
                                }
                                // The payload marks the status dialog as non-blocking and carries
                                // the mapping type GUID from the integration instance. It also
                                // carries this run's job ID and the selected rating profile as
                                // additional settings.
                                p.BlockingStatusDialogBox = false;
                                p.BatchTypeGUID = p.WizardMappings.ImportMappingTypeGUID;
                                p.UniqueJOBId = _batchProcessingGUID;
                                p.AdditionalSettings = SelectedRatingProfile;
                                _EventAggregator.GetEvent<BatchRunEvent>().Publish(p);
                            }
                            catch (Exception ex)
                            {
                                Message message = new Message()
                                {
                                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                    MessageContents = ex.Message
                                };

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                _Logger.Log(ex.ToString(), "Rates", Priority.High,
                                    0, TraceEventType.Error);
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                }

                return _RunBatchCommand;
            }
        }

        /// <summary>
        /// Empties the batch result rows and columns. The current job GUID is left unchanged, so
        /// CancelBatchCommand still targets the last run.
        /// </summary>
        public ICommand ClearBatchCommand
        {
            get
            {
                if (_ClearBatchCommand == null)
                {
                    _ClearBatchCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                BatchInfo.Items.Clear();
                                BatchInfo.Columns.Clear();
                            }
                            catch (Exception ex)
                            {
                                Message message = new Message()
                                {
                                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                    MessageContents = ex.Message
                                };

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                _Logger.Log(ex.ToString(), "Rates", Priority.High,
                                    0, TraceEventType.Error);
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                }

                return _ClearBatchCommand;
            }
        }

        /// <summary>
        /// Sends the current batch results to printing as an object list of EmptyRateSingle items.
        /// </summary>
        public ICommand PrintBatchCommand
        {
            get
            {
                if (_PrintBatchCommand == null)
                {
                    _PrintBatchCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                // The list is built from BatchInfo.Items before the checks below,
                                // so it is already complete when the request is assembled.
                                List<object> Items = BuildExportOrPrintObjectList();
                                PrintEvent p = new PrintEvent();
                                p.AdditionalExportFields = new List<AdditionalExportField>();
                                // The import values are added as extra columns only when at least
                                // one result exists. With no results, the request carries an empty
                                // list of additional fields.
                                if(BatchInfo != null && BatchInfo.Items != null && BatchInfo.Items.Count > 0)
                                {
                                    p.AdditionalExportFields.AddRange(BatchInfo.ImportValuesToExportOrPrint);
                                }
                                // No data table and no generated print list are used. The printer
                                // receives the prepared items, and their element type is declared
                                // so that it matches what BuildExportOrPrintObjectList creates.
                                p.DataTableToExport = null;
                                p.GeneratePrintList = false;
                                p.ExportType = typeof(EmptyRateSingle);
                                p.ItemToExport = null;
                                p.ItemsToExport = Items;
                                p.PrintObjectType = PrintEvent.PrintTypes.OBJECTLIST;
                                _EventAggregator.GetEvent<PrintRequested>().Publish(p);
                            }
                            catch (Exception ex)
                            {
                                Message message = new Message()
                                {
                                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                    MessageContents = ex.Message
                                };

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                _Logger.Log(ex.ToString(), "Rates", Priority.High,
                                    0, TraceEventType.Error);
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                }

                return _PrintBatchCommand;
            }
        }

        /// <summary>
        /// Sends the current batch results to export, using the same flattened list and the same
        /// extra import-value fields as PrintBatchCommand.
        /// </summary>
        public ICommand ExportBatchCommand
        {
            get
            {
                if (_ExportBatchCommand == null)
                {
                    _ExportBatchCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                List<object> Items = BuildExportOrPrintObjectList();
                                ExportEvent p = new ExportEvent();
                                p.AdditionalExportFields = new List<AdditionalExportField>();
                                // As with printing, extra import-value fields are attached only
                                // when results exist.
                                if (BatchInfo != null && BatchInfo.Items != null && BatchInfo.Items.Count > 0)
                                {
                                    p.AdditionalExportFields.AddRange(BatchInfo.ImportValuesToExportOrPrint);
                                }
                                p.GenerateExportList = false;
                                p.DataTableToExport = null;
                                // The export is requested as a LIST of EmptyRateSingle items.
                                // DataTableToExport and the single ItemToExport stay null.
                                p.ExportObjectType = ExportEvent.ExportTypes.LIST;
                                p.ExportType = typeof(EmptyRateSingle);
                                p.ItemsToExport = Items;
                                p.ItemToExport = null;
                                
                                _EventAggregator.GetEvent<ExportRequested>().Publish(p);
                            }
                            catch (Exception ex)
                            {
                                Message message = new Message()
                                {
                                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                    MessageContents = ex.Message
                                };

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                _Logger.Log(ex.ToString(), "Rates", Priority.High,
                                    0, TraceEventType.Error);
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                }

                return _ExportBatchCommand;
            }
        }

        /// <summary>
        /// Flattens each BatchReply into an EmptyRateSingle that holds its import values, status
        /// and message, an optional SingleCharge and one ExportCustomCharge per service reply. For
        /// example, a reply with a single charge and two service replies yields one item with
        /// SingleCharge set and two entries in Charges.
        /// </summary>
        private List<object> BuildExportOrPrintObjectList()
        {
            List<object> items = new List<object>();

            // Results keep the order of BatchInfo.Items, and each reply produces exactly one
            // output item, whether its status is success or error.
            foreach(BatchReply reply in BatchInfo.Items)
            {
                EmptyRateSingle single = new EmptyRateSingle();
                // The import values, status and message are copied for every reply, so failed rows
                // still appear in print and export output.
                single.ImportValues = reply.ImportValues;
                single.Status = reply.Status;
                single.Message = reply.Message;
                // SingleCharge is filled only when the reply has one. The code reads Rates, its
                // four charge sets and TransitTime without null checks, so a missing part throws,
                // ends the whole build, and leaves the calling command to report it.
                if(reply.SingleCharge != null)
                {
                    // The list, net, multi-weight and one-rate sets are each reduced to their
                    // total net charge with handling and their freight guarantee surcharge. Fuel,
                    // residential, delivery area, signature and insured-value surcharges are taken
                    // from the net and list sets as separate fields.
                    single.SingleCharge = new ExportCustomCharge()
                    {
                        ListQuoteNumber = reply.SingleCharge.Rates.ListCharge.QuoteNumber,
                        NetQuoteNumber = reply.SingleCharge.Rates.NetCharge.QuoteNumber,
                        ListCharge = new ExportCharge()
                        {
                            NetCharge = reply.SingleCharge.Rates.ListCharge.TotalNetChargeWithHandling,
                            Surcharge_FREIGHT_GUARANTEE = reply.SingleCharge.Rates.ListCharge.Surcharge_FREIGHT_GUARANTEE
                        },
                        NetCharge = new ExportCharge()
                        {
                            NetCharge = reply.SingleCharge.Rates.NetCharge.TotalNetChargeWithHandling,
                            Surcharge_FREIGHT_GUARANTEE = reply.SingleCharge.Rates.NetCharge.Surcharge_FREIGHT_GUARANTEE
                        },
                        MultiWeightCharge = new ExportCharge()
                        {
                            NetCharge = reply.SingleCharge.Rates.MultiWeightCharge.TotalNetChargeWithHandling,
                            Surcharge_FREIGHT_GUARANTEE = reply.SingleCharge.Rates.MultiWeightCharge.Surcharge_FREIGHT_GUARANTEE
                        },
                        OneRateCharge = new ExportCharge()
                        {
                            NetCharge = reply.SingleCharge.Rates.OneRateCharge.TotalNetChargeWithHandling,
                            Surcharge_FREIGHT_GUARANTEE = reply.SingleCharge.Rates.OneRateCharge.Surcharge_FREIGHT_GUARANTEE
                        },
                        BilledWeight = reply.SingleCharge.Rates.BilledWeight,
                        DimWeightUsed = reply.SingleCharge.Rates.DimWeightUsed,
                        RateZone = reply.SingleCharge.Rates.RateZone,
                        TimeInTransit = new ExportTimeInTransit()
                        {
                            FormattedTransitTime = reply.SingleCharge.TransitTimePretty,
                            DeliveryDate = reply.SingleCharge.TransitTime.DeliveryDate,
                            PublishedDeliveryTime = reply.SingleCharge.TransitTime.PublishedDeliveryTime,
                            GroundTimeInTransit = reply.SingleCharge.TransitTime.GroundTimeInTransit
                        },
                        ServiceTypeAttribute = reply.SingleCharge.SvcTypeAttribute,
                        NetVolumeDiscount = reply.SingleCharge.Rates.NetCharge.TotalDiscountAmount,
                        NetFuel = reply.SingleCharge.Rates.NetCharge.Surcharge_Fuel,
                        ListFuel = reply.SingleCharge.Rates.ListCharge.Surcharge_Fuel,
                        NetResidential = reply.SingleCharge.Rates.NetCharge.Surcharge_Residential,
                        ListResidential = reply.SingleCharge.Rates.ListCharge.Surcharge_Residential,
                        NetDAS = reply.SingleCharge.Rates.NetCharge.Surcharge_DeliveryArea,
                        ListDAS = reply.SingleCharge.Rates.ListCharge.Surcharge_DeliveryArea,
                        NetSignatureOption = reply.SingleCharge.Rates.NetCharge.Surcharge_SignatureDelivery,
                        ListSignatureOption = reply.SingleCharge.Rates.ListCharge.Surcharge_SignatureDelivery,
                        NetInsuredValue = reply.SingleCharge.Rates.NetCharge.Surcharge_INSURED_VALUE,
                        ListInsuredValue = reply.SingleCharge.Rates.ListCharge.Surcharge_INSURED_VALUE,
                    };
                }
                // Each service reply becomes an ExportCustomCharge with quote numbers, the four
                // charge totals, weights, zone and transit time. The surcharge breakdown that is
                // set inline for SingleCharge is not set here.
                foreach(ShipmentReply resp in reply.Reply)
                {
                    ExportCustomCharge custom = new ExportCustomCharge()
                    {
                        ListQuoteNumber = resp.Charges.ListCharge.QuoteNumber,
                        NetQuoteNumber = resp.Charges.NetCharge.QuoteNumber,
                        ListCharge = new ExportCharge()
                        {
                            NetCharge = resp.Charges.ListCharge.TotalNetChargeWithHandling,
                            Surcharge_FREIGHT_GUARANTEE = resp.Charges.ListCharge.Surcharge_FREIGHT_GUARANTEE,
                        },
                        NetCharge = new ExportCharge()
                        {
                            NetCharge = resp.Charges.NetCharge.TotalNetChargeWithHandling,
                            Surcharge_FREIGHT_GUARANTEE = resp.Charges.NetCharge.Surcharge_FREIGHT_GUARANTEE,
                        },
                        MultiWeightCharge = new ExportCharge()
                        {
                            NetCharge = resp.Charges.MultiWeightCharge.TotalNetChargeWithHandling,
                            Surcharge_FREIGHT_GUARANTEE = resp.Charges.MultiWeightCharge.Surcharge_FREIGHT_GUARANTEE,
                        },
                        OneRateCharge = new ExportCharge()
                        {
                            NetCharge = resp.Charges.OneRateCharge.TotalNetChargeWithHandling,
                            Surcharge_FREIGHT_GUARANTEE = resp.Charges.OneRateCharge.Surcharge_FREIGHT_GUARANTEE,
                        },
                        BilledWeight = resp.Charges.BilledWeight,
                        DimWeightUsed = resp.Charges.DimWeightUsed,
                        RateZone = resp.Charges.RateZone,
                        TimeInTransit = new ExportTimeInTransit()
                        {
                            FormattedTransitTime = resp.TransitTime.FormattedString,
                            DeliveryDate = resp.TransitTime.DeliveryDate,
                            PublishedDeliveryTime = resp.TransitTime.PublishedDeliveryTime,
                            GroundTimeInTransit = resp.TransitTime.GroundTimeInTransit,
                        },
                        ServiceType = resp.Service
                    };
                    // The charge is passed by ref, so BuildCharges can add fields for the given
                    // service type or replace the object. The result after that call is what gets
                    // added to Charges.
                    BuildCharges(ref custom, custom.ServiceType);
                    single.Charges.Add(custom);
                }
                // The item is added after all its service charges are built, so an exception
                // partway through a reply drops the whole list.
                items.Add(single);
            }

            return items;
        }

        #endregion
    }
}
