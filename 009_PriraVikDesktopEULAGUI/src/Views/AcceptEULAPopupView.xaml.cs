/*
 * Shows a license agreement file in the wbEULA browser control of the accept popup, and adds two
 * binding helpers for the views. At first the view follows ChangeEULAEvent and loads the named
 * file from Paths.EULAPath. It stops following the event once its view model holds an EULA. When a
 * view model is assigned through ViewModel, each change to its FileName loads that path directly.
 * FocusExtension is an attached bool? property that moves keyboard focus to an element when set to
 * true and writes real focus changes back into itself. xpsConverter turns a path string into an
 * XPS fixed document sequence for binding.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.EULA.GUI.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PriraVik.Desktop.EULA.GUI.Views
{
    /// <summary>
    /// Interaction logic for AcceptEULAPopupView.xaml
    /// </summary>
    public partial class AcceptEULAPopupView : UserControl, IAcceptEULAPopupView
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        #region Constructor
        public AcceptEULAPopupView(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            InitializeComponent();

            // The view follows ChangeEULAEvent (the country's default agreement, which each new
            // accept popup publishes) until its view model names its own agreement.
            _EventAggregator.GetEvent<ChangeEULAEvent>().Subscribe(changeURL);
        }

        /// <summary>
        /// Joins the file name onto Paths.EULAPath and collapses doubled backslashes. For example,
        /// "C:\Docs\" and "a.htm" give "C:\Docs\\a.htm", which becomes "C:\Docs\a.htm". A missing
        /// file is ignored, so the browser keeps showing its current page.
        /// </summary>
        private void changeURL(string file)
        {
            // If no view model is set, or it is another type, vm is null and the event file is
            // loaded.
            ViewModels.AcceptEULAPopupViewModel vm = ViewModel as ViewModels.AcceptEULAPopupViewModel;
            if (vm != null && vm.EULA != null) return;
            string docPath = (Paths.EULAPath + "\\" + file).Replace(@"\\", @"\");
            if (File.Exists(docPath))
            {
                this.wbEULA.Source = new Uri(@docPath);
            }
        }
        #endregion

        #region IView
        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
                // The agreement chosen (View, or a module's acceptance at start-up) replaces the
                // country's default: its FileName is the absolute path 064 stores.
                ViewModels.AcceptEULAPopupViewModel vm = value as ViewModels.AcceptEULAPopupViewModel;
                // Each assignment adds a new handler and none is removed. The handler also ignores
                // an empty or missing FileName.
                if (vm != null)
                    vm.PropertyChanged += (s, e) => { if (e.PropertyName == "FileName" && File.Exists(vm.FileName ?? "")) wbEULA.Source = new Uri(vm.FileName); };
            }
        }
        #endregion

        #region IDisplayItem
        public int DisplayIndex { get; set; }
        #endregion
    }

    public static class FocusExtension
    {
        /// <summary>
        /// The default is null, so the first value set arrives with a null OldValue;
        /// IsFocusedChanged relies on this to hook the focus events only once.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty = DependencyProperty.RegisterAttached("IsFocused", typeof(bool?), typeof(FocusExtension), new FrameworkPropertyMetadata((bool?)null, new PropertyChangedCallback(IsFocusedChanged)));

        public static bool? GetIsFocused(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return (bool?)element.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject element, bool? value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(IsFocusedProperty, value);
        }

        /// <summary>
        /// On the first set, the handler hooks GotFocus and LostFocus so that real focus is written
        /// back into the property. An element named PART_EditableTextBox, the inner box of an
        /// editable ComboBox, is left unhooked. A true value then calls Focus. An exception from
        /// that step, such as casting a null new value to bool, is caught so it does not escape the
        /// property change.
        /// </summary>
        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement uie = (FrameworkElement)d;
            string elementName = "";
            if (e.OldValue == null)
            {
                elementName = uie.Name;
                if (uie.Name == "PART_EditableTextBox")
                {
                    elementName = "";
                }
                else
                {
                    uie.GotFocus += FrameworkElement_GotFocus;
                    uie.LostFocus += FrameworkElement_LostFocus;
                }
            }
            // A hidden element cannot take focus, so the handler waits for visibility and focuses
            // it then.
            if (!uie.IsVisible)
            {
                uie.IsVisibleChanged += fe_IsVisibleChanged;
            }
            try
            {
                if (e.NewValue != e.OldValue)
                    if ((bool)e.NewValue)
                    {
                        uie.Focus();
                    }
            }
            catch(Exception ex)
            {
                string msg = ex.Message.ToString();
            }
          
        }

        private static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            // The handler unsubscribes only after it actually focuses. If the element turns
            // visible while the property is not true, it stays hooked for the next time.
            if (fe.IsVisible && GetIsFocused(fe) == true)
            {
                fe.IsVisibleChanged -= fe_IsVisibleChanged;
                fe.Focus();
            }
        }

        /// <summary>
        /// When focus lands in a ComboBox's editable text box, the ComboBox itself is not marked
        /// focused, so only one of the pair records focus.
        /// </summary>
        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            string name = "";
            FrameworkElement objToCheck = (FrameworkElement)sender;
            name = objToCheck.Name;
            bool goodToFocus = true;
            if (sender is ComboBox)
            {
                TextBox partEditableTextBox = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                if (partEditableTextBox != null)
                {
                    if (partEditableTextBox.IsFocused)
                        goodToFocus = false;
                }
            }            
            if (goodToFocus)
                objToCheck.SetValue(IsFocusedProperty, true);
        }

        /// <summary>
        /// Mirrors GotFocus: while the inner text box holds focus, the ComboBox's value is left
        /// unchanged rather than set to false.
        /// </summary>
        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            string name = "";
            FrameworkElement objToCheck = (FrameworkElement)sender;
            name = objToCheck.Name;
            bool goodToFocus = true;
            if (sender is ComboBox)
            {
                TextBox partEditableTextBox = (TextBox)((ComboBox)sender).Template.FindName("PART_EditableTextBox", (ComboBox)sender);
                if (partEditableTextBox != null)
                {
                    if (partEditableTextBox.IsFocused)
                        goodToFocus = false;
                }
            }
            if (goodToFocus)
                objToCheck.SetValue(IsFocusedProperty, false);
        }
    }
    /// <summary>
    /// Turns a path string to an existing file into the document's FixedDocumentSequence, opened
    /// read-only. Any other value, or a path to a missing file, yields null.
    /// </summary>
    public class xpsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is String)
            {
                if (System.IO.File.Exists((String)value))
                {
                    System.Windows.Xps.Packaging.XpsDocument doc = new System.Windows.Xps.Packaging.XpsDocument((String)value, FileAccess.Read);
                    return doc.GetFixedDocumentSequence();
                }
            }
            return null;
        }

        /// <summary>
        /// Binding back is not supported: it always returns null, so the binding works one way
        /// only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

}
