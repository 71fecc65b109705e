/*
 * Code-behind for a message popup that measures its message text on each render and shows it
 * either in a scroll viewer or in a plain text block, then puts focus on the close button. The
 * view model is held in the data context so the XAML bindings read from it.
 */
namespace PriraVik.Desktop.Client.Views
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Media;
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for MessageView.xaml
    /// </summary>
    public partial class MessageView : IMessageView
    {
        public MessageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// To Get/Set the Display Index
        /// </summary>
        public int DisplayIndex { get; set; }

        /// <summary>
        /// This runs on every render pass, so the layout choice is made again each time the control
        /// is re-rendered, and focus goes back to the close button each time.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            this.formatText();
            this.cmdClose.Focus();
        }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Measures txtItem's text with that block's own font family, style, weight, stretch and
        /// size, wraps it at a fixed width, and picks the visible element from the wrapped height.
        /// </summary>
        private void formatText()
        {
            string text = this.txtItem.Text;

            FormattedText formattedText = new FormattedText(
                                                text,
                                                CultureInfo.CurrentUICulture,
                                                FlowDirection.LeftToRight,
                                                new Typeface(
                                                            this.txtItem.FontFamily, 
                                                            this.txtItem.FontStyle, 
                                                            this.txtItem.FontWeight, 
                                                            this.txtItem.FontStretch), 
                                                            this.txtItem.FontSize, 
                                                            Brushes.Black);

            // With a maximum width set, Height covers all the wrapped lines rather than one long
            // line.
            formattedText.MaxTextWidth = 650;

            // A wrapped height of 520 shows scrollViewer and collapses txtItem2, while a height of
            // 500 or less does the reverse.
            if (formattedText.Height > 500)
            {
                this.scrollViewer.Visibility = Visibility.Visible;
                this.txtItem2.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.scrollViewer.Visibility = Visibility.Collapsed;
                this.txtItem2.Visibility = Visibility.Visible;
            }
        }
    }
}
