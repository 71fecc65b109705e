/*
 * Renders a printable summary of freight quote results from two dependency properties, RateReplies
 * and Shipment. A change to either one goes through a static callback into a virtual instance
 * method, which bubbles a routed event and then calls SetCharges. SetCharges rebuilds the display
 * from whatever both properties hold at that moment: it fills the xxRates list from the replies
 * and regenerates every child of pnlShipment from the shipment. The quote ID and dates read from
 * the replies are cached in fields, so the shipment panel shows the values from the last pass that
 * saw non-null replies. Setting both properties therefore rebuilds the display twice.
 */
namespace PriraVik.Desktop.Rating.Print
{
    using PriraVik.Desktop.Rating.Models;
    using PriraVik.Rating.BusinessObjects.Models;
    using BaseModel = PriraVik.Desktop.Rating.Models.BaseModel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for PrintFSQServices.xaml
    /// </summary>
    public partial class PrintFSQServices : UserControl
    {
        /// <summary>
        /// Cached by SetCharges from the last reply and read when the shipment panel is built; it
        /// stays empty until a non-null RateReplies is processed, and it keeps its old value when
        /// RateReplies is later set to null.
        /// </summary>
        private string quoteNumber = string.Empty;

        /// <summary>
        /// Effective date of the last reply; when it is null, the date line omits the start date
        /// and the dash after it.
        /// </summary>
        private DateTime? effdate;

        /// <summary>
        /// Expire date of the last reply; when it is null, the date line ends after the start
        /// date's dash.
        /// </summary>
        private DateTime? expdate;

        /// <summary>
        /// Defaults to null. WPF calls the change callback only when a different value is assigned,
        /// so adding items to the same list instance does not rebuild the display; assign a new
        /// list to refresh it.
        /// </summary>
        public static DependencyProperty RateRepliesProperty =
                DependencyProperty.Register("RateReplies", typeof(List<LORLEBEXRateReply>), typeof(PrintFSQServices),
                new PropertyMetadata(null, new PropertyChangedCallback(OnRateRepliesChangedInvalidated)));

        /// <summary>
        /// Bubbling routed event raised by RateRepliesChanged with the old and new lists, before
        /// the display is rebuilt.
        /// </summary>
        public static readonly RoutedEvent RateRepliesChangedEvent =
            EventManager.RegisterRoutedEvent("OnRateRepliesChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<List<LORLEBEXRateReply>>), typeof(PrintFSQServices));

        /// <summary>
        /// Defaults to null, and the same rule applies: only assigning a different request object
        /// reruns the callback and rebuilds the panel.
        /// </summary>
        public static DependencyProperty ShipmentProperty =
                DependencyProperty.Register("Shipment", typeof(LORLEBEXRateRequest), typeof(PrintFSQServices),
                new PropertyMetadata(null, new PropertyChangedCallback(OnShipmentChangedInvalidated)));

        /// <summary>
        /// Bubbling routed event raised by ShipmentChanged with the old and new requests, before
        /// the display is rebuilt.
        /// </summary>
        public static readonly RoutedEvent ShipmentChangedEvent =
            EventManager.RegisterRoutedEvent("OnShipmentChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<LORLEBEXRateRequest>), typeof(PrintFSQServices));

        /// <summary>
        /// Default Constructor
        /// </summary>
        public PrintFSQServices()
        {
            // Loads the XAML part that declares xxRates and pnlShipment, which SetCharges fills;
            // nothing is drawn until a property is set.
            this.InitializeComponent();
        }

        /// <summary>
        /// Rebuilds both display areas from the current RateReplies and Shipment. Each block runs
        /// only when its property is non-null, so a null property leaves its area as it was last
        /// drawn.
        /// </summary>
        private void SetCharges()
        {
            if (this.RateReplies != null)
            {
                // Each DisplayedReply carries one item: service rows come first, taken only from
                // the first reply, then one row per reply. Example: a first reply with 3 services
                // plus 2 replies gives 5 rows, and the last two carry ReplyFSQ.
                List<DisplayedReply> inputDisplay = new List<DisplayedReply>();

                foreach (ServiceResponseItem service in this.RateReplies[0].Services)
                {
                    inputDisplay.Add(new DisplayedReply { ReplySVC = service });
                }

                foreach (LORLEBEXRateReply quote in this.RateReplies)
                {
                    inputDisplay.Add(new DisplayedReply { ReplyFSQ = quote });
                }

                // The last row is always a reply row, because replies are appended after the
                // services, so ReplyFSQ is set here and the quote ID and dates come from the last
                // reply.
                this.quoteNumber = inputDisplay[inputDisplay.Count - 1].ReplyFSQ.QuoteID;
                this.effdate = inputDisplay[inputDisplay.Count - 1].ReplyFSQ.EffectiveDate;
                this.expdate = inputDisplay[inputDisplay.Count - 1].ReplyFSQ.ExpireDate;

                // Assigning a new list makes the rates list show the rebuilt rows in place of the
                // previous ones.
                this.xxRates.ItemsSource = inputDisplay;
            }

            if (this.Shipment != null)
            {
                // Clearing first stops repeated rebuilds from stacking duplicate copies of the
                // sections.
                this.pnlShipment.Children.Clear();

                // The first line holds the quote ID and the effective/expire dates side by side,
                // in two 350-wide halves of a 700-wide row.
                StackPanel spanelReferences = new StackPanel { Width = 700, Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Left };

                TextBlock blk = this.returnHeader("Quote ID");
                string buffer = "";
                // A blank quote number leaves the header followed by empty text rather than hiding
                // the pair.
                if (!string.IsNullOrWhiteSpace(this.quoteNumber))
                {
                    buffer = buffer + this.quoteNumber;
                }

                var tbAcctOne = this.NormalText(buffer.Trim());

                StackPanel spanel1 = new StackPanel { Width = 350, Orientation = Orientation.Horizontal };
                spanel1.Children.Add(blk);

                tbAcctOne.Margin = new System.Windows.Thickness(10, 3, 0, 3);
                spanel1.Children.Add(tbAcctOne);

                spanelReferences.Children.Add(spanel1);

                TextBlock tbHeader_effexp = this.returnHeader("Effective/Expire Dates");
                buffer = "";

                // With both dates the text reads start, spaces, dash, spaces, end. With only the
                // start date, Trim drops the trailing spaces and leaves the dash. With only the
                // end date, just that date appears. The slash in the format is the current
                // culture's date separator.
                if (this.effdate.HasValue)
                {
                    buffer = buffer + string.Format("{0:M/d/yyyy}", this.effdate) + "  -  ";
                }

                if (this.expdate.HasValue)
                {
                    buffer += string.Format("{0:M/d/yyyy}", this.expdate);
                }

                var tbAcc_effexp = this.NormalText(buffer.Trim());
                StackPanel spanel_effexp = new StackPanel { Width = 350, Orientation = Orientation.Horizontal };
                spanel_effexp.Children.Add(tbHeader_effexp);

                tbAcc_effexp.Margin = new System.Windows.Thickness(10, 3, 0, 3);
                spanel_effexp.Children.Add(tbAcc_effexp);

                spanelReferences.Children.Add(spanel_effexp);

                this.pnlShipment.Children.Add(spanelReferences);

                // Two empty 6-point text blocks serve as vertical spacing between sections.
                this.pnlShipment.Children.Add(this.Space());
                this.pnlShipment.Children.Add(this.Space());

                // The second line holds the shipper and recipient locations, laid out the same way
                // as the first.
                StackPanel spanelShip = new StackPanel { Width = 700, Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Left };

                TextBlock tbHeaderSender = this.returnHeader("Shipper");
                // Each address part is appended only when non-blank, followed by its separator,
                // and Trim removes the final one. All four parts give "City, State PostalCode
                // Country"; a city alone gives "City,".
                buffer = "";
                if (!string.IsNullOrWhiteSpace(this.Shipment.Sender.City))
                {
                    buffer = buffer + this.Shipment.Sender.City + ", ";
                }

                if (!string.IsNullOrWhiteSpace(this.Shipment.Sender.State))
                {
                    buffer = buffer + this.Shipment.Sender.State + " ";
                }

                if (!string.IsNullOrWhiteSpace(this.Shipment.Sender.PostalCode))
                {
                    buffer = buffer + this.Shipment.Sender.PostalCode + " ";
                }

                if (!string.IsNullOrWhiteSpace(this.Shipment.Sender.Country))
                {
                    buffer = buffer + this.Shipment.Sender.Country + " ";
                }

                var tbSender = this.NormalText(buffer.Trim());
                StackPanel spanelSender = new StackPanel { Width = 350, Orientation = Orientation.Horizontal };
                spanelSender.Children.Add(tbHeaderSender);

                tbSender.Margin = new System.Windows.Thickness(10, 3, 0, 3);
                spanelSender.Children.Add(tbSender);

                spanelShip.Children.Add(spanelSender);

                TextBlock tbHeaderRecipient = this.returnHeader("Recipient");
                buffer = "";
                if (!string.IsNullOrWhiteSpace(this.Shipment.Recipient.City))
                {
                    buffer = buffer + this.Shipment.Recipient.City + ", ";
                }

                if (!string.IsNullOrWhiteSpace(this.Shipment.Recipient.State))
                {
                    buffer = buffer + this.Shipment.Recipient.State + " ";
                }

                if (!string.IsNullOrWhiteSpace(this.Shipment.Recipient.PostalCode))
                {
                    buffer = buffer + this.Shipment.Recipient.PostalCode + " ";
                }

                if (!string.IsNullOrWhiteSpace(this.Shipment.Recipient.Country))
                {
                    buffer = buffer + this.Shipment.Recipient.Country + " ";
                }

                // TrimEnd removes the trailing space so the suffix reads "…, Residential"; with no
                // address parts the text becomes ", Residential".
                if (this.Shipment.Recipient.Residential)
                {
                    buffer = buffer.TrimEnd() + ", Residential";
                }

                var tbRecipient = this.NormalText(buffer.Trim());
                StackPanel spanelRecipient = new StackPanel { Width = 350, Orientation = Orientation.Horizontal };
                spanelRecipient.Children.Add(tbHeaderRecipient);

                tbRecipient.Margin = new System.Windows.Thickness(10, 3, 0, 3);
                spanelRecipient.Children.Add(tbRecipient);
                spanelShip.Children.Add(spanelRecipient);

                this.pnlShipment.Children.Add(spanelShip);

                this.pnlShipment.Children.Add(this.Space());
                this.pnlShipment.Children.Add(this.Space());

                // Row 0 holds the three small headers and row 1 holds length and weight; columns 0
                // and 1 are fixed at 75 pixels and column 2 is at least 200.
                var gShipDetails = new Grid { HorizontalAlignment = HorizontalAlignment.Left };
                gShipDetails.RowDefinitions.Add(new RowDefinition());

                gShipDetails.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(75, GridUnitType.Pixel) });
                gShipDetails.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(75, GridUnitType.Pixel) });
                gShipDetails.ColumnDefinitions.Add(new ColumnDefinition() { MinWidth = 200 });

                var tbShipDetailsHeaderLength = this.smallHeader("Linear Feet");
                gShipDetails.Children.Add(tbShipDetailsHeaderLength);
                Grid.SetColumn(tbShipDetailsHeaderLength, 0);

                var tbShipDetailsHeaderWeight = this.smallHeader("Weight");
                gShipDetails.Children.Add(tbShipDetailsHeaderWeight);
                Grid.SetColumn(tbShipDetailsHeaderWeight, 1);

                var tbShipDetailsHeaderOptSrv = this.smallHeader("Opt. Services");
                gShipDetails.Children.Add(tbShipDetailsHeaderOptSrv);
                Grid.SetColumn(tbShipDetailsHeaderOptSrv, 2);

                gShipDetails.RowDefinitions.Add(new RowDefinition());

                // Length is formatted with ToString under the current culture; the weight text
                // comes ready-made from WeightString.
                gShipDetails.Children.Add(this.AddGridValue(this.Shipment.Length.ToString(), 1, 0));
                gShipDetails.Children.Add(this.AddGridValue(this.Shipment.Weight.WeightString, 1, 1));

                // Optional services start at row 1, so the first one shares the row with length
                // and weight and each later one sits one row lower; a row definition is added for
                // each service.
                int row = 1;
                foreach (var optservice in this.Shipment.OptionalServices)
                {
                    gShipDetails.RowDefinitions.Add(new RowDefinition());

                    string buf = string.Empty;

                    // An enum value not listed here leaves buf empty, so it still takes a row but
                    // shows no text.
                    switch (optservice)
                    {
                        case PriraVik.Rating.BusinessObjects.Enums.LORLEBEXOptionalServiceTypes.BlindShipment:
                            buf += "Blind Shipment";
                            break;

                        case PriraVik.Rating.BusinessObjects.Enums.LORLEBEXOptionalServiceTypes.HazardousMaterials:
                            buf += "Hazmat";
                            break;

                        case PriraVik.Rating.BusinessObjects.Enums.LORLEBEXOptionalServiceTypes.LimitedAccess_Delivery:
                            buf += "Limited Access Delivery";
                            break;

                        case PriraVik.Rating.BusinessObjects.Enums.LORLEBEXOptionalServiceTypes.LimitedAccess_Pickup:
                            buf += "Limited Access Pickup";
                            break;

                        case PriraVik.Rating.BusinessObjects.Enums.LORLEBEXOptionalServiceTypes.NotifyPriorToDelivery:
                            buf += "Notify Prior To Delivery";
                            break;

                        case PriraVik.Rating.BusinessObjects.Enums.LORLEBEXOptionalServiceTypes.US_Canada_CrossBorder:
                            buf += "US/CA Cross Border";
                            break;
                    }

                    gShipDetails.Children.Add(this.AddGridValue(buf, row, 4));
                    row++;
                }

                this.pnlShipment.Children.Add(gShipDetails);
                this.pnlShipment.Children.Add(this.Space());
            }
        }

        /// <summary>
        /// Bold 14-point label used for section headers; smallHeader builds on it.
        /// </summary>
        private TextBlock returnHeader(string value)
        {
            // FindResource throws if PriraVikPurpleBrush cannot be found from this control, so the
            // resource must be reachable before any header is built.
            return new TextBlock
            {
                FontWeight = FontWeights.Bold,
                FontSize = 14,
                Foreground = (System.Windows.Media.Brush)this.FindResource("PriraVikPurpleBrush"),
                Text = value
            };
        }

        /// <summary>
        /// Reuses returnHeader, so it needs the same brush resource, then shrinks the font to 12
        /// for the detail grid's column headers.
        /// </summary>
        private TextBlock smallHeader(string value)
        {
            var tbHeader = this.returnHeader(value);
            tbHeader.FontSize = 12;

            return tbHeader;
        }

        /// <summary>
        /// Plain 10-point value text placed beside a header; callers set its margin themselves.
        /// </summary>
        private TextBlock NormalText(string value)
        {
            return new TextBlock { FontSize = 10, Text = value };
        }

        /// <summary>
        /// An empty 6-point block, used only for its line height as a vertical gap.
        /// </summary>
        private TextBlock Space()
        {
            return new TextBlock { FontSize = 6, Text = "" };
        }

        /// <summary>
        /// Only sets the attached Grid row and column; they take effect once the caller adds the
        /// block to a grid's Children.
        /// </summary>
        private TextBlock AddGridValue(string value, int row, int col)
        {
            var tb = new TextBlock { Text = value, HorizontalAlignment = HorizontalAlignment.Left };

            Grid.SetColumn(tb, col);
            Grid.SetRow(tb, row);

            return tb;
        }

        private void AddPackages()
        {
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="name">The name.</param>
        protected void NotifyChanged(string name)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot leave it null.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the rate replies.
        /// </summary>
        /// <value>The rate replies.</value>
        public List<LORLEBEXRateReply> RateReplies
        {
            // Reads and writes go through the dependency property, so a set from code or a binding
            // reaches OnRateRepliesChangedInvalidated.
            get { return (List<LORLEBEXRateReply>)GetValue(RateRepliesProperty); }
            set { SetValue(RateRepliesProperty, value); }
        }

        /// <summary>
        /// Raises the <see cref="E:RateRepliesChanged" /> event.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void RateRepliesChanged(List<LORLEBEXRateReply> oldValue, List<LORLEBEXRateReply> newValue)
        {
            RoutedPropertyChangedEventArgs<List<LORLEBEXRateReply>> ea =
                new RoutedPropertyChangedEventArgs<List<LORLEBEXRateReply>>(oldValue, newValue);
            // The routed event is raised before SetCharges, so bubbling handlers run while the old
            // data is still shown; if a handler throws, the rebuild does not happen.
            ea.RoutedEvent = RateRepliesChangedEvent;
            this.RaiseEvent(ea);
            this.SetCharges();
        }

        /// <summary>
        /// Occurs when [on rate replies changed].
        /// </summary>
        public event RoutedPropertyChangedEventHandler<List<LORLEBEXRateReply>> OnRateRepliesChanged
        {
            // Subscribers are stored through the routed event system, so they receive the event
            // the same way as handlers attached in XAML or on ancestors.
            add { AddHandler(RateRepliesChangedEvent, value); }
            remove { RemoveHandler(RateRepliesChangedEvent, value); }
        }

        /// <summary>
        /// Called when [rate replies changed invalidated].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnRateRepliesChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Casts d back to the control the property is registered on and forwards the typed old
            // and new lists to the overridable instance method.
            PrintFSQServices ratingRequest = (PrintFSQServices)d;
            List<LORLEBEXRateReply> oldValue = (List<LORLEBEXRateReply>)e.OldValue;
            List<LORLEBEXRateReply> newValue = (List<LORLEBEXRateReply>)e.NewValue;

            ratingRequest.RateRepliesChanged(oldValue, newValue);
        }

        /// <summary>
        /// Gets or sets the shipment.
        /// </summary>
        /// <value>The shipment.</value>
        public LORLEBEXRateRequest Shipment
        {
            // Reads and writes go through the dependency property, so a set from code or a binding
            // reaches OnShipmentChangedInvalidated.
            get { return (LORLEBEXRateRequest)GetValue(ShipmentProperty); }
            set { SetValue(ShipmentProperty, value); }
        }

        /// <summary>
        /// Raises the <see cref="E:ShipmentChanged" /> event.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void ShipmentChanged(LORLEBEXRateRequest oldValue, LORLEBEXRateRequest newValue)
        {
            RoutedPropertyChangedEventArgs<LORLEBEXRateRequest> ea =
                new RoutedPropertyChangedEventArgs<LORLEBEXRateRequest>(oldValue, newValue);
            // As with the replies, handlers see the event before SetCharges redraws with the new
            // request.
            ea.RoutedEvent = ShipmentChangedEvent;
            this.RaiseEvent(ea);
            this.SetCharges();
        }

        /// <summary>
        /// Occurs when [on shipment changed].
        /// </summary>
        public event RoutedPropertyChangedEventHandler<LORLEBEXRateRequest> OnShipmentChanged
        {
            // Subscribers are stored through the routed event system, like OnRateRepliesChanged.
            add { AddHandler(ShipmentChangedEvent, value); }
            remove { RemoveHandler(ShipmentChangedEvent, value); }
        }

        /// <summary>
        /// Called when [shipment changed invalidated].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnShipmentChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Casts d back to the control and forwards the typed old and new requests to
            // ShipmentChanged.
            PrintFSQServices ratingRequest = (PrintFSQServices)d;
            LORLEBEXRateRequest oldValue = (LORLEBEXRateRequest)e.OldValue;
            LORLEBEXRateRequest newValue = (LORLEBEXRateRequest)e.NewValue;

            ratingRequest.ShipmentChanged(oldValue, newValue);
        }

        /// <summary>
        /// Row model for the rates list. SetCharges fills exactly one of ReplySVC or ReplyFSQ in
        /// each instance and never sets Shipment, so the other members stay null.
        /// </summary>
        public class DisplayedReply : BaseModel
        {
            public LORLEBEXRateReply ReplyFSQ { get; set; }

            public ServiceResponseItem ReplySVC { get; set; }

            public LORLEBEXRateRequest Shipment { get; set; }

            public DisplayedReply()
            {
                ReplyFSQ = null;
                ReplySVC = null;
                Shipment = null;
            }
        }
    }
}
