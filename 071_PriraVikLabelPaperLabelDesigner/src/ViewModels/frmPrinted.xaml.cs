/*
 * Shows one PaperLabel in a window by placing a PageElement in pnlChildren. Setting Layout runs
 * the chain OnLayoutChangedInvalidated, then LayoutChanged, then a bubbling OnLayoutChanged routed
 * event. The window handles that event itself in frmPrinted_OnLayoutChanged and rebuilds the
 * panel. Because the handler is attached in the constructor, the displayed page follows every
 * later change of Layout.
 */
using PriraVik.Label.PaperLabelDesigner.Printing;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Label.PaperLabel;


namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    /// <summary>
    /// Interaction logic for frmPrinted.xaml
    /// </summary>
    public partial class frmPrinted : Window
    {
        public frmPrinted()
        {
            InitializeComponent();
            // The handler is attached after InitializeComponent, so a Layout change raised during
            // InitializeComponent would not reach it.
            this.OnLayoutChanged += frmPrinted_OnLayoutChanged;
        }

        void frmPrinted_OnLayoutChanged(object sender, RoutedPropertyChangedEventArgs<PaperLabel.PaperLabel> e)
        {
            // A null new layout leaves the previously built page on screen.
            if (e.NewValue != null)
            {
                // Clearing first keeps the panel to a single PageElement for the current layout.
                pnlChildren.Children.Clear();
                // Layout here is the same value as e.NewValue, since the event is raised from the
                // property's change callback.
                PageElement p = new PageElement(Layout, 0);
                pnlChildren.Children.Add(p);
            }
        }


        public PaperLabel.PaperLabel Layout
        {
            get { return (PaperLabel.PaperLabel)GetValue(LayoutProperty); }
            set { SetValue(LayoutProperty, value); }
        }
        /// <summary>
        /// The default PaperLabel is created once at registration and is the default for every
        /// window; because a default is not a change, the callback does not fire for it and the
        /// panel starts empty until Layout is assigned.
        /// </summary>
        public static DependencyProperty LayoutProperty = DependencyProperty.Register("Layout", typeof(PaperLabel.PaperLabel), typeof(frmPrinted),new PropertyMetadata(new PaperLabel.PaperLabel(), OnLayoutChangedInvalidated));
 

        protected virtual void LayoutChanged(PaperLabel.PaperLabel oldValue, PaperLabel.PaperLabel newValue)
        {
            RoutedPropertyChangedEventArgs<PaperLabel.PaperLabel> args = new RoutedPropertyChangedEventArgs<PaperLabel.PaperLabel>(oldValue, newValue);
            args.RoutedEvent = frmPrinted.LayoutChangedEvent;
            // Raising the routed event on this window lets its own handler run and lets the event
            // bubble to any ancestors that listen for it.
            this.RaiseEvent(args);
        }

        public static readonly RoutedEvent LayoutChangedEvent = EventManager.RegisterRoutedEvent("OnLayoutChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<PaperLabel.PaperLabel>), typeof(frmPrinted));
        public event RoutedPropertyChangedEventHandler<PaperLabel.PaperLabel> OnLayoutChanged
        {
            add { AddHandler(LayoutChangedEvent, value); }
            remove { RemoveHandler(LayoutChangedEvent, value); }
        }
        private static void OnLayoutChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            frmPrinted mydp = d as frmPrinted;
            PaperLabel.PaperLabel oldValue = (PaperLabel.PaperLabel)e.OldValue;
            PaperLabel.PaperLabel newValue = (PaperLabel.PaperLabel)e.NewValue;
            // The callback is static, so it forwards to the instance method on the window whose
            // Layout changed.
            mydp.LayoutChanged(oldValue, newValue);
        }
    }
}
