/*
 * A window that shows a message, a status line and a progress bar, and forwards Cancel button
 * clicks to its Cancel event. Its properties are write-only and write straight into the controls.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace PriraVik.Label.PaperLabelDesigner.Controls
{
    public partial class ProgressDialog
    {
        private readonly DoubleAnimation _animation = new DoubleAnimation();
        private readonly Storyboard _story = new Storyboard();

        public string DialogTitle
        {
            set { Title = value; }
        }

        public string DialogText
        {
            set { txtDialogMessage.Text = value; }
        }

        public string ProgressText
        {
            set { lblStatus.Content = value; }
        }

        public int ProgressValue
        {
            set { progressBar.Value = value; }
        }

        /// <summary>
        /// Starts with an empty handler, so the click handler can invoke it when nothing has
        /// subscribed.
        /// </summary>
        public event System.EventHandler Cancel = (a, b) => { };

        public ProgressDialog(string dialogText) : this(true)
        {
            DialogText = dialogText;
        }

        public bool ShowCancel
        {
            set { btnCancel.Visibility = value ? Visibility.Visible : Visibility.Hidden; }
        }

        /// <summary>
        /// Animated makes the bar indeterminate, in which case ProgressValue is not shown.
        /// </summary>
        public ProgressDialog(bool Animated = true)
        {
            InitializeComponent();
            progressBar.IsIndeterminate = Animated;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Cancel.Invoke(sender, e);
        }
    }
}
