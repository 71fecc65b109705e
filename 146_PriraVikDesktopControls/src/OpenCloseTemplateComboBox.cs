/*
 * A ComboBox that swaps its ItemTemplate as the drop-down opens and closes, looking each template
 * up as a resource by the key in OpenTemplate or CloseTemplate. It also defines an attached
 * SelectionChanged command property for any Selector: attaching a command subscribes to that
 * selector's SelectionChanged event, and each selection change executes the command with the
 * selected value. The constructor wires the drop-down handlers and sets a virtualizing stack
 * panel, parsed from a XAML string, as the items panel.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PriraVik.Desktop.Controls
{
    public class OpenCloseTemplateComboBox : ComboBox, INotifyPropertyChanged
    {
        #region PROPERTIES

        /// <summary>
        /// The metadata's only argument is the change callback, so the default is null. The
        /// callback subscribes when a command is first set and unsubscribes when it goes back to
        /// null. Replacing one command with another keeps the single subscription, because the
        /// handler reads the current command on each change.
        /// </summary>
        public static DependencyProperty SelectionChangedProperty = DependencyProperty.RegisterAttached("SelectionChanged", typeof(ICommand), typeof(OpenCloseTemplateComboBox), new UIPropertyMetadata(SelectedItemChanged));

        private string _OpenTemplate;

        /// <summary>
        /// The two template properties hold resource keys, not templates. A new key takes effect
        /// only at the next open or close of the drop-down.
        /// </summary>
        public string CloseTemplate
        {
            get { return _CloseTemplate; }
            set
            {
                _CloseTemplate = value;
                OnPropertyChanged("CloseTemplate");
            }
        }

      

        public string OpenTemplate
        {
            get { return _OpenTemplate; }
            set
            {
                _OpenTemplate = value;
                OnPropertyChanged("OpenTemplate");
            }
        }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        public OpenCloseTemplateComboBox()
        {
            DropDownClosed += AdvancedComboBox_DropDownClosed;
            DropDownOpened += AdvancedComboBox_DropDownOpened;

            // VirTemplate builds a new template on every read; this is its one use.
            ItemsPanel = VirTemplate;
        }

        #endregion CONSTRUCTORS

        #region EVENTS

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion EVENTS

        #region METHODS

        public static void SetSelectionChanged(DependencyObject target, ICommand value)
        {
            target.SetValue(SelectionChangedProperty, value);
        }

        private static void SelectedItemChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var control = target as System.Windows.Controls.Primitives.Selector;
            // Attaching the command to anything not derived from Selector throws here.
            if (control == null) throw new InvalidOperationException("This behavior can be attached to Selector item only.");

            if (e.NewValue != null && e.OldValue == null)
            {
                control.SelectionChanged += SelectionChanged;
            }
            else if (e.NewValue == null && e.OldValue != null)
            {
                control.SelectionChanged -= SelectionChanged;
            }
        }

        private static void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UIElement element = (UIElement)sender;
            ICommand command = (ICommand)element.GetValue(SelectionChangedProperty);
            // SelectedValue follows SelectedValuePath when one is set; otherwise it is the
            // selected item itself.
            command.Execute(((System.Windows.Controls.Primitives.Selector)sender).SelectedValue);
        }

        private void AdvancedComboBox_DropDownOpened(object sender, EventArgs e)
        {
            // A null or blank key leaves the current ItemTemplate in place.
            if (OpenTemplate == null || OpenTemplate.Trim() == "") return;

            try
            {
                // If the key is not found or is not a DataTemplate, the exception is dropped and
                // the previous template stays.
                ItemTemplate = (DataTemplate)FindResource(OpenTemplate);
            }
            catch (Exception x)
            {
            }
            
        }

        private void AdvancedComboBox_DropDownClosed(object sender, EventArgs e)
        {
            if (CloseTemplate == null || CloseTemplate.Trim() == "") return;

            try
            {
                ItemTemplate = (DataTemplate)FindResource(CloseTemplate);
            }
            catch (Exception x)
            {
            }
        }

        private ItemsPanelTemplate VirTemplate
        {
            get
            {
                // If parsing or the cast throws, this empty template is what gets returned.
                var tempPanel = new ItemsPanelTemplate();
                try
                {
                    System.Text.StringBuilder SB = new System.Text.StringBuilder();
                    SB.Append("<ItemsPanelTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">");
                    SB.Append("<VirtualizingStackPanel/>");
                    SB.Append("</ItemsPanelTemplate>");
                    tempPanel = (ItemsPanelTemplate)XAMLHelper.XMALObjectFromString(SB.ToString());
                }
                catch (Exception x)
                {
                    var sgjg = x.Message;
                }
                return tempPanel;
            }
        }

        private string _CloseTemplate;


        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion METHODS
    }
}
