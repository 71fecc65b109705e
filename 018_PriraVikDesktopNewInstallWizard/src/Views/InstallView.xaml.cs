/*
 * Code-behind for the install wizard view plus a bool/Visibility converter. The view takes the
 * event aggregator and container through its constructor. It subscribes to ChangeEULAEvent so a
 * published file name points the wbEULA control at that file under Paths.EULAPath. It copies the
 * PasswordBox text into the database step's model and exposes its DataContext as IViewModel.
 * VisibilityConverter turns a bool into Visibility, with optional NOT or HIDDEN parameters, and
 * turns a Visibility into a bool. Its ConvertBack returns null.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.IO;

namespace PriraVik.Desktop.NewInstallWizard.Views
{
    /// <summary>
    /// Interaction logic for InstallView.xaml
    /// </summary>
    public partial class InstallView: UserControl, IInstallView
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        public InstallView(IEventAggregator eventAggregator, IUnityContainer container)
        {
            InitializeComponent();
            _EventAggregator = eventAggregator;
            _Container = container;
            // The subscription lasts for the view's lifetime. Every later publish of the event
            // reloads the EULA shown.
            _EventAggregator.GetEvent<Events.ChangeEULAEvent>().Subscribe(ChangeEULA);
        }

        private void ChangeEULA(string file)
        {
            try
            {
                // For example, with EULAPath "C:\Docs\" and file "eula.rtf", joining gives a
                // doubled separator, and the Replace collapses "C:\Docs\\eula.rtf" to
                // "C:\Docs\eula.rtf".
                string sFile = (Paths.EULAPath + "\\" + file).Replace("\\\\", "\\");
                // A missing file leaves the current page in place. An exception, such as an
                // invalid URI, is swallowed by the empty catch.
                if (File.Exists(sFile))
                {
                    wbEULA.Source = new Uri(sFile);
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// A PasswordBox's password cannot be bound: the network SQL Server's password goes to the
        /// database step's model as it is typed.
        /// </summary>
        private void PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // If topDB's DataContext is not a DatabaseConfigurationModel, the typed password is
            // dropped.
            Models.DatabaseConfigurationModel model = topDB.DataContext as Models.DatabaseConfigurationModel;
            if (model != null) model.Password = _PasswordBox.Password;
        }

        public int DisplayIndex{ get;set; }
        public IViewModel ViewModel
        {
            get
            {
                // The cast throws if DataContext holds something other than an IViewModel. A null
                // DataContext yields null.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }

    public class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            try
            {
                string PARM = "";
                if (parameter != null)
                {
                    // Parameters are compared upper-cased and trimmed, so " not " and "Not" both
                    // match "NOT".
                    PARM = parameter.ToString().ToUpper().Trim();
                }
                if (value is bool)
                {
                    if ((bool)value == true)
                    {
                        // For true, NOT inverts the result to Collapsed; otherwise the result is
                        // Visible.
                        if(PARM == "NOT")
                        {
                            return System.Windows.Visibility.Collapsed;
                        }
                        return System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        // For false, the default is Collapsed. NOT gives Visible, and HIDDEN gives
                        // Hidden, which keeps the layout space.
                        if (PARM == "NOT")
                        {
                            return System.Windows.Visibility.Visible;
                        }
                        else if (PARM == "HIDDEN")
                        {
                            return System.Windows.Visibility.Hidden;
                        }
                        
                        return System.Windows.Visibility.Collapsed;
                    }
                }
                else if (value is System.Windows.Visibility)
                {
                    // For Visibility input, the parameter is ignored: only Visible maps to true.
                    System.Windows.Visibility vis = (System.Windows.Visibility)value;
                    if (vis == System.Windows.Visibility.Hidden || vis == System.Windows.Visibility.Collapsed)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex) { ex.Message.ToString(); }
            // Null or any other input type falls through to null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
