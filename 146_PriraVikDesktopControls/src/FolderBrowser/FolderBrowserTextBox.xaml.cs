/*
 * Provides a WPF user control that lets the user choose a folder through the Windows Forms folder
 * browser and exposes it as the bindable SelectedFolder dependency property. The hyperlink handler
 * opens the dialog at the current folder and writes the result back only on OK. Every resulting
 * change passes through OnSelectedFolderChangedInvalidated and SelectedFolderChanged. That method
 * raises the bubbling OnSelectedFolderChanged routed event, which carries the old and new paths.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using TextBox = System.Windows.Controls.TextBox;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;
using System.Windows.Forms;

namespace PriraVik.Desktop.Controls.FolderBrowser
{
    /// <summary>
    /// Interaction logic for FolderBrowserTextBox.xaml
    /// </summary>
    public partial class FolderBrowserTextBox : UserControl
    {
        public FolderBrowserTextBox()
        {
            InitializeComponent();
            // Bindings inside txtFile resolve against this control rather than against the host's
            // data context.
            txtFile.DataContext = this;
        }

        /// <summary>
        /// The navigation request is used only as a click trigger; its URI is ignored.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            var openFileDialog = new FolderBrowserDialog();
            // The dialog opens at the currently selected folder.
            openFileDialog.SelectedPath = this.SelectedFolder;
            DialogResult dlgResult = openFileDialog.ShowDialog();
            // Cancelling or closing the dialog keeps the old folder and raises no event.
            if (dlgResult == System.Windows.Forms.DialogResult.OK)
            {
                // The assignment goes through the dependency property, so the change callback
                // fires when the path differs from the old one.
                SelectedFolder = openFileDialog.SelectedPath;
            }
        }

        //* --- SelectedFolder properties --- 

        /// <summary>
        /// SelectedFolder
        /// </summary>
        public string SelectedFolder
        {
            get { return (string)GetValue(SelectedFolderProperty); }
            set { SetValue(SelectedFolderProperty, value); }
        }

        /// <summary>
        /// SelectedFolder property
        /// </summary>
        public static DependencyProperty SelectedFolderProperty =
            DependencyProperty.Register("SelectedFolder", typeof(string), typeof(FolderBrowserTextBox),
                new PropertyMetadata(null, new PropertyChangedCallback(OnSelectedFolderChangedInvalidated)));

        /// <summary>
        /// SelectedFolder event
        /// </summary>
        public static readonly RoutedEvent SelectedFolderChangedEvent = EventManager.RegisterRoutedEvent("OnSelectedFolderChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<string>), typeof(FolderBrowserTextBox));

        /// <summary>
        /// SelectedFolder - OnSelectedFolderChanged Support
        /// </summary>
        protected virtual void SelectedFolderChanged(string oldValue, string newValue)
        {
            // RoutedEvent must be set on the args before RaiseEvent can route them.
            RoutedPropertyChangedEventArgs<string> args = new RoutedPropertyChangedEventArgs<string>(oldValue, newValue);
            args.RoutedEvent = FolderBrowserTextBox.SelectedFolderChangedEvent;
            RaiseEvent(args);
        }

        /// <summary>
        /// Occurs when SelectedFolder changes
        /// </summary>
        public event RoutedPropertyChangedEventHandler<string> OnSelectedFolderChanged
        {
            add { AddHandler(SelectedFolderChangedEvent, value); }
            remove { RemoveHandler(SelectedFolderChangedEvent, value); }
        }

        private static void OnSelectedFolderChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast holds because SelectedFolderProperty is registered with
            // FolderBrowserTextBox as its owner.
            FolderBrowserTextBox fbtxt = (FolderBrowserTextBox)d;
            string oldValue = (string)e.OldValue;
            string newValue = (string)e.NewValue;
            fbtxt.SelectedFolderChanged(oldValue, newValue);
        }
    }
}
