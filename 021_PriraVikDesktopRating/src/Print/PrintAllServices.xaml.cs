/*
 * Builds a printable view of rate replies and one shipment's details inside a WPF user control.
 * Three dependency properties, RateType, RateReplies and Shipment, each have a change callback
 * that raises a bubbling routed event and then calls SetCharges. SetCharges rebuilds the rate list
 * and the whole shipment panel from the current values of all three, so the last change reflects
 * everything set so far. The shipment panel is assembled in code as a location row, a packages
 * grid, a special-services line, freight classes and the package type. Small TextBlock factory
 * helpers give these elements fixed font sizes and header brushes.
 */
namespace PriraVik.Desktop.Rating.Print
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Rating.BusinessObjects.Enums;
    using PriraVik.Rating.BusinessObjects.Models;
    using DangerousGoodsType = PriraVik.Rating.BusinessObjects.Enums.DangerousGoodsType;

    /// <summary>
    /// Interaction logic for PrintAllServices.xaml    
    /// </summary>
    public partial class PrintAllServices : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML that defines xxRates, lblRateType and pnlShipment, so
        /// it must run before SetCharges can reach those elements.
        /// </summary>
        public PrintAllServices()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Called from all three property change handlers. It rebuilds every piece of output from
        /// the current property values rather than applying only the changed one.
        /// </summary>
        private void SetCharges()
        {
            // When RateReplies is null the list is left alone, so xxRates keeps whatever
            // ItemsSource it had before.
            if (this.RateReplies != null)
            {
                var items = new List<DisplayedReply>();
                foreach (var reply in RateReplies)
                {
                    // Each wrapper captures RateType at creation. A later RateType change
                    // therefore has to rebuild the whole list so every row shows the new rate
                    // kind.
                    items.Add(new DisplayedReply { RateType = this.RateType, Reply = reply });
                }
                xxRates.ItemsSource = items;
            }

            // Only the three named rate kinds change the label. Any other value leaves lblRateType
            // with its previous content.
            switch (this.RateType)
            {
                case PrintedRate.List:
                    this.lblRateType.Content = "List Rates";
                    break;
                case PrintedRate.Net:
                    this.lblRateType.Content = "Net Rates";
                    break;
                case PrintedRate.OneRate:
                    this.lblRateType.Content = "One Rate";
                    break;
                default:
                    break;
            }

            // With no shipment the panel is not cleared, so content from an earlier shipment stays
            // in place.
            if (this.Shipment != null)
            {
                // Clearing first keeps repeated calls from stacking duplicate sections, because
                // every call appends each section again.
                pnlShipment.Children.Clear();

                var row1 = new StackPanel();
                row1.Width = 750;
                row1.Orientation = Orientation.Horizontal;
                row1.HorizontalAlignment = HorizontalAlignment.Left;

                // Only non-blank parts are joined. For example, Memphis, TN, 38118 and US give
                // "Memphis, TN 38118 US" once trailing spaces are trimmed.
                var shipHeader = returnHeader("Shipper");
                string shipper = "";
                if (!string.IsNullOrWhiteSpace(this.Shipment.Sender.City)) shipper += this.Shipment.Sender.City + ", ";
                if (!string.IsNullOrWhiteSpace(this.Shipment.Sender.State)) shipper += this.Shipment.Sender.State + " ";
                if (!string.IsNullOrWhiteSpace(this.Shipment.Sender.Zip)) shipper += this.Shipment.Sender.Zip + " ";
                if (!string.IsNullOrWhiteSpace(this.Shipment.Sender.Country)) shipper += this.Shipment.Sender.Country + " ";
                var shipperValue = NormalText(shipper.Trim());
                StackPanel shipStack = new StackPanel();
                shipStack.Width = 275;
                shipStack.Orientation = Orientation.Horizontal;
                shipStack.Children.Add(shipHeader);
                shipperValue.Margin = new Thickness(10, 3, 0, 3);
                shipStack.Children.Add(shipperValue);
                row1.Children.Add(shipStack);

                var recipientHeader = returnHeader("Recipient");
                string recipient = "";
                if (!string.IsNullOrWhiteSpace(this.Shipment.Recipient.City)) recipient += this.Shipment.Recipient.City + ", ";
                if (!string.IsNullOrWhiteSpace(this.Shipment.Recipient.State)) recipient += this.Shipment.Recipient.State + " ";
                if (!string.IsNullOrWhiteSpace(this.Shipment.Recipient.Zip)) recipient += this.Shipment.Recipient.Zip + " ";
                if (!string.IsNullOrWhiteSpace(this.Shipment.Recipient.Country)) recipient += this.Shipment.Recipient.Country + " ";
                // Trimming before the suffix keeps the text free of a space before the comma, as
                // in "Memphis, TN 38118 US, Residential".
                if (this.Shipment.Recipient.IsResidential) recipient = recipient.Trim() + ", Residential";
                var recipientValue = NormalText(recipient.Trim());
                StackPanel recipientStack = new StackPanel();
                recipientStack.Width = 325;
                recipientStack.Orientation = Orientation.Horizontal;
                recipientStack.Children.Add(recipientHeader);
                recipientValue.Margin = new Thickness(10, 3, 0, 3);
                recipientStack.Children.Add(recipientValue);
                row1.Children.Add(recipientStack);

                var dateHeader = returnHeader("Date");
                string dateValue = "";
                // DateViewed is read here, so the printed date is the moment of this rebuild,
                // formatted with the current culture.
                dateValue += this.DateViewed.ToString();
                var dateDisplay = NormalText(dateValue.Trim());
                StackPanel dateStack = new StackPanel();
                dateStack.Width = 150;
                dateStack.Orientation = Orientation.Horizontal;
                dateStack.Children.Add(dateHeader);
                dateDisplay.Margin = new Thickness(10, 3, 0, 3);
                dateStack.Children.Add(dateDisplay);
                row1.Children.Add(dateStack);

                this.pnlShipment.Children.Add(row1);
                this.pnlShipment.Children.Add(Space());

                // Row 0 holds the column headers, and each package then adds one more row. The
                // four fixed columns are 75, 75, 100 and 100 pixels, and the last column is at
                // least 200 pixels wide.
                var gPackages = new Grid();
                gPackages.HorizontalAlignment = HorizontalAlignment.Left;
                gPackages.RowDefinitions.Add(new RowDefinition());
                gPackages.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(75, GridUnitType.Pixel) });
                gPackages.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(75, GridUnitType.Pixel) });
                gPackages.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100, GridUnitType.Pixel) });
                gPackages.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100, GridUnitType.Pixel) });
                gPackages.ColumnDefinitions.Add(new ColumnDefinition { MinWidth = 200 });

                // Headers are placed only by column; with no row set they fall into row 0 by
                // default.
                var countHeader = smallHeader("Count"); gPackages.Children.Add(countHeader); Grid.SetColumn(countHeader, 0);
                var weightHeader = smallHeader("Weight"); gPackages.Children.Add(weightHeader); Grid.SetColumn(weightHeader, 1);
                var dimsHeader = smallHeader("Dims."); gPackages.Children.Add(dimsHeader); Grid.SetColumn(dimsHeader, 2);
                var decValHeader = smallHeader("Dec. Value"); gPackages.Children.Add(decValHeader); Grid.SetColumn(decValHeader, 3);
                var splSrvHeader = smallHeader("Spc. Services"); gPackages.Children.Add(splSrvHeader); Grid.SetColumn(splSrvHeader, 4);

                // Starts at 1 so package rows sit below the header row.
                var row = 1;
                foreach (var pkg in this.Shipment.Packages)
                {
                    // A RowDefinition is added per package before its cells reference that row.
                    // Without it, the cells would collapse into the last existing row.
                    gPackages.RowDefinitions.Add(new RowDefinition());
                    gPackages.Children.Add(AddGridValue(pkg.NumberOfPackages.ToString(), row, 0));
                    gPackages.Children.Add(AddGridValue(pkg.Weight.ToString(), row, 1));
                    gPackages.Children.Add(AddGridValue(pkg.Dimensions.ToString(), row, 2));
                    gPackages.Children.Add(AddGridValue(pkg.SpecialServices.DeclaredValueAmount.ToString("0.00"), row, 3));
                    string ss = "";
                    // At most one dangerous-goods label comes first, and the flags below are
                    // appended with ", ". For example, Hazmat with dry ice gives "Hazmat, Dry
                    // Ice".
                    switch (pkg.SpecialServices.DangerousGoodsType)
                    {
                        case DangerousGoodsType.AccessibleDryIce:
                            ss = "Acc. DG";
                            break;
                        case DangerousGoodsType.Hazmat:
                            ss = "Hazmat";
                            break;
                        case DangerousGoodsType.InAccessibleDryIce:
                            ss = "Inac. DG";
                            break;
                        default:
                            break;
                    }
                    // The length check stops a leading comma when no dangerous-goods label was
                    // set.
                    if (pkg.SpecialServices.IsDryIce)
                    {
                        if (ss.Length > 0) ss += ", ";
                        ss += "Dry Ice";
                    }
                    if (pkg.SpecialServices.IsNonStandardPackaging)
                    {
                        if (ss.Length > 0) ss += ", ";
                        ss += "Non Std. Pkg.";
                    }
                    gPackages.Children.Add(AddGridValue(ss, row, 4));
                    row++;
                }
                // The header is added before the grid so it prints above the package rows.
                this.pnlShipment.Children.Add(returnHeader("Packages"));
                this.pnlShipment.Children.Add(gPackages);
                this.pnlShipment.Children.Add(Space());


                // Each active service appends "Name, ". The trailing separator is stripped after
                // the last check.
                string sSummary = "";

                if (this.Shipment.ShipmentSpecialServices.Alcohol) sSummary += "Alcohol, ";
                // A positive LTL COD amount is shown with its value and takes precedence, so the
                // plain "COD" flag is printed only when no amount is set.
                if (this.Shipment.LTLFreight.SpecialServices.CODAmount > 0) sSummary += "COD $" + this.Shipment.LTLFreight.SpecialServices.CODAmount.ToString() + ", ";
                else
                if (this.Shipment.ShipmentSpecialServices.COD) sSummary += "COD, ";
                if (this.Shipment.ShipmentSpecialServices.HomeDeliveryOptions != HomeDeliveryType.None) sSummary += this.Shipment.ShipmentSpecialServices.HomeDeliveryOptions.GetDescription() + ", ";
                if (this.Shipment.ShipmentSpecialServices.SignatureOptions != SignatureTypes.None) sSummary += this.Shipment.ShipmentSpecialServices.SignatureOptions.GetDescription() + ", ";
                if (this.Shipment.ShipmentSpecialServices.PriorityAlert) sSummary += "Priority Alert, ";
                if (this.Shipment.ShipmentSpecialServices.SaturdayDelivery) sSummary += "Saturday Del., ";
                if (this.Shipment.Recipient.IsResidential) sSummary += "Residential Del., ";
                if (this.Shipment.ShipmentSpecialServices.Returns != ReturnType.None) sSummary += this.Shipment.ShipmentSpecialServices.Returns.GetDescription() + ", ";
                if (this.Shipment.DropOffType == DropOffTypes.ScheduleOnNextTransaction) sSummary += "Schedule Pickup, ";
                if (this.Shipment.ShipmentSpecialServices.HoldAtLocation.LocationType != HoldAtLocationType.None) sSummary += this.Shipment.ShipmentSpecialServices.HoldAtLocation.LocationType.GetDescription() + ", ";
                // Either the shipment-level or the LTL flag is enough, and the label is added once
                // even when both are set.
                if (this.Shipment.ShipmentSpecialServices.InsideDelivery || this.Shipment.LTLFreight.SpecialServices.InsideDelivery) sSummary += "Inside Del., ";
                if (this.Shipment.ShipmentSpecialServices.InsidePickup || this.Shipment.LTLFreight.SpecialServices.InsidePickup) sSummary += "Inside Pickup, ";
                if (this.Shipment.LTLFreight.SpecialServices.CallBeforeDelivery) sSummary += "Call Before Del., ";
                if (this.Shipment.LTLFreight.SpecialServices.FreezableProtection) sSummary += "Freezable Prot., ";
                if (this.Shipment.LTLFreight.SpecialServices.LiftgateAtDelivery) sSummary += "Lift Gate at Del., ";
                if (this.Shipment.LTLFreight.SpecialServices.LiftgateAtPickup) sSummary += "Lift Gate at Pickup, ";
                if (this.Shipment.LTLFreight.SpecialServices.LimitedAccessDelivery) sSummary += "Limited Access Del., ";
                if (this.Shipment.LTLFreight.SpecialServices.LimitedAccessPickup) sSummary += "Limited Access Pickup, ";
                if (this.Shipment.LTLFreight.SpecialServices.OverLength) sSummary += "Over Length, ";
                if (this.Shipment.LTLFreight.SpecialServices.OversizeExtremeLength) sSummary += "Oversize Extreme Length, ";


                // Trim drops the final space and the next line drops the final comma. For example,
                // "Alcohol, Priority Alert, " becomes "Alcohol, Priority Alert".
                sSummary = sSummary.Trim();
                if (sSummary.EndsWith(",")) sSummary = sSummary.Substring(0, sSummary.Length - 1);

                // The section and its header are skipped entirely when no service is active. The
                // spacer after it is added either way.
                if (!string.IsNullOrWhiteSpace(sSummary))
                {
                    this.pnlShipment.Children.Add(returnHeader("Special Services"));
                    var ssValue = NormalText(sSummary);
                    ssValue.Width = 850;
                    ssValue.HorizontalAlignment = HorizontalAlignment.Left;
                    ssValue.TextWrapping = TextWrapping.WrapWithOverflow;
                    this.pnlShipment.Children.Add(ssValue);
                }
                this.pnlShipment.Children.Add(Space());

                // Each LTL line item becomes one numbered line, starting from 1 and separated by
                // newlines. For example, the first item in class 77.5 reads "Line Item 1 Freight
                // Class: 77.5".
                if (this.Shipment.LTLFreight.LTLLineItems.Count > 0)
                {
                    int count = 1;
                    string line = "";
                    foreach (var lti in this.Shipment.LTLFreight.LTLLineItems)
                    {
                        var sClass = ConvertUserFriendly(lti.NMFCClass);
                        line += "Line Item " + count.ToString() + " Freight Class: " + sClass + System.Environment.NewLine;
                        count++;
                    }
                    if (!string.IsNullOrWhiteSpace(line))
                    {
                        this.pnlShipment.Children.Add(returnHeader("Freight Class"));
                        var ssValue = NormalText(line);
                        ssValue.Width = 850;
                        ssValue.HorizontalAlignment = HorizontalAlignment.Left;
                        ssValue.TextWrapping = TextWrapping.WrapWithOverflow;
                        this.pnlShipment.Children.Add(ssValue);
                    }
                }

                this.pnlShipment.Children.Add(Space());

                // The package type section is always added for a non-null shipment, even when its
                // description is empty.
                this.pnlShipment.Children.Add(returnHeader("Package Type"));
                string pkType = "";
                pkType = this.Shipment.PackageType.GetDescription();
                var pkTypeValue = NormalText(pkType);
                pkTypeValue.Width = 850;
                pkTypeValue.HorizontalAlignment = HorizontalAlignment.Left;
                pkTypeValue.TextWrapping = TextWrapping.WrapWithOverflow;
                this.pnlShipment.Children.Add(pkTypeValue);



            }
        }

        /// <summary>
        /// Not stored: every read returns the current clock time, so two reads can differ.
        /// </summary>
        public DateTime DateViewed
        {
            get { return DateTime.Now; }
        }

        /// <summary>
        /// Maps each freight class value to its number with one decimal place, such as CLASS_092_5
        /// to "92.5". NONE and any value not listed give "NONE".
        /// </summary>
        private string ConvertUserFriendly(LTLNMFCClassType selectedFreightClass)
        {
            string result = string.Empty;
            switch (selectedFreightClass)
            {
                case LTLNMFCClassType.NONE:
                    result = "NONE";
                    break;
                case LTLNMFCClassType.CLASS_050:
                    result = "50.0";
                    break;
                case LTLNMFCClassType.CLASS_055:
                    result = "55.0";
                    break;
                case LTLNMFCClassType.CLASS_060:
                    result = "60.0";
                    break;
                case LTLNMFCClassType.CLASS_065:
                    result = "65.0";
                    break;
                case LTLNMFCClassType.CLASS_070:
                    result = "70.0";
                    break;
                case LTLNMFCClassType.CLASS_077_5:
                    result = "77.5";
                    break;
                case LTLNMFCClassType.CLASS_085:
                    result = "85.0";
                    break;
                case LTLNMFCClassType.CLASS_092_5:
                    result = "92.5";
                    break;
                case LTLNMFCClassType.CLASS_100:
                    result = "100.0";
                    break;
                case LTLNMFCClassType.CLASS_110:
                    result = "110.0";
                    break;
                case LTLNMFCClassType.CLASS_125:
                    result = "125.0";
                    break;
                case LTLNMFCClassType.CLASS_150:
                    result = "150.0";
                    break;
                case LTLNMFCClassType.CLASS_175:
                    result = "175.0";
                    break;
                case LTLNMFCClassType.CLASS_200:
                    result = "200.0";
                    break;
                case LTLNMFCClassType.CLASS_250:
                    result = "250.0";
                    break;
                case LTLNMFCClassType.CLASS_300:
                    result = "300.0";
                    break;
                case LTLNMFCClassType.CLASS_400:
                    result = "400.0";
                    break;
                case LTLNMFCClassType.CLASS_500:
                    result = "500.0";
                    break;
                default:
                    result = "NONE";
                    break;
            }
            return result;
        }

        /// <summary>
        /// The default is Net. WPF invokes the callback only when the value actually changes, so
        /// setting Net on a fresh control does not trigger a rebuild.
        /// </summary>
        public static DependencyProperty RateTypeProperty = DependencyProperty.Register("RateType", typeof(PrintedRate), typeof(PrintAllServices), new PropertyMetadata(PrintedRate.Net, new PropertyChangedCallback(OnRateTypeChangedInvalidated)));

        public PrintedRate RateType
        {
            get { return (PrintedRate)GetValue(RateTypeProperty); }
            set { SetValue(RateTypeProperty, value); }
        }

        /// <summary>
        /// Registered with bubble routing, so ancestors in the element tree can handle the change
        /// as well as this control.
        /// </summary>
        public static readonly RoutedEvent RateTypeChangedEvent = EventManager.RegisterRoutedEvent("OnRateTypeChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<PrintedRate>), typeof(PrintAllServices));

        /// <summary>
        /// The routed event is raised before SetCharges, so handlers run while the panel still
        /// shows the old content.
        /// </summary>
        protected virtual void RateTypeChanged(PrintedRate oldValue, PrintedRate newValue)
        {
            RoutedPropertyChangedEventArgs<PrintedRate> args = new RoutedPropertyChangedEventArgs<PrintedRate>(oldValue, newValue);
            args.RoutedEvent = RateTypeChangedEvent;
            RaiseEvent(args);
            this.SetCharges();
        }

        public event RoutedPropertyChangedEventHandler<PrintedRate> OnRateTypeChanged
        {
            add { AddHandler(RateTypeChangedEvent, value); }
            remove { RemoveHandler(RateTypeChangedEvent, value); }
        }

        /// <summary>
        /// A dependency property callback must be static, so it casts the sender back to this
        /// control and forwards the typed old and new values.
        /// </summary>
        private static void OnRateTypeChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctl = (PrintAllServices)d;
            var oldValue = (PrintedRate)e.OldValue;
            var newValue = (PrintedRate)e.NewValue;
            ctl.RateTypeChanged(oldValue, newValue);
        }




        private TextBlock returnHeader(string value)
        {
            // FindResource throws if "PriraVikPurpleBrush" can't be resolved from this control's
            // resource lookup, so the brush must be reachable before any header is built.
            return new TextBlock { FontWeight = FontWeights.Bold, FontSize = 14, Foreground = (Brush)this.FindResource("PriraVikPurpleBrush"), Text = value };
        }

        /// <summary>
        /// Same bold brush as returnHeader but at 12 instead of 14, used for the package grid
        /// column titles.
        /// </summary>
        private TextBlock smallHeader(string value)
        {
            var results = returnHeader(value);
            results.FontSize = 12;
            return results;
        }

        /// <summary>
        /// Plain 10-point text with no brush, used for values under the headers.
        /// </summary>
        private TextBlock NormalText(string value)
        {
            return new TextBlock { FontSize = 10, Text = value };
        }

        /// <summary>
        /// An empty 6-point TextBlock used only as vertical spacing between sections.
        /// </summary>
        private TextBlock Space()
        {
            return new TextBlock { FontSize = 6, Text = "" };
        }

        /// <summary>
        /// Sets the attached Grid row and column but does not add the element. The caller must add
        /// it to the grid's Children.
        /// </summary>
        private TextBlock AddGridValue(string value, int row, int col)
        {
            var result = new TextBlock { Text = value, HorizontalAlignment = HorizontalAlignment.Left };
            Grid.SetColumn(result, col);
            Grid.SetRow(result, row);
            return result;
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe between the null check and the
        /// call cannot leave a null delegate to invoke.
        /// </summary>
        protected void NotifyChanged(string name)
        {
            PropertyChangedEventHandler changed = PropertyChanged;
            if (changed != null)
            {
                changed(this, new PropertyChangedEventArgs(name));
            }
        }


        private void AddPackages()
        {
        }



        /// <summary>
        /// Default is null. Since the callback fires only on a value change, setting the same list
        /// instance again does not rebuild the view, even if its contents changed.
        /// </summary>
        public static DependencyProperty RateRepliesProperty = DependencyProperty.Register("RateReplies", typeof(List<ShipmentReply>), typeof(PrintAllServices), new PropertyMetadata(null, new PropertyChangedCallback(OnRateRepliesChangedInvalidated)));

        public List<ShipmentReply> RateReplies
        {
            get { return (List<ShipmentReply>)GetValue(RateRepliesProperty); }
            set { SetValue(RateRepliesProperty, value); }
        }

        public static readonly RoutedEvent RateRepliesChangedEvent = EventManager.RegisterRoutedEvent("OnRateRepliesChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<List<ShipmentReply>>), typeof(PrintAllServices));

        /// <summary>
        /// Raises the bubbling event with both lists, then rebuilds all output, not just the rate
        /// list.
        /// </summary>
        protected virtual void RateRepliesChanged(List<ShipmentReply> oldValue, List<ShipmentReply> newValue)
        {
            RoutedPropertyChangedEventArgs<List<ShipmentReply>> args = new RoutedPropertyChangedEventArgs<List<ShipmentReply>>(oldValue, newValue);
            args.RoutedEvent = RateRepliesChangedEvent;
            RaiseEvent(args);
            this.SetCharges();
        }

        public event RoutedPropertyChangedEventHandler<List<ShipmentReply>> OnRateRepliesChanged
        {
            add { AddHandler(RateRepliesChangedEvent, value); }
            remove { RemoveHandler(RateRepliesChangedEvent, value); }
        }

        /// <summary>
        /// Static bridge required by the dependency property system; it casts the sender and the
        /// old and new values and forwards them to RateRepliesChanged.
        /// </summary>
        private static void OnRateRepliesChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctl = (PrintAllServices)d;
            var oldValue = (List<ShipmentReply>)e.OldValue;
            var newValue = (List<ShipmentReply>)e.NewValue;
            ctl.RateRepliesChanged(oldValue, newValue);
        }




        /// <summary>
        /// Default is null, in which case SetCharges updates only the rate list and label. The
        /// callback fires only when a different ShipmentLite instance is assigned.
        /// </summary>
        public static DependencyProperty ShipmentProperty = DependencyProperty.Register("Shipment", typeof(ShipmentLite), typeof(PrintAllServices), new PropertyMetadata(null, new PropertyChangedCallback(OnShipmentChangedInvalidated)));

        public ShipmentLite Shipment
        {
            get { return (ShipmentLite)GetValue(ShipmentProperty); }
            set { SetValue(ShipmentProperty, value); }
        }

        public static readonly RoutedEvent ShipmentChangedEvent = EventManager.RegisterRoutedEvent("OnShipmentChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<ShipmentLite>), typeof(PrintAllServices));

        /// <summary>
        /// Handlers see the old and new shipment before SetCharges clears and rebuilds pnlShipment.
        /// </summary>
        protected virtual void ShipmentChanged(ShipmentLite oldValue, ShipmentLite newValue)
        {
            RoutedPropertyChangedEventArgs<ShipmentLite> args = new RoutedPropertyChangedEventArgs<ShipmentLite>(oldValue, newValue);
            args.RoutedEvent = ShipmentChangedEvent;
            RaiseEvent(args);
            this.SetCharges();
        }

        public event RoutedPropertyChangedEventHandler<ShipmentLite> OnShipmentChanged
        {
            add { AddHandler(ShipmentChangedEvent, value); }
            remove { RemoveHandler(ShipmentChangedEvent, value); }
        }

        /// <summary>
        /// Static bridge like the other two: it casts the values and forwards them to
        /// ShipmentChanged, which leads to the rebuild.
        /// </summary>
        private static void OnShipmentChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctl = (PrintAllServices)d;
            var oldValue = (ShipmentLite)e.OldValue;
            var newValue = (ShipmentLite)e.NewValue;
            ctl.ShipmentChanged(oldValue, newValue);
        }



    }
}
