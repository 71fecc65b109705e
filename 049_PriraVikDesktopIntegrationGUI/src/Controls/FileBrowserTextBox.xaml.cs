/*
 * A text box with a link that opens a Windows Forms file dialog and writes the chosen path into
 * the SelectedFile dependency property. Any change to SelectedFile, whether from the dialog or
 * from a binding, goes through the static property-changed callback to SelectedFileChanged. That
 * method raises the bubbling OnSelectedFileChanged routed event with the old and new paths. The
 * inner text box uses the control itself as its data context, so its bindings can reach these
 * properties.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace PriraVik.Desktop.Integration.GUI.Controls
{
	/// <summary>
    /// Interaction logic for FileBrowserTextBox.xaml
    /// </summary>
    public partial class FileBrowserTextBox : UserControl
    {
        public FileBrowserTextBox()
        {
            InitializeComponent();

            // Defaults for the dialog; callers can replace them after construction.
            OpenFileTitle = "Open File";
            FileFilter = "All Files (*.*)|*.*";
            InitializeComponent();

            // Helps with Databinding Within
            txtFile.DataContext = this;
        }

		public string OpenFileTitle {get;set;}
		public string FileFilter {get;set;}

		void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openDialog = new System.Windows.Forms.OpenFileDialog();
            openDialog.Filter = FileFilter;
			// Opens the dialog at the current path; if the user cancels, SelectedFile stays as it
			// was.
			openDialog.FileName = SelectedFile;
            openDialog.Multiselect = false;
			
			if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				SelectedFile = openDialog.FileName;
			}
        }

		public string SelectedFile
		{
			get { return (string)GetValue(SelectedFileProperty); }
			set { SetValue(SelectedFileProperty, value); }
		}
		// Using a DependencyProperty as the backing store for SelectedFile.  This enables animation, styling, binding, etc...
		public static DependencyProperty SelectedFileProperty =
			DependencyProperty.Register("SelectedFile", typeof(string), typeof(FileBrowserTextBox), new PropertyMetadata(null, OnSelectedFileChangedInvalidated));

		/// <summary>
		/// Virtual so subclasses can react differently; by default it raises the routed event.
		/// </summary>
		protected virtual void SelectedFileChanged(string oldValue, string newValue)
		{
			RoutedPropertyChangedEventArgs<string> newEvent = new RoutedPropertyChangedEventArgs<string>(oldValue, newValue);
			newEvent.RoutedEvent = SelectedFileChangedEvent;
			RaiseEvent(newEvent);
		}

		// Provide CLR accessors for the event 
		public event RoutedPropertyChangedEventHandler<string> OnSelectedFileChanged
		{
			add { AddHandler(SelectedFileChangedEvent, value); }
			remove { RemoveHandler(SelectedFileChangedEvent, value); }
		}

		// This method is the static property-changed handler for the 
		private static void OnSelectedFileChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{

			// The callback is static, so the instance comes from the dependency object WPF passes
			// in.
			FileBrowserTextBox ctrl = (FileBrowserTextBox)d;
			string oldValue = (string)e.OldValue;
			string newValue = (string)e.NewValue;

			ctrl.SelectedFileChanged(oldValue, newValue);
		}

        // Create a custom routed event by first registering a RoutedEventID 
        public static readonly RoutedEvent SelectedFileChangedEvent =
            EventManager.RegisterRoutedEvent("OnSelectedFileChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<string>), typeof(FileBrowserTextBox));
		
    }
}
