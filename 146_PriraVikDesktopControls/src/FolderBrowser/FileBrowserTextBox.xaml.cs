/*
 * Provides a WPF user control that lets the user pick one file through a Windows Forms open-file
 * dialog and exposes the chosen path as the bindable SelectedFile dependency property. Clicking
 * the hyperlink runs Hyperlink_RequestNavigate, which fills the dialog from OpenFileTitle,
 * FileFilter and the current path. It writes a path back only when the user presses OK. Each
 * change of SelectedFile passes through OnSelectedFileChangedInvalidated to SelectedFileChanged,
 * which raises the bubbling OnSelectedFileChanged routed event with the old and new paths.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Forms;
using UserControl = System.Windows.Controls.UserControl;

namespace PriraVik.Desktop.Controls.FolderBrowser
{
    /// <summary>
    /// Interaction logic for FileBrowserTextBox.xaml
    /// </summary>
    public partial class FileBrowserTextBox : UserControl
    {
        public FileBrowserTextBox()
        {
            // These are the dialog defaults; callers can replace them after construction.
            this.OpenFileTitle = "Open File";
            // The filter uses the dialog's "description|pattern" pair format, and further pairs
            // are appended after another '|' separator.
            this.FileFilter = "All Files (*.*)|*.*";
            InitializeComponent();
            // Bindings inside txtFile resolve against this control's own properties, whatever
            // DataContext the host gives the control.
            txtFile.DataContext = this;
        }

        #region Properties

        #region OpenFileTitle
        /// <summary>
        /// Get/Set the title of the open file window that pops up
        /// </summary>
        public string OpenFileTitle { get; set; }
        #endregion OpenFileTitle

        #region FileFilter
        /// <summary>
        /// Get/Set the drop down list of file types to filter on
        /// </summary>
        public string FileFilter { get; set; }
        #endregion FileFilter

        #endregion Properties

        #region Methods
        /// <summary>
        /// The navigation URI is not used here; the request only serves as the click that opens a
        /// modal file dialog.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            var openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Title = OpenFileTitle;
            openFileDialog.Filter = FileFilter;
            openFileDialog.FileName = SelectedFile;
            openFileDialog.Multiselect = false;
            DialogResult dlgResult = openFileDialog.ShowDialog();
            // Any result other than OK, such as Cancel, leaves SelectedFile unchanged and raises
            // no event.
            if (dlgResult == System.Windows.Forms.DialogResult.OK)
            {
                // Setting the value through the dependency property fires the change callback and
                // the routed event when the new path differs from the old one.
                SelectedFile = openFileDialog.FileName;
            }


        }
        #endregion Methods

        //* --- SelectedFile properties --- */

        /// <summary>
        /// SelectedFile
        /// </summary>
        public string SelectedFile
        {
            get { return (string)GetValue(SelectedFileProperty); }
            set { SetValue(SelectedFileProperty, value); }
        }

        /// <summary>
        /// SelectedFile property
        /// </summary>
        public static DependencyProperty SelectedFileProperty =
            DependencyProperty.Register("SelectedFile", typeof(string), typeof(FileBrowserTextBox),
                new PropertyMetadata(null, new PropertyChangedCallback(OnSelectedFileChangedInvalidated)));

        /// <summary>
        /// SelectedFile event
        /// </summary>
        public static readonly RoutedEvent SelectedFileChangedEvent = EventManager.RegisterRoutedEvent("OnSelectedFileChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<string>), typeof(FileBrowserTextBox));

        /// <summary>
        /// SelectedFile - OnSelectedFileChanged Support
        /// </summary>
        protected virtual void SelectedFileChanged(string oldValue, string newValue)
        {
            // RoutedEvent must be set on the args before RaiseEvent, or the event cannot be
            // routed.
            RoutedPropertyChangedEventArgs<string> args = new RoutedPropertyChangedEventArgs<string>(oldValue, newValue);
            args.RoutedEvent = FileBrowserTextBox.SelectedFileChangedEvent;
            RaiseEvent(args);
        }

        /// <summary>
        /// Occurs when SelectedFile changes
        /// </summary>
        public event RoutedPropertyChangedEventHandler<string> OnSelectedFileChanged
        {
            // The CLR event only forwards to the element's routed-event handler store. Because the
            // event bubbles, ancestor elements can also handle it through
            // SelectedFileChangedEvent.
            add { AddHandler(SelectedFileChangedEvent, value); }
            remove { RemoveHandler(SelectedFileChangedEvent, value); }
        }

        /// <summary>
        /// WPF calls this after the effective value of SelectedFile changes. Assigning the same
        /// string again does not call it.
        /// </summary>
        private static void OnSelectedFileChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast holds because the property is registered with FileBrowserTextBox as its
            // owner type.
            FileBrowserTextBox fbtxt = (FileBrowserTextBox)d;
            string oldValue = (string)e.OldValue;
            string newValue = (string)e.NewValue;
            // The call is routed through a virtual instance method, so subclasses can override how
            // the change is announced.
            fbtxt.SelectedFileChanged(oldValue, newValue);
        }
    }
}
