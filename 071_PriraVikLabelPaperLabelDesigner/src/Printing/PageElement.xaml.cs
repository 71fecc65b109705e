/*
 * Hosts one rendered page of a label layout as a WPF UserControl. Layout and PageNumber are
 * dependency properties whose change callbacks raise bubbling routed events. The control
 * subscribes to its own events: a new Layout becomes the DataContext of pnlDesigner, and a new
 * PageNumber is written into each PriraVikLabel's CurrentImageNumber and each Table's CurrentPage.
 * The handlers must be attached before either property is set, so both constructors call
 * SetHandlers right after InitializeComponent.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Label.PaperLabel;

namespace PriraVik.Label.PaperLabelDesigner.Printing
{
    /// <summary>
    /// Interaction logic for PageElement.xaml
    /// </summary>
    public partial class PageElement : UserControl
    {

        /// <summary>
        /// The change callback runs only when the new value differs from the old one, and it
        /// forwards both layouts to LayoutChanged.
        /// </summary>
        public static DependencyProperty LayoutProperty = DependencyProperty.Register("Layout", typeof(PaperLabel.PaperLabel), typeof(PageElement), new PropertyMetadata(new PaperLabel.PaperLabel(),  OnLayoutChangedInvalidated));

        public PaperLabel.PaperLabel Layout
        {
            get
            {
                return (PaperLabel.PaperLabel)GetValue(LayoutProperty);
            }
            set
            {
                SetValue(LayoutProperty, value);
            }
        }

        public static readonly RoutedEvent LayoutChangedEvent = EventManager.RegisterRoutedEvent("OnLayoutChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<PaperLabel.PaperLabel>), typeof(PageElement));

        /// <summary>
        /// The base implementation raises LayoutChangedEvent from this control, where the handler
        /// attached in SetHandlers receives it first.
        /// </summary>
        protected virtual void LayoutChanged(PaperLabel.PaperLabel oldValue, PaperLabel.PaperLabel newValue)
        {
            RoutedPropertyChangedEventArgs<PaperLabel.PaperLabel> args = new RoutedPropertyChangedEventArgs<PaperLabel.PaperLabel>(oldValue, newValue);
            args.RoutedEvent = PageElement.LayoutChangedEvent;
            RaiseEvent(args);
        }

        // Provide CLR accessors for the event.
        public event RoutedPropertyChangedEventHandler<PaperLabel.PaperLabel> OnLayoutChanged
        {
            add { AddHandler(LayoutChangedEvent, value); }
            remove { RemoveHandler(LayoutChangedEvent, value); }
        }

        private static void OnLayoutChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Call the virtual method.
            PageElement controlInstance = (PageElement)d;
            PaperLabel.PaperLabel oldValue = (PaperLabel.PaperLabel)e.OldValue;
            PaperLabel.PaperLabel newValue = (PaperLabel.PaperLabel)e.NewValue;
            // The callback is static, so it casts the target to PageElement and calls the instance
            // method with the typed old and new values.
            controlInstance.LayoutChanged(oldValue, newValue);
        }

        public static DependencyProperty PageNumberProperty = DependencyProperty.Register("PageNumber", typeof(int), typeof(PageElement), new PropertyMetadata(0, OnPageNumberChangedInvalidated));

        public int PageNumber
        {
            get
            {
                return (int)GetValue(PageNumberProperty);
            }
            set
            {
                SetValue(PageNumberProperty, value);
            }
        }

        public static readonly RoutedEvent PageNumberChangedEvent = EventManager.RegisterRoutedEvent("OnPageNumberChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<int>), typeof(PageElement));

        protected virtual void PageNumberChanged(int oldValue, int newValue)
        {
            RoutedPropertyChangedEventArgs<int> args = new RoutedPropertyChangedEventArgs<int>(oldValue, newValue);
            args.RoutedEvent = PageElement.PageNumberChangedEvent;
            RaiseEvent(args);
        }

        // Provide CLR accessors for the event.
        public event RoutedPropertyChangedEventHandler<int> OnPageNumberChanged
        {
            add { AddHandler(PageNumberChangedEvent, value); }
            remove { RemoveHandler(PageNumberChangedEvent, value); }
        }

        /// <summary>
        /// Setting PageNumber to 0 on a new element does not change the value, so this is not
        /// called. The constructor then applies page 0 to the items itself.
        /// </summary>
        private static void OnPageNumberChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Call the virtual method.
            PageElement controlInstance = (PageElement)d;
            int oldValue = (int)e.OldValue;
            int newValue = (int)e.NewValue;
            controlInstance.PageNumberChanged(oldValue, newValue);
        }


        private void SetHandlers()
        {
            this.OnPageNumberChanged += PageElement_OnPageNumberChanged;
            this.OnLayoutChanged += PageElement_OnLayoutChanged;
        }


        #region Constructors
        public PageElement(PaperLabel.PaperLabel layout, int pageNumber = 0)
        {
            InitializeComponent();
            SetHandlers();
            // Layout is set before PageNumber so that the page-number handler walks the new
            // layout's items.
            Layout = layout;
            PageNumber = pageNumber;
            if (pageNumber == 0)
            {
                PageElement_OnPageNumberChanged(this, new RoutedPropertyChangedEventArgs<int>(0, 0));
            }
        }

        /// <summary>
        /// Layout keeps its default value here; the handlers are attached so later assignments
        /// still update the designer panel and the items.
        /// </summary>
        public PageElement()
        {
            InitializeComponent();
            SetHandlers();
        }
        #endregion




        private void PageElement_OnLayoutChanged(object sender, RoutedPropertyChangedEventArgs<PaperLabel.PaperLabel> e)
        {
            this.pnlDesigner.DataContext = e.NewValue;
        }

        /// <summary>
        /// Reads the PageNumber property rather than e.NewValue, which is why the constructor's
        /// manual call with (0, 0) still applies the right page. Item types other than
        /// PriraVikLabel and Table are left unchanged.
        /// </summary>
        private void PageElement_OnPageNumberChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {

            //PASS DOWN THE PAGE NUMBER for PAGING
            foreach (object item in Layout.LabelItems)
            {
                if (item is PriraVikLabel)
                {
                    ((PriraVikLabel)item).CurrentImageNumber = PageNumber;
                }
                else if(item is Table)
                {
                    ((Table)item).CurrentPage = PageNumber;
                }
            }
        }



        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyname)
        {
            // The handler is copied to a local first so it cannot become null between the check
            // and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyname));
            }
        }
    }
}
