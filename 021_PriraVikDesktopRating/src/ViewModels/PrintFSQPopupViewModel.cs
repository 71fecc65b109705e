/*
 * Backs a print popup for spot quote rates, holding a shipment, the rate replies to print and the
 * names of installed printers. Setting Reply turns it into the Replies list, which Print passes to
 * a PrintFSQServices control together with Shipment. Print lays that control out off screen and
 * asks for a printer through the WPF PrintDialog. It then scales the content to fit one page's
 * printable area and sends it as a single visual. Close only marks the window closed.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Printer;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.Print;
using PriraVik.Desktop.Rating.Views;
using PriraVik.Rating.BusinessObjects.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PriraVik.Desktop.Rating.ViewModels
{
    public class PrintFSQPopupViewModel : PopupViewModelBase, IPrintFSQPopupViewModel
    {
        #region Properties
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private List<string> _Printers;
        private string _SelectedPrinter;
        #endregion

        #region Constructors
        public PrintFSQPopupViewModel(IPrintFSQPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Print Rates", "Rates", "Print Rates", PopupWindowState.Normal)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            this.Shipment = new LORLEBEXRateRequest();
            this.Reply = new LORLEBEXRateReply();
            // Assigned after Reply, so Replies starts as an empty list whatever the Reply setter
            // did on the line above.
            this.Replies = new List<LORLEBEXRateReply>();

            // Printer names from PrinterFunctions are added to a new list, and assigning that list
            // raises a single Printers notification.
            List<string> printers = new List<string>();
            printers.AddRange(PrinterFunctions.PrinterNames());
            this.Printers = printers;
        }
        #endregion

        #region Commands
        private RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (this._CloseCommand == null)
                {
                    this._CloseCommand = new RelayCommand
                        (
                        (param) =>
                        {
                            this.WindowState = PopupWindowState.Closed;
                        },
                        (param) => { return true; }
                        );
                }

                return this._CloseCommand;
            }
        }

        private RelayCommand _PrintCommand;
        public ICommand PrintCommand
        {
            get
            {
                if (this._PrintCommand == null)
                {
                    this._PrintCommand = new RelayCommand
                        (
                        (param) =>
                        {
                            // The control gets Replies rather than Reply, so only replies placed
                            // in that list, normally by the Reply setter, get printed.
                            PrintFSQServices services = new PrintFSQServices();
                            services.Shipment = this.Shipment;
                            services.RateReplies = this.Replies;
                            services.Margin = new Thickness(20);
                            
                            StackPanel servicesPanel = new StackPanel();
                            servicesPanel.Children.Add(services);
                            servicesPanel.UpdateLayout();
                            // Measuring with unbounded space yields the content's natural size,
                            // which becomes the denominator of the scale below.
                            servicesPanel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                            double width = servicesPanel.DesiredSize.Width;
                            double height = servicesPanel.DesiredSize.Height;
                            
                            System.Windows.Controls.PrintDialog dialog = new System.Windows.Controls.PrintDialog();
                            
                            // ShowDialog returns a nullable bool; null counts as cancel, and
                            // nothing is printed unless the user confirms.
                            if (dialog.ShowDialog() ?? false)
                            {
                                System.Windows.Media.Transform origTransform = servicesPanel.LayoutTransform;
                                System.Printing.PrintCapabilities capabilities = dialog.PrintQueue.GetPrintCapabilities(dialog.PrintTicket);

                                // The smaller ratio keeps the aspect ratio and fits the whole
                                // panel on one page. For example, content 1000 by 500 on an 800 by
                                // 1000 printable area gives min(0.8, 2.0) = 0.8.
                                double scale = Math.Min(
                                    capabilities.PageImageableArea.ExtentWidth / width,
                                    capabilities.PageImageableArea.ExtentHeight / height);

                                servicesPanel.LayoutTransform = new System.Windows.Media.ScaleTransform(scale, scale);
                                
                                System.Windows.Size sz = new System.Windows.Size(capabilities.PageImageableArea.ExtentWidth, capabilities.PageImageableArea.ExtentHeight);
                                servicesPanel.Measure(sz);
                                // Measuring to the printable size and arranging at its origin
                                // places the scaled panel inside the page margins that the chosen
                                // printer reports.
                                servicesPanel.Arrange(new System.Windows.Rect(new System.Windows.Point(capabilities.PageImageableArea.OriginWidth, capabilities.PageImageableArea.OriginHeight),
                                    sz));
                                dialog.PrintVisual(servicesPanel, "PriraVik Toolbox Rate Quote");

                                // The transform that was in place before scaling is put back once
                                // PrintVisual returns.
                                servicesPanel.LayoutTransform = origTransform;
                            }

                            servicesPanel = null;
                            dialog = null;
                        },
                        (param) => { return true; }
                        );
                }

                return this._PrintCommand;
            }
        }
        #endregion

        #region Accessors
        private LORLEBEXRateRequest shipment;

        /// <summary>
        /// Gets/Sets field
        /// </summary>
        public LORLEBEXRateRequest Shipment
        {
            get
            {
                return this.shipment;
            }

            set
            {               
               this.shipment = value;
               // Shipment, Printers and SelectedPrinter notify by literal property name, while
               // Replies and Reply raise no notification.
               this.OnPropertyChanged("Shipment");
            }
        }

        private List<LORLEBEXRateReply> _Replies;
        public List<LORLEBEXRateReply> Replies
        {
            get
            {
                return this._Replies;
            }

            set
            {
                this._Replies = value;
            }
        }

        /// <summary>
        /// Gets/Sets _Reply
        /// </summary>
        private LORLEBEXRateReply _Reply;
        public LORLEBEXRateReply Reply
        {
            get
            {
                return this._Reply;
            }

            set
            {               
                this._Reply = value;
                // Only a non-null reply with a Services list replaces Replies, with a new
                // one-element list; otherwise the earlier Replies stays in place.
                if (this.Reply != null && this.Reply.Services != null)
                {
                    List<LORLEBEXRateReply> temp = new List<LORLEBEXRateReply>();
                    temp.Add(this.Reply);
                    this.Replies = temp; 
                }
            }
        }

        public List<string> Printers
        {
            get
            {
                return this._Printers;
            }

            set
            {
                this._Printers = value;
                this.OnPropertyChanged("Printers");
            }
        }

        public string SelectedPrinter
        {
            get
            {
                return this._SelectedPrinter;
            }

            set
            {
                this._SelectedPrinter = value;
                this.OnPropertyChanged("SelectedPrinter");
            }
        }
        #endregion
    }
}
